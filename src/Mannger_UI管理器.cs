using UnityEngine;

/// <summary>
/// The scene's UI manager: the selected card slot and sandbox mode.
/// </summary>
public class Mannger_UI管理器 : MonoBehaviour
{
    public static Mannger_UI管理器 GetMannger;

    //————————————————全局——————————————————
    /// <summary>
    /// The card slot the player has selected; null when none.
    /// </summary>
    public GameObject 全局_当前选择卡槽;
    public bool 沙盒模式;

    private void Awake()
    {
        GetMannger = this;
    }
}
