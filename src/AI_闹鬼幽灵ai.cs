/*
 * Moves a unit forward along its row. On each ATTACK frame event of its DragonBones armature, it
 * applies the "闹鬼幽灵" status to every valid enemy in reach, and then to itself if any was hit.
 * Start schedules a repeating row scan on the shared manager clock. Each frame, Update runs the
 * health check, state machine, animation sync and sort order in that order, all reading and
 * writing the shared Data_主属性. The scan fills 判断_当前目标, and the state machine re-checks it every
 * frame.
 */
using UnityEngine;
using DragonBones;

public class AI_闹鬼幽灵ai : MonoBehaviour
{

    //————————————————基础属性——————————————————
    public Data_单位主属性 Data_主属性;
    public string 状态机_当前动画;


    private void Start() //初始化
    {
        //————————————————检测节点创建——————————————————

        Mannger_游戏管理器 _Mannger = Mannger_游戏管理器.GetMannger;
        // Each instance's first scan starts at the manager's shared 检测_时间点. That value is then
        // advanced by one frame's deltaTime and wrapped to 0 past 检测_时间上限, so units started
        // together begin scanning at staggered offsets instead of on the same frame.
        InvokeRepeating("行动_目标集判断", _Mannger.检测_时间点, _Mannger.检测_时间间隔);
        _Mannger.检测_时间点 += UnityEngine.Time.deltaTime;
        if (_Mannger.检测_时间点 > _Mannger.检测_时间上限)
        {
            _Mannger.检测_时间点 = 0;
        }


        //————————————————特殊启动项——————————————————
        Data_主属性.状态机_状态 = "yl_stand";

        // Frame events from the armature's animations arrive at 响应_事件响应; only ATTACK and DEATH are
        // acted on.
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);

        //————————————————开始时更新一次——————————————————
        Update();
    }

    private void Update() //每帧更新
    {
        // Order matters: the health check can switch the state to yl_death before the state
        // machine and animation sync read it in the same frame.
        行动_生命值检测();
        行动_状态机();
        行动_动画更新();
        行动_层更新();
    }

    //————————————————自定判断函数——————————————————
    private void 行动_生命值检测()
    {
        if (Data_主属性.生命值_当前值 <= 0)
        {
            // This runs again every frame while health is at or below zero, so the state stays
            // yl_death; the DEATH frame event is what removes the object.
            Data_主属性.状态机_状态 = "yl_death";
            Data_主属性.生命值_临界状态 = 1;
        }
    }

    private void 行动_层更新()
    {
        // Lower units draw in front: y = 1.234 gives (int)(-123.4) = -123, while y = -0.5 gives
        // 50.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    private void 行动_动画更新()
    {
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
        // The sign of 判断_当前方向 mirrors the body on x, while 属性修正_尺寸 scales all three axes alike.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        if (Data_主属性.状态机_状态 != 状态机_当前动画)//判断动作切换
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            // Animation names are the state plus a "0" suffix, so yl_stand plays yl_stand0. Fading
            // only when the state changes keeps the clip from restarting every frame.
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + "0");
        }
        if (Data_主属性.状态机_状态 == "yl_stand") //站立转2季动画
        {
            // The 0.8 to 1.2 factor is drawn anew each frame, so playback speed jitters around the
            // product of the speed modifiers.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度
                 * Data_主属性.属性修正_移动速度
                 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "yl_death")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度
                 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
    }

    //————————————————基本行动方式生成——————————————————
    private void 行动_状态机()
    {
        //————————————————是否出现攻击目标——————————————————
        if (Data_主属性.判断_当前目标 != null)
        {
            // A held target is dropped as soon as it dies, leaves reach or row, or fails any other
            // part of the check the scan used.
            if (!判断_目标判断(Data_主属性.判断_当前目标))
            {
                Data_主属性.判断_当前目标 = null;
            }
        }


        //————————————————无状态之后的执行——————————————————
        switch (Data_主属性.状态机_状态)
        {
            case "yl_stand":
                {
                    if (!Data_主属性.特征_无法移动)
                    {
                        // Moves along x in the facing direction, scaled by 移动_移动速度, both speed
                        // modifiers, frame time and game speed. With all factors 1 and deltaTime
                        // 0.02, it moves 0.02 units per frame.
                        this.transform.Translate(new Vector2(Data_主属性.判断_当前方向, 0) * Data_主属性.移动_移动速度
                                   * Data_主属性.属性修正_移动速度
                                   * Data_主属性.属性修正_全局速度
                                   * UnityEngine.Time.deltaTime
                                   * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度
                                   );
                    }
                    break;
                }
            case "death":
                {

                    break;
                }
        }
    }

    private void 行动_目标集判断()
    {
        // Row 0 skips the scan and leaves any held target untouched.
        if (Data_主属性.判断_行 != 0)
        {
            System.Collections.Generic.List<Data_单位主属性> 目标集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
            // The first unit in the row list that passes the check is taken.
            for (int i = 0; i < 目标集.Count; i++)
            {
                if (目标集[i] != null && 判断_目标判断(目标集[i]))
                {
                    Data_主属性.判断_当前目标 = 目标集[i];
                    return;
                }
            }
        }
    }

    //————————————————目标集中目标条件的判断集——————————————————


    private bool 判断_目标判断(Data_单位主属性 data)
    {
        // Any failed test rejects the unit. A unit passes only if it is alive, in another faction,
        // detectable, of collision type 地面, 低矮 or 低空, within reach, and in the same row.
        if (data.生命值_当前值 <= 0) { return false; }
        //判断阵营
        if (Data_主属性.判断_阵营 == data.判断_阵营) { return false; }
        //判断特殊能力
        if (data.特性_无法被单位检测) { return false; }
        //判断碰撞类型
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.低空) { return false; }
        //检测碰撞范围
        if (Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 > Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸) { return false; }
        //行检测
        if (data.判断_行 != Data_主属性.判断_行) { return false; }

        return true;
    }
    //————事件声明——————
    private void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "ATTACK":
                {
                    //————局部变量——————
                    System.Collections.Generic.List<Data_单位主属性> 目标集 = new System.Collections.Generic.List<Data_单位主属性>();
                    // The row list is copied into a new local list, so the loop walks a snapshot
                    // of the row.
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
                    {
                        目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                    }
                    bool 破坏 = false;

                    for (int i = 0; i < 目标集.Count; i++)
                    {
                        if (目标集[i] != null && 判断_目标判断(目标集[i]))
                        {
                            //判断伤害承受者
                            输出.输出_状态(目标集[i].gameObject, "闹鬼幽灵", 1);
                            if (!破坏)
                            {
                                破坏 = true;
                            }
                        }
                    }

                    // The unit applies the status to itself only when at least one unit in the
                    // snapshot qualified.
                    if (破坏)
                    {
                        输出.输出_状态(gameObject, "闹鬼幽灵", 1);
                    }
                    break;
                }

            case "DEATH":
                {
                    // The DEATH frame event removes the whole unit.
                    Destroy(gameObject);
                    break;
                }
        }
    }
}
