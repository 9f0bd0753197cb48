/// <summary>
/// How a unit can be reached. 地面 and 正常 are the same value, 0, under two names: the unit AIs
/// test a ground foe as 地面, the shots as 正常.
/// </summary>
public enum 单位_碰撞类型
{
    地面 = 0,
    正常 = 0,
    低矮 = 1,
    伏地 = 2,
    低空 = 3,
    飞行 = 4
}
