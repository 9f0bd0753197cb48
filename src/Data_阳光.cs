using UnityEngine;

/// <summary>
/// A sun: it falls to Y落点, and a click on it adds 阳光值 to the sun bank and removes it.
/// </summary>
public class Data_阳光 : MonoBehaviour
{
    public int 阳光值;
    public int 阵营;
    public float Y落点;
    public float 尺寸;
    public float 下落速度 = 1;

    private void Update()
    {
        if (transform.position.y > Y落点)
        {
            float 下落 = 下落速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
            transform.position = new Vector3(transform.position.x, Mathf.Max(transform.position.y - 下落, Y落点), transform.position.z);
        }
        if (Input.GetMouseButtonDown(0))
        {
            // The click counts within half the sun's scale of its centre.
            Vector2 点击位置 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Vector2.Distance(点击位置, transform.position) <= 0.5f * transform.localScale.x)
            {
                Mannger_游戏管理器.GetMannger.阳光_数量 += 阳光值;
                Destroy(gameObject);
            }
        }
    }
}
