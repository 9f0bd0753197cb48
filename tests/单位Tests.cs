/*
 * Drives each unit through a 场景 rebuilt for every test, moving time forward with Host.Run and
 * Host.Frame and then checking state machine names, health, bullets and drops. Each test places
 * units by row, adds 靶子 for either side and reads the results after simulated time, so the order
 * of pointing, pressing, releasing and framing matters. The assertions take 300 as a fresh 靶子's
 * 生命值.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static 测试场景;

/// <summary>One test a job for the wave button and the unit AIs.</summary>
public class 单位Tests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so this rebuilds 场景 each time and no state
    /// carries over from an earlier test.
    /// </summary>
    public 单位Tests() => 场景.建造();

    [Fact]
    public void 前进按钮_存档波数够时解锁_新存档不解锁()
    {
        // Clears saved prefs so that no wave count from an earlier run can unlock the button. A
        // saved maximum of 8 alone leaves it locked; it turns on one frame after a current wave of
        // 3 is also set.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("无尽_最大波数", 8);
        Host.Run(0.1f);
        Assert.False(场景.按钮.interactable);

        PlayerPrefs.SetInt("无尽_当前波数", 3);
        Host.Frame();
        Assert.True(场景.按钮.interactable);
    }

    [Fact]
    public void 焰皇花_拖放到草坪上投下火焰_放在草坪外取消_灼烧只伤敌人()
    {
        Data_单位主属性 花 = 场景.放置(场景.焰皇花, 3, -3);
        Data_单位主属性 另一花 = 场景.放置(场景.焰皇花, 5, -3);
        Data_单位主属性 敌 = 靶子(3, -2.2f);
        Data_单位主属性 友 = 靶子(3, -3.8f, 场景.植物阵营);
        Host.Frame();

        // Pressing over the flower and framing once puts it in redy. Releasing over 位置(3, 2)
        // starts the attack and drops one flame at x 2 with a lifetime of 10.
        场景.指向(花.transform.position);
        Host.PressMouse();
        Host.Frame();
        Assert.Equal("redy", 花.状态机_状态);
        场景.指向(场景.位置(3, 2));
        Host.Frame();
        Host.ReleaseMouse();
        Host.Frame();
        Assert.Equal("attack", 花.状态机_状态);
        // An interval below its cap shows that the drop started the cooldown.
        Assert.True(花.攻击_间隔 < 花.攻击_间隔上限);
        Data_子弹主属性 火焰 = 全部<Data_子弹主属性>().Single();
        Assert.Equal(2, 火焰.transform.position.x, 1);
        Assert.Equal(10, 火焰.生命周期, 1);

        场景.指向(另一花.transform.position);
        Host.PressMouse();
        Host.Frame();
        // Releasing at y 4.5 is off the lawn, so the second flower goes back to stand and no
        // second bullet is made.
        场景.指向(new Vector3(0, 4.5f, 0));
        Host.Frame();
        Host.ReleaseMouse();
        Host.Frame();
        Assert.Equal("stand", 另一花.状态机_状态);
        Assert.Single(全部<Data_子弹主属性>());

        // After 1.1 s the enemy 靶子 has lost 20, while the plant-side 靶子 still has all 300.
        Host.Run(1.1f);
        Assert.Equal(280, 敌.生命值_当前值);
        Assert.Equal(300, 友.生命值_当前值);
    }

    [Fact]
    public void 闹鬼幽灵_沿行前进_攻击时作祟范围内的敌人和自己()
    {
        Data_单位主属性 幽灵 = 场景.放置(场景.闹鬼幽灵, 2, 3);
        Data_单位主属性 植物 = 靶子(2, 0, 场景.植物阵营);
        Data_单位主属性 远处植物 = 靶子(2, -4, 场景.植物阵营);
        // After 1 s with no plant in range the ghost has moved left of x 3 and has no target.
        Host.Run(1);
        Assert.True(幽灵.transform.position.x < 3);
        Assert.Null(幽灵.判断_当前目标);

        bool 锁定 = false, 作祟 = false, 自身 = false, 远处 = false;
        // The flags are or-ed at each 1/60 s step because the 闹鬼幽灵 status can come and go within
        // the 4 s. The plant at x -4 must never receive it.
        Host.Run(4, 1f / 60, () =>
        {
            锁定 |= 幽灵.判断_当前目标 == 植物;
            作祟 |= 植物.状态_状态集.ContainsKey("闹鬼幽灵");
            自身 |= 幽灵.状态_状态集.ContainsKey("闹鬼幽灵");
            远处 |= 远处植物.状态_状态集.ContainsKey("闹鬼幽灵");
        });
        Assert.True(锁定 && 作祟 && 自身);
        Assert.False(远处);
    }

    [Fact]
    public void 火龙果炮_只向本行前方射程内的敌人开火()
    {
        场景.放置(场景.火龙果炮, 3, 0);
        靶子(3, -2);
        靶子(2, 2);
        int 子弹数 = 0;
        // Bullets are counted at every step, so even a short-lived shot at the 靶子 behind the
        // cannon or in row 2 would fail the test.
        Host.Run(3, 1f / 60, () => 子弹数 += 全部<Data_子弹主属性>().Length);
        Assert.Equal(0, 子弹数);

        Data_单位主属性 前方 = 靶子(3, 3);
        // A 靶子 at x 3 in the cannon's own row is in front and in range, so it loses health within
        // 2 s.
        Host.Run(2);
        Assert.True(前方.生命值_当前值 < 300);
    }

    [Fact]
    public void 魔术师僵尸_走到植物前啃咬_按阈值掉落肢体_施法眩晕并召唤()
    {
        Data_单位主属性 僵尸 = 场景.放置(场景.魔术师僵尸, 3, 2);
        Data_单位主属性 植物 = 靶子(3, 0, 场景.植物阵营);
        Host.Run(0.5f);
        Assert.Equal("walk", 僵尸.状态机_状态);
        Assert.True(僵尸.transform.position.x < 2);

        Host.Run(2);
        Assert.Equal("attack", 僵尸.状态机_状态);
        Assert.True(植物.生命值_当前值 < 300);

        // Limb drops depend on health: 181 drops nothing and 180 drops the arm.
        僵尸.生命值_当前值 = 181;
        Host.Frame();
        Assert.Empty(名字<Data_掉落物主属性>());
        僵尸.生命值_当前值 = 180;
        Host.Frame();
        Assert.Equal(new[] { "胳膊(Clone)" }, 名字<Data_掉落物主属性>());

        // With armor raised to 1000, a 270 explosive hit and health set to 90, the head and hat
        // drop and the armor ends at 0.
        僵尸.防具_当前值 = 1000;
        输出.输出_伤害(null, 僵尸.gameObject, 270, 伤害_攻击类型.爆炸, 伤害_属性类型.物理, 伤害_弹药类型.范围伤害);
        僵尸.生命值_当前值 = 90;
        Host.Frame();
        Assert.Equal(new[] { "胳膊(Clone)", "头部(Clone)", "帽子(Clone)" }, 名字<Data_掉落物主属性>());
        Assert.Equal(0, 僵尸.防具_当前值);

        bool 眩晕 = false;
        // The stun is caught by polling the plant at every step. After the cast, a 闹鬼幽灵 clone
        // exists on the zombie side in row 3.
        Host.Run(2.5f, 1f / 60, () => 眩晕 |= 植物.特征_无法攻击);
        Assert.True(眩晕);
        Data_单位主属性 召唤 = 全部<Data_单位主属性>().Single(d => d.gameObject.name == "闹鬼幽灵(Clone)");
        Assert.Equal(场景.僵尸阵营, 召唤.判断_阵营);
        Assert.Equal(3, 召唤.判断_行);
    }

    [Fact]
    public void 燃爆向日葵_每次攻击产出阳光可点击收集_用完次数后爆炸伤及三行敌人()
    {
        Data_单位主属性 向日葵 = 场景.放置(场景.燃爆向日葵, 3, 0);
        Data_单位主属性[] 三行敌人 = { 靶子(2, 1), 靶子(3, 0.5f), 靶子(4, -1) };
        Data_单位主属性 远行敌人 = 靶子(1, 0);
        Data_单位主属性 友 = 靶子(2, 0.5f, 场景.植物阵营);
        Host.Run(3);
        Data_阳光 阳光 = 全部<Data_阳光>().Single();
        Assert.Equal(50, 阳光.阳光值);

        // Clicking the single 50-point 阳光 adds it to 阳光_数量 and removes it.
        场景.点击(阳光.transform.position);
        Assert.Equal(50, 场景.游戏管理器.阳光_数量);
        Assert.Empty(全部<Data_阳光>());

        // After 8 more seconds the attacks are used up. `== null` relies on Unity's check for a
        // destroyed object. Two more 阳光 exist, and the 靶子 in rows 2 to 4 are dead, while row 1 and
        // the plant-side 靶子 keep 300.
        Host.Run(8);
        Assert.True(向日葵 == null);
        Assert.Equal(2, 全部<Data_阳光>().Length);
        Assert.All(三行敌人, 敌 => Assert.True(敌.生命值_当前值 <= 0));
        Assert.Equal(300, 远行敌人.生命值_当前值);
        Assert.Equal(300, 友.生命值_当前值);
    }
}
