/*
 * Runs one ranged plant that fires straight along its own lane. Unity calls Update every frame to
 * check health, step the state machine, drive the DragonBones animation and set the draw order. A
 * repeating invoke scans the lane for a target only once the attack interval on the shared
 * Data_单位主属性 has filled. The animation's frame events then do the real work: ATTACK spawns and
 * sets up the bullet and restarts the interval, and ATTACK_END returns the unit to "stand". The
 * state string and the interval counters live on Data_主属性, so other code can read or reset them.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DragonBones;


public class AI_火龙果炮ai : MonoBehaviour
{
    [Header("Module组件")]
    public Data_单位主属性 Data_主属性;

    [Header("音效:动作")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    [Header("素材组:子弹")]
    public GameObject 物体_子弹;

    [Header("状态机")]
    public string 状态机_当前动画;

    private void Start()
    {
        Mannger_游戏管理器 Manager = Mannger_游戏管理器.GetMannger;
        // The first scan is delayed by the manager's shared 检测_时间点, which then grows by one
        // frame's deltaTime and wraps to 0 past 检测_时间上限, so units created in a row start scanning
        // at staggered times rather than all in the same frame.
        InvokeRepeating(nameof(行动_目标集判断), Manager.检测_时间点, Manager.检测_时间间隔);
        Manager.检测_时间点 += Time.deltaTime;
        if (Manager.检测_时间点 > Manager.检测_时间上限)
        {
            Manager.检测_时间点 = 0;
        }
        Data_主属性.状态机_状态 = "stand";
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        // Runs one update pass at once so the state, scale, animation and sort order are applied
        // in the start frame; Unity still runs its own Update in that frame as well.
        Update();
    }
    private void Update()
    {
        行动_生命值检测();
        行动_状态机();
        行动_动画更新();
        行动_层更新();
    }

    void 行动_生命值检测()
    {
        // Destroy takes effect at the end of the frame, so the state machine and animation steps
        // below still run once on a dead unit.
        if (Data_主属性.生命值_当前值 <= 0)
        {
            Destroy(gameObject);
        }
    }
    void 行动_层更新()
    {
        // Lower units draw in front: y = 1.5 gives order -150 and y = 0.5 gives -50.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }
    void 行动_动画更新()
    {
        // The sign of 判断_当前方向 mirrors the sprite on x, and 属性修正_尺寸 scales all three axes the same.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        // Animation names are the state string plus "0", so each state needs a matching clip such
        // as "stand0" or "attack0".
        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + "0", -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        if (Data_主属性.状态机_状态 == "stand")
        {
            // The speed gets a fresh random factor of 0.8 to 1.2 every frame, so units of the same
            // kind do not animate in lockstep.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }

    }
    void 行动_状态机()
    {
        // 判断
        if (Data_主属性.判断_当前目标 != null)
        {
            // A stored target is checked again every frame and dropped once it dies, leaves range,
            // goes behind the unit or changes lane.
            if (判断_目标判断(Data_主属性.判断_当前目标) == false)
            {
                Data_主属性.判断_当前目标 = null;
            }
        }
        string status = Data_主属性.状态机_状态;
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;

        // 攻击
        if (Data_主属性.特征_无法攻击 == false)
        {
            if (status == "stand")
            {
                状态改变_攻击();
            }

        }

        // The interval grows by scaled time and stops at the cap; 行动_目标集判断 and 状态改变_攻击 both wait
        // for it to reach the cap.
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }

        switch (Data_主属性.状态机_状态)
        {
            case "stand":
                {


                    break;
                }
            case "attack":
                {


                    // Clearing 状态机_当前动画 makes sure 行动_动画更新 fades the new clip in, because "" never
                    // equals a state name.
                    if (Data_主属性.特征_无法攻击)
                    {
                        状态机_当前动画 = "";
                        Data_主属性.状态机_状态 = "stand";
                    }
                    break;
                }
            case "death":
                {

                    break;
                }
        }

    }

    void 行动_目标集判断()
    {
        // No scan happens while reloading, and a 判断_行 of 0 skips the scan altogether.
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
        {
            if (Data_主属性.判断_行 != 0)
            {
                List<Data_单位主属性> 单位集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
                for (int i = 0; i < 单位集.Count; i++)
                {
                    if (单位集[i] != null)
                    {
                        if (判断_目标判断(单位集[i]) == true)
                        {
                            // Takes the first valid unit in list order, not the closest, and stops
                            // scanning there.
                            Data_主属性.判断_当前目标 = 单位集[i];
                            return;
                        }
                    }
                }

            }
        }
    }

    void 状态改变_攻击()
    {
        // A unit enters "attack" only with a target and a full interval; the bullet itself comes
        // later from the ATTACK frame event.
        if (Data_主属性.判断_当前目标 != null)
        {
            if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
            {
                if (Data_主属性.状态机_状态 != "attack")
                {
                    状态机_当前动画 = "";
                    Data_主属性.状态机_状态 = "attack";
                }
            }
        }
    }

    bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.生命值_当前值 > 0)
        {
            if (Data_主属性.判断_阵营 != data.判断_阵营)
            {
                if (data.特性_无法被单位检测 == false)
                {
                    // Ground, low and low-air types can be hit; any other collision type is never
                    // picked.
                    if (data.判断_碰撞类型 == 单位_碰撞类型.地面 || data.判断_碰撞类型 == 单位_碰撞类型.低矮 || data.判断_碰撞类型 == 单位_碰撞类型.低空)
                    {
                        // A unit facing +x only accepts targets at or ahead of its own x, and one
                        // facing -x only accepts targets at or behind it, so nothing behind the
                        // plant is chosen.
                        if (Data_主属性.判断_当前方向 > 0)
                        {
                            if (!(data.transform.position.x >= transform.position.x))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (!(data.transform.position.x <= transform.position.x))
                            {
                                return false;
                            }
                        }

                        // The range grows with size: 攻击_范围 5 and 尺寸 1.2 allow a centre-to-centre
                        // distance of up to 6.
                        if (Vector2.Distance(transform.position, data.transform.position) <= Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)
                        {
                            if (data.判断_行 == Data_主属性.判断_行)
                            {
                                return true;
                            }
                        }

                    }
                }
            }
        }
        return false;
    }

    void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "ATTACK":
                {
                    // Resetting to a random value from -0.25 to 0.25 instead of 0 varies each
                    // reload by up to a quarter unit of scaled time.
                    Data_主属性.攻击_间隔 = Random.Range(-0.25f, 0.25f);
                    输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    // The bullet appears one unit ahead of the plant on the facing side, at the
                    // same height.
                    var o = Instantiate(物体_子弹, transform.position + new Vector3(Data_主属性.判断_当前方向 * 1f, 0, 0), Quaternion.identity);
                    var data = o.GetComponent<Data_子弹主属性>();
                    data.判断_阵营 = Data_主属性.判断_阵营;
                    data.攻击_伤害值 = Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值;
                    data.判断_行 = Data_主属性.判断_行;
                    data.生命值_上限值 = 1;
                    data.生命值_当前值 = 1;

                    data.移动_方向 = new Vector2(Data_主属性.判断_当前方向, 0);
                    data.移动_移动速度 = 20f;
                    data.判断_高度 = 0.8f;
                    // The bullet's 碰撞_碰撞箱上位置 starts at the x where it spawned.
                    data.碰撞_碰撞箱上位置 = data.transform.position.x;
                    data.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
                    break;
                }
            case "ATTACK_END":
                {
                    // Returning to "stand" here lets 状态改变_攻击 start the next shot as soon as the
                    // interval fills again.
                    Data_主属性.状态机_状态 = "stand";
                    break;
                }
            case "DEATH":
                {
                    Destroy(gameObject);
                    break;
                }
        }
    }
}
