public enum 伤害_攻击类型
{
    元素,
    切割,
    爆炸
}
