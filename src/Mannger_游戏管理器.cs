using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's game manager: the staggered target checks, game speed and rules, the lawn rows
/// with the units in each, and the sun bank.
/// </summary>
public class Mannger_游戏管理器 : MonoBehaviour
{
    public static Mannger_游戏管理器 GetMannger;

    //————————————————检测节点——————————————————
    public float 检测_时间点;
    public float 检测_时间间隔 = 0.1f;
    public float 检测_时间上限 = 0.1f;

    //————————————————游戏属性——————————————————
    public float 游戏属性_游戏速度 = 1;
    public bool 游戏属性_白天 = true;
    public bool 游戏规则_植物不生产阳光;

    //————————————————草坪——————————————————
    /// <summary>
    /// Row 1 is centred on 草坪_首行Y, and each next row lies 草坪_行高 lower.
    /// </summary>
    public int 草坪_行数 = 5;
    public float 草坪_首行Y;
    public float 草坪_行高 = 1;
    /// <summary>
    /// The units of each row, by row number; index 0 is unused.
    /// </summary>
    private List<List<Data_单位主属性>> 单位集;

    //————————————————阳光——————————————————
    public int 阳光_数量;

    private void Awake()
    {
        GetMannger = this;
        单位集 = new List<List<Data_单位主属性>>();
        for (int i = 0; i <= 草坪_行数; i++)
        {
            单位集.Add(new List<Data_单位主属性>());
        }
    }

    /// <summary>
    /// The row whose band, its centre ± half a row height, holds y; 0 off the lawn.
    /// </summary>
    public int 行_获取(float y)
    {
        for (int 行 = 1; 行 <= 草坪_行数; 行++)
        {
            if (Mathf.Abs(y - (草坪_首行Y - (行 - 1) * 草坪_行高)) <= 草坪_行高 / 2)
            {
                return 行;
            }
        }
        return 0;
    }

    /// <summary>
    /// The units of row 行, or null for a row that does not exist (0, or past the edge).
    /// </summary>
    public List<Data_单位主属性> 单位集_获取(int 行)
    {
        if (行 < 1 || 行 >= 单位集.Count)
        {
            return null;
        }
        return 单位集[行];
    }
}
