/*
 * Enables 按钮 each frame once saved wave progress permits 波数; nothing here ever disables it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Data_前进波数限制 : MonoBehaviour
{
    public int 波数;
    public Button 按钮;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // Current wave defaults to 1, so a current wave of 1 never qualifies.
        if (PlayerPrefs.GetInt("无尽_当前波数", 1) < 波数 && PlayerPrefs.GetInt("无尽_最大波数") >= 波数 && PlayerPrefs.GetInt("无尽_当前波数", 1) > 1)
        {
            按钮.interactable = true;

        }
    }
}
