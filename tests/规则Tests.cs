/*
 * Checks the shared rules that the unit tests depend on. These are how 输出 splits damage between
 * armor and health, how stun and freeze stop a unit, how 单位集_获取 groups units by row, and that a
 * game speed of 0 stops every timer. They also cover how night and sandbox mode change sun, plus
 * the zombie's targeting and its endless-mode limb.
 */
using UnityEngine;
using Xunit;
using static 测试场景;

/// <summary>The rules that the jobs rest on: damage, statuses, rows, game speed, sun and targets.</summary>
public class 规则Tests
{
    public 规则Tests() => 场景.建造();

    [Fact]
    public void 伤害_防具先承受_忽视护盾直达生命_防具伤害不低于0()
    {
        Data_单位主属性 靶 = 靶子(3, 0, 防具: 30);
        // 50 damage against 30 armor empties the armor, and the remaining 20 reaches health,
        // leaving 280.
        输出.输出_伤害(null, 靶.gameObject, 50, 伤害_攻击类型.元素, 伤害_属性类型.物理, 伤害_弹药类型.直线弹药);
        Assert.Equal(0, 靶.防具_当前值);
        Assert.Equal(280, 靶.生命值_当前值);

        靶.防具_当前值 = 30;
        // With the trailing true, the same 50 skips the armor and takes health from 280 to 230.
        输出.输出_伤害(null, 靶.gameObject, 50, 伤害_攻击类型.元素, 伤害_属性类型.物理, 伤害_弹药类型.直线弹药, true);
        Assert.Equal(30, 靶.防具_当前值);
        Assert.Equal(230, 靶.生命值_当前值);

        // 50 armor damage against 30 armor stops at 0 and does not spill into health.
        输出.输出_防具伤害(null, 靶.gameObject, 50, 伤害_攻击类型.元素, 伤害_属性类型.物理, 伤害_弹药类型.直线弹药);
        Assert.Equal(0, 靶.防具_当前值);
        Assert.Equal(230, 靶.生命值_当前值);
    }

    [Fact]
    public void 眩晕和冰冻_只在持续时停止移动和攻击_命中解除冰冻()
    {
        Data_单位主属性 僵尸 = 场景.放置(场景.魔术师僵尸, 1, 5);
        Host.Run(0.5f);
        // A 1 s stun holds the zombie in place at 0.8 s, and by 1.8 s it walks again.
        输出.输出_状态(僵尸.gameObject, "眩晕", 1);
        Host.Frame();
        float x = 僵尸.transform.position.x;
        Host.Run(0.8f);
        Assert.True(僵尸.特征_无法移动 && 僵尸.特征_无法攻击);
        Assert.Equal(x, 僵尸.transform.position.x);
        Host.Run(1);
        Assert.False(僵尸.特征_无法移动 || 僵尸.特征_无法攻击);
        Assert.True(僵尸.transform.position.x < x);

        // A freeze of 5 holds the zombie until the 竹笋炮子弹 hits it. The hit sets 状态_冰冻 to 0 and lets
        // the zombie move.
        僵尸.状态_冰冻 = 5;
        Host.Frame();
        x = 僵尸.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal(x, 僵尸.transform.position.x);
        场景.发射(场景.竹笋炮子弹, 1, -6, 10, 20);
        Host.Run(1);
        Assert.Equal(0, 僵尸.状态_冰冻);
        Assert.True(僵尸.transform.position.x < x);
    }

    [Fact]
    public void 行_草坪外为0_不存在的行为null_单位进出本行列表()
    {
        Mannger_游戏管理器 管理器 = 场景.游戏管理器;
        // Rows 1 to 5 have lists and rows 0 and 6 give null. A unit created off the lawn at y 4
        // reports row 0.
        Assert.Null(管理器.单位集_获取(0));
        Assert.Null(管理器.单位集_获取(6));
        Assert.NotNull(管理器.单位集_获取(5));

        Data_单位主属性 场外 = Object.Instantiate(场景.点燃单位, new Vector3(0, 4, 0), Quaternion.identity).GetComponent<Data_单位主属性>();
        Data_单位主属性 二行 = 场景.放置(场景.点燃单位, 2, 0);
        Host.Frame();
        Assert.Equal(0, 场外.判断_行);
        Assert.Equal(2, 二行.判断_行);
        Assert.Contains(二行, 管理器.单位集_获取(2));

        // A destroyed unit is gone from the row-2 list after the next frame.
        Object.Destroy(二行.gameObject);
        Host.Frame();
        Assert.Empty(管理器.单位集_获取(2));
    }

