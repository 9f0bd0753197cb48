using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds in code what the lawn scene and the prefab files would hold. The
/// example and the tests both build their scene here.
/// </summary>
public static class 场景
{
    //————————————————场景物体——————————————————
    public static Mannger_游戏管理器 游戏管理器;
    public static Mannger_UI管理器 UI管理器;
    public static Camera 主相机;
    public static Button 按钮;

    //————————————————预制——————————————————
    public static GameObject 火龙果炮, 魔术师僵尸, 闹鬼幽灵, 燃爆向日葵, 焰皇花, 点燃单位;
    public static GameObject 火龙果炮子弹, 焰皇花子弹, 燃爆豌豆子弹, 燃爆豌豆火焰子弹, 竹笋炮子弹;
    public static GameObject 阳光, 胳膊, 帽子, 头部;

    public const int 植物阵营 = 0, 僵尸阵营 = 1;

    /// <summary>Clears the engine and builds the managers, the camera, the lawn, the wave button and every prefab.</summary>
    public static void 建造()
    {
        Host.Clear();
        Random.InitState(1);

        var 管理器 = 预制("管理器");
        游戏管理器 = 管理器.AddComponent<Mannger_游戏管理器>();
        游戏管理器.草坪_行数 = 5;
        游戏管理器.草坪_首行Y = 2;
        游戏管理器.草坪_行高 = 1;
        游戏管理器.检测_时间间隔 = 0.1f;
        游戏管理器.检测_时间上限 = 0.1f;
        UI管理器 = 管理器.AddComponent<Mannger_UI管理器>();
        管理器.AddComponent<Mannger_镜头管理器>();
        管理器.SetActive(true);

        主相机 = new GameObject("Main Camera").AddComponent<Camera>();
        主相机.transform.position = new Vector3(0, 0, -10);

        var 草坪 = new GameObject("草坪") { layer = LayerMask.NameToLayer("场景范围") };
        草坪.AddComponent<BoxCollider2D>().size = new Vector2(14, 5);

        var 按钮物体 = 预制("前进按钮");
        按钮 = 按钮物体.AddComponent<Button>();
        按钮.interactable = false;
        var 限制 = 按钮物体.AddComponent<Data_前进波数限制>();
        限制.波数 = 5;
        限制.按钮 = 按钮;
        按钮物体.SetActive(true);

        建造预制();
    }

