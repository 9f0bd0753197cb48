using UnityEngine;

/// <summary>
/// Deals damage, armour damage and statuses to units, and plays sounds.
/// </summary>
public static class 输出
{
    //————————————————音效——————————————————
    public static void 输出_音效(AudioClip 音效)
    {
        AudioSource.PlayClipAtPoint(音效, Vector3.zero);
    }

    //————————————————伤害——————————————————
    public static void 输出_伤害(GameObject 来源, GameObject 目标, float 伤害值, 伤害_攻击类型 攻击类型, 伤害_属性类型 属性类型, 伤害_弹药类型 弹药类型, bool 忽视护盾 = false)
    {
        Data_单位主属性 data = 目标.GetComponent<Data_单位主属性>();
        // Armour takes what it can hold first, unless the shield is ignored; the rest goes to
        // health.
        float 防具伤害 = 0;
        if (!忽视护盾)
        {
            防具伤害 = Mathf.Min(data.防具_当前值, 伤害值);
        }
        data.防具_当前值 -= 防具伤害;
        data.生命值_当前值 -= 伤害值 - 防具伤害;
        // The target's own rules, such as a lost hat or an instant death, read this layout; most
        // units have none.
        目标.SendMessage("事件响应_伤害", new object[] { 伤害值, (int)攻击类型, (int)属性类型, (int)弹药类型, 忽视护盾, 来源 }, SendMessageOptions.DontRequireReceiver);
    }

    public static void 输出_防具伤害(GameObject 来源, GameObject 目标, float 伤害值, 伤害_攻击类型 攻击类型, 伤害_属性类型 属性类型, 伤害_弹药类型 弹药类型)
    {
        Data_单位主属性 data = 目标.GetComponent<Data_单位主属性>();
        data.防具_当前值 = Mathf.Max(data.防具_当前值 - 伤害值, 0);
    }

    //————————————————状态——————————————————
    public static void 输出_状态(GameObject 目标, string 状态, float 时长)
    {
        目标.GetComponent<Data_单位主属性>().状态_状态集[状态] = 时长;
    }
}