    [Fact]
    public void 游戏速度为0_所有计时都停住()
    {
        // Speed is set to 0 before anything spawns. After 3 s the zombie is still at x 5 and the
        // cannon has fired nothing. The flame has not moved or lost lifetime, the sunflower's
        // interval is still 0 and the stun is still on.
        场景.游戏管理器.游戏属性_游戏速度 = 0;
        Data_单位主属性 僵尸 = 场景.放置(场景.魔术师僵尸, 1, 5);
        场景.放置(场景.火龙果炮, 3, 0);
        靶子(3, 3);
        Data_单位主属性 向日葵 = 场景.放置(场景.燃爆向日葵, 2, 0);
        Data_单位主属性 眩晕 = 靶子(4, 0);
        输出.输出_状态(眩晕.gameObject, "眩晕", 1);
        Data_子弹主属性 火焰 = 场景.发射(场景.焰皇花子弹, 5, 0, 10, 1);
        火焰.生命周期 = 1;
        Host.Run(3);
        Assert.Equal(5, 僵尸.transform.position.x);
        Assert.Equal(new[] { "焰皇花子弹(Clone)" }, 名字<Data_子弹主属性>());
        Assert.Equal(0, 火焰.transform.position.x);
        Assert.Equal(1, 火焰.生命周期);
        Assert.Equal(0, 向日葵.攻击_间隔);
        Assert.True(眩晕.特征_无法攻击);
    }

    [Fact]
    public void 阳光_夜晚充能变慢_沙盒模式不产出()
    {
        场景.游戏管理器.游戏属性_白天 = false;
        Data_单位主属性 夜 = 场景.放置(场景.燃爆向日葵, 2, 0);
        Host.Run(1);
        // At night, one second charges the interval only to between 0.7 and 0.8.
        Assert.InRange(夜.攻击_间隔, 0.7f, 0.8f);

        // In sandbox mode the sunflower stays in stand and no 阳光 appears.
        场景.UI管理器.沙盒模式 = true;
        Host.Run(4);
        Assert.Equal("stand", 夜.状态机_状态);
        Assert.Empty(全部<Data_阳光>());
    }

    [Fact]
    public void 魔术师僵尸_保留更近的目标_不理会身后的敌人()
    {
        Data_单位主属性 僵尸 = 场景.放置(场景.魔术师僵尸, 3, 0);
        // With a range of 3, the zombie at x 0 takes the 靶子 at -1 over the one at -2 and ignores
        // the one at 0.5 behind it.
        僵尸.攻击_范围 = 3;
        靶子(3, -2, 场景.植物阵营);
        Data_单位主属性 近 = 靶子(3, -1, 场景.植物阵营);
        靶子(3, 0.5f, 场景.植物阵营);
        Host.Run(0.3f);
        Assert.Same(近, 僵尸.判断_当前目标);
    }

    [Fact]
    public void 魔术师僵尸_无尽模式断臂时有音效无掉落()
    {
        Data_单位主属性 僵尸 = 场景.放置(场景.魔术师僵尸, 3, 5);
        // An endless-created zombie that drops to 100 health plays the 断肢 sound captured by 听 but
        // leaves no 掉落物.
        僵尸.无尽创建 = true;
        Host.Frame();
        僵尸.生命值_当前值 = 100;
        string 声音 = 听(() => Host.Frame());
        Assert.Contains("♪ 断肢", 声音);
        Assert.Empty(全部<Data_掉落物主属性>());
    }
}
