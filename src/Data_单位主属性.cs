using System.Collections.Generic;
using UnityEngine;
using DragonBones;

/// <summary>
/// The data of a unit that its AI script drives: health, armour, camp, row, attack and movement
/// values, and the statuses it is under.
/// </summary>
public class Data_单位主属性 : MonoBehaviour
{
    //————————————————组件——————————————————
    public UnityArmatureComponent Data_Arm;

    //————————————————状态机——————————————————
    public string 状态机_状态;

    //————————————————生命值——————————————————
    public float 生命值_当前值;
    public float 生命值_上限值;
    public float 生命值_临界值;
    public int 生命值_临界状态;

    //————————————————防具——————————————————
    public float 防具_当前值;
    public string 防具_名称 = "";
    public bool 防具_特性_仅前端保护;
    public bool 防具_特性_穿透抵挡;

    //————————————————判断——————————————————
    public int 判断_阵营;
    public int 判断_行;
    public int 判断_前进方向 = 1;
    public int 判断_当前方向 = 1;
    public float 判断_高度;
    public float 判断_厚度;
    public 单位_碰撞类型 判断_碰撞类型;
    public Data_单位主属性 判断_当前目标;
    public bool 判断_障碍物;
    public bool 判断_Boss;
    public bool 判断_机械;

    //————————————————属性修正——————————————————
    public float 属性修正_尺寸 = 1;
    public float 属性修正_全局速度 = 1;
    public float 属性修正_移动速度 = 1;
    public float 属性修正_攻击速度 = 1;
    public float 属性修正_伤害值 = 1;

    //————————————————攻击与移动——————————————————
    public float 攻击_间隔;
    public float 攻击_间隔上限;
    public float 攻击_范围;
    public float 攻击_伤害值;
    public float 移动_移动速度;

    //————————————————特征与特性——————————————————
    public bool 特征_无法攻击;
    public bool 特征_无法移动;
    public bool 特性_无法被单位检测;
    public bool 特性_无法被子弹检测;
    public bool 特性_免疫负面效果;
    public bool 特性_点燃豌豆;
    public bool 特性_穿透抵挡;
    public bool 种族_火属性;

    //————————————————状态——————————————————
    /// <summary>
    /// Status name to the seconds of game time it has left; a status is dropped when it runs out.
    /// </summary>
    public Dictionary<string, float> 状态_状态集 = new Dictionary<string, float>();
    public float 状态_冰冻;

    public bool 无尽创建;

    private void Start()
    {
        // The row comes from the y the unit starts at, so a summoned unit takes the summoner's row.
        判断_行 = Mannger_游戏管理器.GetMannger.行_获取(transform.position.y);
        if (Mannger_游戏管理器.GetMannger.单位集_获取(判断_行) != null)
        {
            Mannger_游戏管理器.GetMannger.单位集_获取(判断_行).Add(this);
        }
    }

    private void OnDestroy()
    {
        if (Mannger_游戏管理器.GetMannger.单位集_获取(判断_行) != null)
        {
            Mannger_游戏管理器.GetMannger.单位集_获取(判断_行).Remove(this);
        }
    }

    private void Update()
    {
        float 时间 = Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        // The keys are copied first, since the dictionary cannot change while it is walked.
        foreach (string 状态 in new List<string>(状态_状态集.Keys))
        {
            状态_状态集[状态] -= 时间;
            if (状态_状态集[状态] <= 0)
            {
                状态_状态集.Remove(状态);
            }
        }
        if (状态_冰冻 > 0)
        {
            状态_冰冻 = Mathf.Max(状态_冰冻 - 时间, 0);
        }
        特征_无法攻击 = 特征_无法移动 = 状态_状态集.ContainsKey("眩晕") || 状态_冰冻 > 0;
    }
}
