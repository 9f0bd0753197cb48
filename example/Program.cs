using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: does the host's part that Unity would do. Builds the lawn scene, runs the stand-in
/// frame loop over a fixed span of game time with a few scripted mouse actions, and prints what
/// happens.
/// </summary>
public static class Program
{
    static readonly Dictionary<Component, string> 已知 = new Dictionary<Component, string>();
    static int 阳光;
    static bool 已解锁;
    static float 下次报告 = 1;

    public static void Main()
    {
        场景.建造();
        PlayerPrefs.SetInt("无尽_当前波数", 3);
        PlayerPrefs.SetInt("无尽_最大波数", 8);

        场景.放置(场景.火龙果炮, 3, -6);
        Data_单位主属性 花 = 场景.放置(场景.焰皇花, 3, -3);
        场景.放置(场景.魔术师僵尸, 3, 5);
        场景.放置(场景.燃爆向日葵, 2, -2);
        场景.放置(场景.闹鬼幽灵, 2, 1);
        Data_单位主属性 铁桶 = 场景.放置(场景.魔术师僵尸, 1, 5);
        铁桶.防具_当前值 = 60;
        铁桶.防具_名称 = "铁桶";
        场景.放置(场景.点燃单位, 4, -4);
        场景.放置(场景.闹鬼幽灵, 4, 3);

        var 脚本 = new SortedList<float, Action>
        {
            { 1.0f, () => 场景.发射(场景.竹笋炮子弹, 1, -6, 40, 8) },
            { 1.5f, () => 场景.发射(场景.燃爆豌豆子弹, 4, -6, 20, 6) },
            // Aim the 焰皇花: press on it, drag, release on the lawn.
            { 3.0f, () => { 场景.指向(花.transform.position); Host.PressMouse(); } },
            { 3.2f, () => 场景.指向(场景.位置(3, 1)) },
            { 3.4f, Host.ReleaseMouse },
            { 5.0f, () => { Data_阳光[] 阳光集 = UnityEngine.Object.FindObjectsOfType<Data_阳光>(); if (阳光集.Length > 0) { 场景.指向(阳光集[0].transform.position); Host.PressMouse(); } } },
            { 5.1f, Host.ReleaseMouse },
            // Aim again, and release above the lawn: the aim is cancelled.
            { 15.0f, () => { 场景.指向(花.transform.position); Host.PressMouse(); } },
            { 15.2f, () => 场景.指向(new Vector3(0, 4.5f, 0)) },
            { 15.4f, Host.ReleaseMouse },
        };

        Console.WriteLine("lawn: 5 rows, y = 2 (row 1) to -2 (row 5); plants face right, zombies left");
        Host.Run(17, 1f / 60, () =>
        {
            while (脚本.Count > 0 && 脚本.Keys[0] <= Time.time + 1e-4f)
            {
                脚本.Values[0]();
                脚本.RemoveAt(0);
            }
            报告();
        });
        Console.WriteLine($"end: sun bank {场景.游戏管理器.阳光_数量}");
    }

    static string 名字(Component 组件) => 组件.gameObject.name.Replace("(Clone)", "");

    static void 行(string 文本) => Console.WriteLine($"[{Time.time,5:F2}] {文本}");

    /// <summary>Prints what changed since the last frame, and each second a line per unit.</summary>
    static void 报告()
    {
        foreach (Data_单位主属性 单位 in UnityEngine.Object.FindObjectsOfType<Data_单位主属性>())
        {
            string 状态 = 单位.生命值_当前值 <= 0 ? "倒下" : 单位.状态机_状态;
            已知.TryGetValue(单位, out string 旧状态);
            if (旧状态 != 状态)
            {
                行($"{名字(单位)} (row {单位.判断_行}) {旧状态 ?? "placed"} -> {状态}");
                已知[单位] = 状态;
            }
        }
        foreach (Component 物体 in 其他物体())
        {
            if (!已知.ContainsKey(物体))
            {
                已知[物体] = "";
                行($"{名字(物体)} appears at {物体.transform.position}");
            }
        }
        foreach (Component 物体 in new List<Component>(已知.Keys))
        {
            if (物体 == null)
            {
                行($"{名字(物体)} destroyed");
                已知.Remove(物体);
            }
        }
        if (场景.游戏管理器.阳光_数量 != 阳光)
        {
            阳光 = 场景.游戏管理器.阳光_数量;
            行($"sun collected: bank {阳光}");
        }
        if (场景.按钮.interactable && !已解锁)
        {
            已解锁 = true;
            行("wave button unlocked");
        }
        if (Time.time + 1e-4f >= 下次报告)
        {
            下次报告 += 1;
            foreach (Data_单位主属性 单位 in UnityEngine.Object.FindObjectsOfType<Data_单位主属性>())
            {
                行($"  {名字(单位),-6} row {单位.判断_行} x {单位.transform.position.x,6:F2} {单位.状态机_状态,-8} health {单位.生命值_当前值,6:F1} armour {单位.防具_当前值,5:F1}");
            }
        }
    }

    static IEnumerable<Component> 其他物体()
    {
        foreach (Component 物体 in UnityEngine.Object.FindObjectsOfType<Data_子弹主属性>()) yield return 物体;
        foreach (Component 物体 in UnityEngine.Object.FindObjectsOfType<Data_阳光>()) yield return 物体;
        foreach (Component 物体 in UnityEngine.Object.FindObjectsOfType<Data_掉落物主属性>()) yield return 物体;
    }
}