    static void 建造预制()
    {
        阳光 = 预制("阳光");
        阳光.AddComponent<Data_阳光>();
        胳膊 = 掉落物("胳膊");
        帽子 = 掉落物("帽子");
        头部 = 掉落物("头部");

        火龙果炮子弹 = 子弹<BAI_火龙果炮子弹ai>("火龙果炮子弹", 0.3f, "zd_stand", "zd_death", (b, d) => { b.Data_主属性 = d; b.音效_攻击 = 音效("火龙果爆裂"); });
        焰皇花子弹 = 子弹<BAI_焰皇花子弹ai>("焰皇花子弹", 5f, "zd_stand", "zd_death", (b, d) => b.Data_主属性 = d);
        燃爆豌豆火焰子弹 = 子弹<BAI_燃爆豌豆火焰子弹ai>("燃爆豌豆火焰子弹", 0.3f, "hzd_stand", "hzd_death", (b, d) => { b.Data_主属性 = d; b.音效_攻击 = 音效("火焰豌豆命中"); });
        燃爆豌豆子弹 = 子弹<BAI_燃爆豌豆子弹ai>("燃爆豌豆子弹", 0.3f, "zd_stand", "zd_death", (b, d) => { b.Data_主属性 = d; b.音效_攻击 = 音效("豌豆命中"); b.物体_火焰子弹 = 燃爆豌豆火焰子弹; });
        竹笋炮子弹 = 子弹<BAI_竹笋炮子弹ai>("竹笋炮子弹", 0.3f, "zd_stand", "zd_death", (b, d) => { b.Data_主属性 = d; b.音效_攻击 = 音效("竹笋命中"); });

        闹鬼幽灵 = 单位<AI_闹鬼幽灵ai>("闹鬼幽灵", 僵尸阵营, 200, (ai, d) => ai.Data_主属性 = d,
            new AnimationData("yl_stand0", 1, 0, (0.5f, "ATTACK")),
            new AnimationData("yl_death0", 0.5f, 1, (0.5f, "DEATH")));
        闹鬼幽灵.GetComponent<Data_单位主属性>().攻击_范围 = 1.5f;
        闹鬼幽灵.GetComponent<Data_单位主属性>().移动_移动速度 = 0.5f;

        魔术师僵尸 = 单位<AI_魔术师僵尸ai>("魔术师僵尸", 僵尸阵营, 270, (ai, d) =>
        {
            ai.Data_主属性 = d;
            ai.物体_召唤 = new List<GameObject> { 闹鬼幽灵 };
            ai.音效_攻击 = 音效("啃咬");
            ai.音效_攻击障碍 = 音效("啃咬障碍");
            ai.音效_吞噬 = 音效("吞噬");
            ai.音效_断肢 = 音效("断肢");
            ai.音效_爆炸 = 音效("魔术");
            ai.音效_倒地 = 音效("倒地");
            ai.掉落物_胳膊 = 胳膊;
            ai.掉落物_帽子 = 帽子;
            ai.掉落物_头部 = 头部;
        },
            new AnimationData("stand0", 1, 0),
            new AnimationData("walk0", 1, 0, (0, "WALK1"), (0.5f, "WALK2")),
            new AnimationData("attack0", 2, 0, (0.5f, "ATTACK"), (1.5f, "ATTACK"), (2, "SPELL")),
            new AnimationData("death0", 1, 1, (0.3f, "DEATH_SOUND"), (1, "DEATH")),
            new AnimationData("deathD0", 1, 1, (0.3f, "DEATH_SOUND"), (1, "DEATH")));
        var 僵尸 = 魔术师僵尸.GetComponent<Data_单位主属性>();
        僵尸.生命值_临界值 = 90;
        僵尸.攻击_范围 = 0.5f;
        僵尸.攻击_伤害值 = 50;
        僵尸.移动_移动速度 = 2;

        火龙果炮 = 单位<AI_火龙果炮ai>("火龙果炮", 植物阵营, 300, (ai, d) => { ai.Data_主属性 = d; ai.音效_攻击 = 音效("火龙果炮发射"); ai.物体_子弹 = 火龙果炮子弹; },
            new AnimationData("stand0", 1, 0),
            new AnimationData("attack0", 0.6f, 1, (0.3f, "ATTACK"), (0.6f, "ATTACK_END")));
        var 炮 = 火龙果炮.GetComponent<Data_单位主属性>();
        炮.攻击_间隔上限 = 1.5f;
        炮.攻击_范围 = 8;
        炮.攻击_伤害值 = 20;

        燃爆向日葵 = 单位<AI_燃爆向日葵ai>("燃爆向日葵", 植物阵营, 300, (ai, d) => { ai.Data_主属性 = d; ai.音效_攻击 = 音效("阳光产出"); ai.音效_死亡 = 音效("燃爆"); ai.物体_子弹 = 阳光; ai.次数 = 3; },
            new AnimationData("stand0", 1, 0),
            new AnimationData("stand_bz0", 1, 0),
            new AnimationData("attack0", 1, 1, (0.5f, "ATTACK"), (1, "ATTACK_END")),
            new AnimationData("death0", 1, 1, (0.5f, "DEATH_ATTACK"), (1, "DEATH")));
        var 向日葵 = 燃爆向日葵.GetComponent<Data_单位主属性>();
        向日葵.攻击_间隔上限 = 2;
        向日葵.攻击_范围 = 2;
        向日葵.攻击_伤害值 = 300;

        焰皇花 = 单位<AI_焰皇花ai>("焰皇花", 植物阵营, 300, (ai, d) => { ai.Data_主属性 = d; ai.音效_攻击 = 音效("焰皇花投掷"); ai.物体_子弹 = 焰皇花子弹; ai.攻击间隔_上限2 = 1; },
            new AnimationData("stand0", 1, 0),
            new AnimationData("cd0", 1, 0),
            new AnimationData("redy0", 1, 0),
            new AnimationData("attack0", 1, 0));
        var 标记 = new GameObject("标记");
        标记.transform.SetParent(焰皇花.transform);
        标记.SetActive(false);
        焰皇花.GetComponent<AI_焰皇花ai>().标记 = 标记;
        var 花 = 焰皇花.GetComponent<Data_单位主属性>();
        花.攻击_间隔上限 = 5;
        花.攻击_间隔 = 5;
        花.攻击_伤害值 = 10;

        点燃单位 = 预制("点燃单位");
        var 点燃 = 点燃单位.AddComponent<Data_单位主属性>();
        点燃.判断_阵营 = 植物阵营;
        点燃.生命值_上限值 = 点燃.生命值_当前值 = 300;
        点燃.特性_点燃豌豆 = true;
        碰撞箱(点燃单位);
    }

    //————————————————预制的组成——————————————————
    /// <summary>An inactive GameObject: it stands for a prefab asset until it is set active.</summary>
    static GameObject 预制(string 名)
    {
        var 物体 = new GameObject(名);
        物体.SetActive(false);
        return 物体;
    }

