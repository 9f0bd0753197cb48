using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the tests add to the example's scene: still targets, and a look at what appeared.</summary>
static class 测试场景
{
    /// <summary>A unit with no AI that stands still: a foe or an ally to aim at.</summary>
    public static Data_单位主属性 靶子(int 行, float x, int 阵营 = 场景.僵尸阵营, float 防具 = 0)
    {
        Data_单位主属性 靶 = 场景.放置(场景.点燃单位, 行, x);
        靶.特性_点燃豌豆 = false;
        靶.判断_阵营 = 阵营;
        靶.防具_当前值 = 防具;
        return 靶;
    }

    public static T[] 全部<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>();

    public static string[] 名字<T>() where T : Component => 全部<T>().Select(c => c.gameObject.name).ToArray();

    /// <summary>Runs the frames and returns what the speaker played.</summary>
    public static string 听(Action 过程)
    {
        TextWriter 原 = Console.Out;
        var 录音 = new StringWriter();
        Console.SetOut(录音);
        try
        {
            过程();
        }
        finally
        {
            Console.SetOut(原);
        }
        return 录音.ToString();
    }
}
