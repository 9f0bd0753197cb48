/*
 * Fires each bullet with 场景.发射, then moves time forward and checks the health of the 靶子 along its
 * path, which bullets are still alive and any change of bullet type.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static 测试场景;

/// <summary>One test a job for the bullets.</summary>
public class 子弹Tests
{
    public 子弹Tests() => 场景.建造();

    [Fact]
    public void 焰皇花子弹_每隔一段时间再次命中_两格内全伤外侧半伤_生命周期结束后消失()
    {
        Data_子弹主属性 火焰 = 场景.发射(场景.焰皇花子弹, 3, 0, 10, 0);
        // A lifetime of 10 keeps the flame alive through the 7.5 s check, and it is gone 0.8 s
        // later.
        火焰.生命周期 = 10;
        Data_单位主属性 近 = 靶子(3, 1), 远 = 靶子(3, 2.4f);
        Host.Run(2);
        float 近伤 = 300 - 近.生命值_当前值, 远伤 = 300 - 远.生命值_当前值;
        Assert.True(近伤 >= 30);
        // The 靶子 at x 1 is within two cells and takes full damage, while the one at x 2.4 takes
        // half, so the near loss is exactly twice the far one.
        Assert.Equal(近伤, 2 * 远伤);

        Host.Run(7.5f);
        Assert.Single(全部<Data_子弹主属性>());
        Host.Run(0.8f);
        Assert.Empty(全部<Data_子弹主属性>());
    }

    [Fact]
    public void 火龙果炮子弹_命中的敌人和本行2点5内的敌人受火焰伤害()
    {
        Data_单位主属性 命中 = 靶子(3, 0), 溅射 = 靶子(3, 2), 太远 = 靶子(3, 3.5f), 别行 = 靶子(2, 0);
        场景.发射(场景.火龙果炮子弹, 3, -3, 20, 20);
        Host.Run(1);
        // The direct hit loses 40 and the 靶子 2 away in the same row loses 20. The one at x 3.5 is
        // past 2.5, and it and row 2 stay untouched.
        Assert.Equal(260, 命中.生命值_当前值);
        Assert.Equal(280, 溅射.生命值_当前值);
        Assert.Equal(300, 太远.生命值_当前值);
        Assert.Equal(300, 别行.生命值_当前值);
    }

    [Fact]
    public void 竹笋炮子弹_先半伤防具再全伤()
    {
        Data_单位主属性 敌 = 靶子(1, 0, 防具: 30);
        场景.发射(场景.竹笋炮子弹, 1, -3, 40, 10);
        Host.Run(1);
        // The 30 armor is emptied first, and then health drops by 30.
        Assert.Equal(0, 敌.防具_当前值);
        Assert.Equal(270, 敌.生命值_当前值);
    }

    [Fact]
    public void 燃爆豌豆子弹_伤害敌人_经过点燃豌豆的友军变成火焰子弹继续前进()
    {
        Data_单位主属性 敌 = 靶子(4, 0);
        场景.发射(场景.燃爆豌豆子弹, 4, -3, 20, 10);
        // The row-2 bullet passes a plant-side 靶子 with 特性_点燃豌豆 and turns into a 燃爆豌豆火焰子弹. It then
        // does 40 to the far enemy, against the plain bullet's 20 in row 4.
        靶子(2, -2, 场景.植物阵营).特性_点燃豌豆 = true;
        Data_单位主属性 远敌 = 靶子(2, 2);
        场景.发射(场景.燃爆豌豆子弹, 2, -4, 20, 10);
        bool 变火 = false;
        Host.Run(1.5f, 1f / 60, () => 变火 |= 名字<Data_子弹主属性>().Contains("燃爆豌豆火焰子弹(Clone)"));
        Assert.Equal(280, 敌.生命值_当前值);
        Assert.True(变火);
        Assert.Equal(260, 远敌.生命值_当前值);
    }

    [Fact]
    public void 燃爆豌豆火焰子弹_火焰伤害加递减溅射_穿透抵挡的敌人挡住且无溅射()
    {
        Data_单位主属性 甲 = 靶子(3, 0), 乙 = 靶子(3, 1), 丙 = 靶子(3, 1.5f);
        场景.发射(场景.燃爆豌豆火焰子弹, 3, -3, 20, 10);
        Data_单位主属性 挡 = 靶子(5, 0), 后 = 靶子(5, 1);
        挡.特性_穿透抵挡 = true;
        场景.发射(场景.燃爆豌豆火焰子弹, 5, -3, 20, 10);
        Host.Run(1);
        // Splash falls off with distance: the direct hit loses 40, the 靶子 at 1 loses 15 and the
        // one at 1.5 loses 11.25. 挡, with 特性_穿透抵挡, takes only 20 and fully shields 后.
        Assert.Equal(260, 甲.生命值_当前值);
        Assert.Equal(285, 乙.生命值_当前值);
        Assert.Equal(288.75, 丙.生命值_当前值, 2);
        Assert.Equal(280, 挡.生命值_当前值);
        Assert.Equal(300, 后.生命值_当前值);
    }
}
