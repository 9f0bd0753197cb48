public enum 伤害_属性类型
{
    物理,
    火焰
}