    static List<AudioClip> 音效(string 名) => new List<AudioClip> { new AudioClip { name = 名 } };

    /// <summary>The body box of a unit, standing on its row's line.</summary>
    static void 碰撞箱(GameObject 物体)
    {
        var 碰撞 = 物体.AddComponent<BoxCollider2D>();
        碰撞.size = new Vector2(0.6f, 0.6f);
        碰撞.offset = new Vector2(0, 0.4f);
    }

    /// <summary>The child that holds the armature and its sorting group.</summary>
    static UnityArmatureComponent 骨架(GameObject 根, params AnimationData[] 片段)
    {
        var 子 = new GameObject("骨架");
        子.transform.SetParent(根.transform);
        var 骨架 = 子.AddComponent<UnityArmatureComponent>();
        骨架.animations.AddRange(片段);
        子.AddComponent<SortingGroup>();
        return 骨架;
    }

    static GameObject 单位<T>(string 名, int 阵营, float 生命值, System.Action<T, Data_单位主属性> 连接, params AnimationData[] 片段) where T : MonoBehaviour, new()
    {
        var 根 = 预制(名);
        var 数据 = 根.AddComponent<Data_单位主属性>();
        数据.判断_阵营 = 阵营;
        数据.判断_前进方向 = 数据.判断_当前方向 = 阵营 == 植物阵营 ? 1 : -1;
        数据.生命值_上限值 = 数据.生命值_当前值 = 生命值;
        数据.判断_厚度 = 0.3f;
        数据.Data_Arm = 骨架(根, 片段);
        连接(根.AddComponent<T>(), 数据);
        碰撞箱(根);
        return 根;
    }

    static GameObject 子弹<T>(string 名, float 厚度, string 飞行, string 消失, System.Action<T, Data_子弹主属性> 连接) where T : MonoBehaviour, new()
    {
        var 根 = 预制(名);
        var 数据 = 根.AddComponent<Data_子弹主属性>();
        数据.碰撞_碰撞箱厚度 = 厚度;
        数据.Data_Arm = 骨架(根, new AnimationData(飞行, 0.3f, 0), new AnimationData(消失, 0.2f, 1, (0.2f, "DEATH")));
        连接(根.AddComponent<T>(), 数据);
        数据.Data_Col = 根.AddComponent<BoxCollider2D>();
        数据.Data_Col.size = new Vector2(厚度, 0.4f);
        数据.Data_Col.offset = new Vector2(0, 0.4f);
        return 根;
    }

    static GameObject 掉落物(string 名)
    {
        var 根 = 预制(名);
        var 掉落 = 根.AddComponent<Data_掉落物主属性>();
        var 图像 = new GameObject("图像");
        图像.transform.SetParent(根.transform);
        掉落.图像 = 图像.transform;
        return 根;
    }

    //————————————————放置与操作——————————————————
    public static Vector3 位置(int 行, float x) => new Vector3(x, 游戏管理器.草坪_首行Y - (行 - 1) * 游戏管理器.草坪_行高, 0);

    /// <summary>Places a copy of a unit prefab on a row, as planting or spawning would.</summary>
    public static Data_单位主属性 放置(GameObject 预制体, int 行, float x) =>
        Object.Instantiate(预制体, 位置(行, x), Quaternion.identity).GetComponent<Data_单位主属性>();

    /// <summary>Fires a shot along a row as a shooter would set it up.</summary>
    public static Data_子弹主属性 发射(GameObject 预制体, int 行, float x, float 伤害值, float 速度, int 阵营 = 植物阵营)
    {
        var 子弹 = Object.Instantiate(预制体, 位置(行, x), Quaternion.identity).GetComponent<Data_子弹主属性>();
        子弹.判断_阵营 = 阵营;
        子弹.攻击_伤害值 = 伤害值;
        子弹.判断_行 = 行;
        子弹.生命值_上限值 = 子弹.生命值_当前值 = 1;
        子弹.移动_方向 = new Vector2(阵营 == 植物阵营 ? 1 : -1, 0);
        子弹.移动_移动速度 = 速度;
        子弹.碰撞_碰撞箱上位置 = x;
        return 子弹;
    }

    /// <summary>Moves the mouse over a world point.</summary>
    public static void 指向(Vector3 世界) => Host.MoveMouse(主相机.WorldToScreenPoint(new Vector3(世界.x, 世界.y, 0)));

    /// <summary>A click on a world point: pressed for one frame, released on the next.</summary>
    public static void 点击(Vector3 世界)
    {
        指向(世界);
        Host.PressMouse();
        Host.Frame();
        Host.ReleaseMouse();
        Host.Frame();
    }
}
