/*
 * Drives a unit that walks along its row and stops to bite the nearest valid enemy in front of it.
 * It sheds arm, hat and head pieces as it is damaged. Start staggers a repeating row scan on the
 * shared manager clock and subscribes to armature frame events. Each Update then runs the health
 * stages, state machine, animation sync and sort order in that order. The scan and state machine
 * share 判断_当前目标 in Data_主属性. Frame events set the walk pace in 移动速率, play sounds, and on SPELL
 * stun nearby units and spawn a random prefab from 物体_召唤.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using Random = UnityEngine.Random;

public class AI_魔术师僵尸ai : MonoBehaviour
{
    //————————————————音效——————————————————
    public List<GameObject> 物体_召唤= new List<GameObject>();
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_攻击障碍 = new List<AudioClip>();
    public List<AudioClip> 音效_吞噬 = new List<AudioClip>();
    public List<AudioClip> 音效_断肢 = new List<AudioClip>();
    public List<AudioClip> 音效_爆炸 = new List<AudioClip>();
    public List<AudioClip> 音效_倒地 = new List<AudioClip>();
    //————————————————基础属性——————————————————
    public Data_单位主属性 Data_主属性;
    public string 状态机_当前动画;
    //————————————————能力区——————————————————
    public GameObject 掉落物_胳膊;
    public GameObject 掉落物_头部;
    public GameObject 掉落物_帽子;
    /// <summary>
    /// 失去帽子 marks the hat as lost and gates both the head stage and the deathD clip. 帽子 records
    /// whether the hat is still shown, so the hat drop happens once.
    /// </summary>
    public bool 失去帽子 = false;
    public bool 帽子 = true;
    /// <summary>
    /// Walk pace: WALK1 events set it to 1 and WALK2 events to 0.2. It is reset to 0 on any frame
    /// that starts outside walk.
    /// </summary>
    public float 移动速率;
    private void Start() //初始化
    {
        //————————————————检测节点创建——————————————————

        Mannger_游戏管理器 _Mannger = Mannger_游戏管理器.GetMannger;
        // The first scan starts at the manager's shared 检测_时间点. That clock then moves on by one
        // frame and wraps to 0 past 检测_时间上限, spreading the scans of units created together.
        InvokeRepeating("行动_目标集判断", _Mannger.检测_时间点, _Mannger.检测_时间间隔);
        _Mannger.检测_时间点 += UnityEngine.Time.deltaTime;
        if (_Mannger.检测_时间点 > _Mannger.检测_时间上限)
        {
            _Mannger.检测_时间点 = 0;
        }


        //————————————————特殊启动项——————————————————
        Data_主属性.状态机_状态 = "stand";

        // ATTACK, SPELL, DEATH_SOUND, DEATH, WALK1 and WALK2 frame events are handled in 响应_事件响应.
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);

        //————————————————开始时更新一次——————————————————
        Update();
    }

    private void Update() //每帧更新
    {
        // The health stages run first, so a death or head loss this frame is already seen by the
        // attack logic and the animation switch.
        行动_生命值检测();
        行动_状态机();
        行动_动画更新();
        行动_层更新();

    }

    //————————————————自定判断函数——————————————————
    private void 行动_生命值检测()
    {
        // 生命值_临界状态 counts stages: 0 whole, 1 arm gone, 2 head gone, 3 dead. The arm and head
        // blocks each fire only from the stage before, so each drop happens at most once.
        if (Data_主属性.生命值_临界状态 == 0)
        {
            // The arm threshold is halfway between 生命值_临界值 and 生命值_上限值. With 上限值 270 and 临界值 90,
            // it is (270 - 90) * 0.5 + 90 = 180.
            if (Data_主属性.生命值_当前值 <= (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.5f + Data_主属性.生命值_临界值)
            {
                Slot 节点_右手 = Data_主属性.Data_Arm.armature.GetSlot("右手");
                // The 右手 slot switches to its second display, and its display is handed to the
                // death0 animation.
                节点_右手.displayIndex = 1;
                节点_右手.displayController = "death0";
                Data_主属性.生命值_临界状态 = 1;
                输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                // When 无尽创建 is set, the slot still changes but no drop prefab is spawned.
                if (!Data_主属性.无尽创建)
                {
                    Data_掉落物主属性 data = Instantiate(掉落物_胳膊, transform.position, Quaternion.identity).GetComponent<Data_掉落物主属性>();
                    // The drop copies the unit's facing and size, starts 0.6 scaled units above
                    // the body's height, and stores the unit's y in Y落点.
                    data.图像.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
                    data.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + 0.6f * Data_主属性.属性修正_尺寸);
                    data.Y落点 = transform.position.y;
                    data.尺寸 = Data_主属性.属性修正_尺寸;
                }
            }
        }
        if (Data_主属性.生命值_临界状态 == 1)
        {
            if (失去帽子)
            {
                // The factor 0 makes this threshold 生命值_临界值 itself. Because the head stage also
                // needs 失去帽子, a unit that keeps its hat stays at stage 1 until death.
                if (Data_主属性.生命值_当前值 <= (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0 + Data_主属性.生命值_临界值)
                {
                    Slot 节点_头部 = Data_主属性.Data_Arm.armature.GetSlot("头部");
                    // displayIndex -1 hides a slot; 头部, 嘴 and 胡子 are hidden together.
                    节点_头部.displayIndex = -1;
                    节点_头部.displayController = "null";
                    Slot 节点_下颚 = Data_主属性.Data_Arm.armature.GetSlot("嘴");
                    节点_下颚.displayIndex = -1;
                    节点_下颚.displayController = "null";
                    Slot 节点_胡子 = Data_主属性.Data_Arm.armature.GetSlot("胡子");
                    节点_胡子.displayIndex = -1;
                    节点_胡子.displayController = "null";
                    // Stage 2 stops further bite damage and ATTACK sounds, since both require
                    // 生命值_临界状态 below 2.
                    Data_主属性.生命值_临界状态 = 2;
                    输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                    Data_主属性.防具_当前值 = 0;
                    if (!Data_主属性.无尽创建)
                    {
                        Data_掉落物主属性 data = Instantiate(掉落物_头部, transform.position, Quaternion.identity).GetComponent<Data_掉落物主属性>();
                        data.图像.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
                        data.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + 2 * Data_主属性.属性修正_尺寸);
                        data.Y落点 = transform.position.y;
                        data.尺寸 = Data_主属性.属性修正_尺寸;
                    }
                }
            }
        }
        // The hat drop runs on the first frame 失去帽子 is true while 帽子 is still set, whatever the
        // health stage. Clearing 帽子 makes it one-shot.
        if (帽子)
        {
            if (失去帽子)
            {
                帽子 = false;
                Data_主属性.Data_Arm.armature.GetSlot("帽子").displayIndex = -1;
                输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                if (!Data_主属性.无尽创建)
                {
                    Data_掉落物主属性 data = Instantiate(掉落物_帽子, transform.position, Quaternion.identity).GetComponent<Data_掉落物主属性>();
                    data.图像.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
                    data.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + 2.6f * Data_主属性.属性修正_尺寸);
                    data.Y落点 = transform.position.y;
                    data.尺寸 = Data_主属性.属性修正_尺寸;
                }
            }
        }



        // At zero health the clip depends on the hat: deathD if it was lost, death otherwise. This
        // re-runs every frame after death and keeps the stage at 3.
        if (Data_主属性.生命值_当前值 <= 0)
        {
            if (失去帽子)
            {
                Data_主属性.状态机_状态 = "deathD";
            }
            else
            {
                Data_主属性.状态机_状态 = "death";
            }
            Data_主属性.生命值_临界状态 = 3;
        }
    }

    private void 行动_层更新()
    {
        // Truncating y * -100 puts lower units in front: y = 0.5 gives -50, and y = -1 gives 100.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    private void 行动_动画更新()
    {
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        if (Data_主属性.状态机_状态 != 状态机_当前动画)//判断动作切换
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            // A state name plus "0" names the clip, for example walk plays walk0. The fade is
            // triggered only when the state changes.
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + "0");
        }
        if (Data_主属性.状态机_状态 == "stand") //站立转2季动画
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度
                 * Data_主属性.属性修正_移动速度
                 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "walk")
        {
            // Walk playback is also divided by 属性修正_尺寸, so at size 2 the walk clip plays half as
            // fast as at size 1.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度
                 * Data_主属性.属性修正_移动速度
                 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 / Data_主属性.属性修正_尺寸 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack")
        {
            // Attack playback follows 属性修正_攻击速度, so a faster attack also fires the ATTACK frame
            // events more often.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度
                 * Data_主属性.属性修正_攻击速度
                 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "death" || Data_主属性.状态机_状态 == "deathD")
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
            // A held target always passes the nearer-than-current test against itself, so it is
            // dropped only for death, facing, reach, row or the other filters.
            if (!判断_目标判断(Data_主属性.判断_当前目标))
            {
                Data_主属性.判断_当前目标 = null;
            }
        }

        //————————————————状态更改——————————————————
        string 原状态 = Data_主属性.状态机_状态;
        if (!Data_主属性.特征_无法攻击)
        {
            if (原状态 == "stand" || 原状态 == "walk")
            {
                状态改变_攻击();
            }
        }
        if (!Data_主属性.特征_无法移动 && 原状态 == "stand")
        {
            状态改变_移动();
        }
        // The pace is cleared on any frame that did not begin in walk. After stand turns into
        // walk, the unit holds still until the next WALK1 or WALK2 event.
        if (原状态 != "walk")
        {
            移动速率 = 0;
        }

        //————————————————无状态之后的执行——————————————————
        switch (Data_主属性.状态机_状态)
        {
            case "stand":
                {
                    break;
                }
            case "walk":
                {
                    if (Data_主属性.特征_无法移动)
                    {
                        Data_主属性.状态机_状态 = "stand";
                    }
                    else
                    {
                        // A walking unit that cannot attack but holds a target returns to stand
                        // instead of moving on.
                        if ((Data_主属性.特征_无法攻击) && (Data_主属性.判断_当前目标 != null))
                        {
                            Data_主属性.状态机_状态 = "stand";
                        }
                        else
                        {
                            // Distance per frame is base speed times 移动速率 and the modifiers. With
                            // other factors 1 and deltaTime 0.02, a WALK1 phase moves 0.02 units
                            // per frame and a WALK2 phase moves 0.004.
                            this.transform.Translate(new Vector2(Data_主属性.判断_当前方向, 0) * Data_主属性.移动_移动速度
                                  * 移动速率
                                  * Data_主属性.属性修正_移动速度
                                  * Data_主属性.属性修正_全局速度
                                  * UnityEngine.Time.deltaTime
                                  * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度
                                  );
                        }
                    }



                    break;
                }
            case "attack":
                {

                    if (Data_主属性.特征_无法攻击)
                    {
                        Data_主属性.状态机_状态 = "stand";
                    }
                    else
                    {
                        // Losing the target ends the attack in stand, and from there the next
                        // frame can choose walk.
                        if (Data_主属性.判断_当前目标 != null)
                        {
                            if (Data_主属性.生命值_临界状态 < 2)
                            {
                                // Damage is dealt every frame, scaled by deltaTime, so 攻击_伤害值 acts
                                // as a rate per second. Example: 100 with all modifiers 1 at
                                // deltaTime 0.02 deals 2 per frame.
                                输出.输出_伤害(gameObject, Data_主属性.判断_当前目标.gameObject, Data_主属性.攻击_伤害值 * UnityEngine.Time.deltaTime
                                     * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度
                                     * Data_主属性.属性修正_全局速度
                                     * Data_主属性.属性修正_攻击速度
                                     * Data_主属性.属性修正_伤害值, 伤害_攻击类型.切割, 伤害_属性类型.物理, 伤害_弹药类型.啃食近战, false);
                                // The next frame's check drops a target at zero health and returns
                                // to stand, so this sound plays once per kill.
                                if (Data_主属性.判断_当前目标.生命值_当前值 <= 0)
                                {
                                    输出.输出_音效(音效_吞噬[Random.Range(0, 音效_吞噬.Count)]);
                                }

                            }
                        }
                        else
                        {
                            Data_主属性.状态机_状态 = "stand";
                        }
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
        if (Data_主属性.判断_行 != 0)
        {
            System.Collections.Generic.List<Data_单位主属性> 目标集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
            // The loop has no early return. Because 判断_目标判断 also rejects units not strictly nearer
            // than the held target, each accepted unit is nearer than the last, and the loop ends
            // on the nearest. Example: holding A at edge distance 2, B at 1.5 is taken, then C at
            // 1.8 fails against B.
            for (int i = 0; i < 目标集.Count; i++)
            {
                if (目标集[i] != null && 判断_目标判断(目标集[i]))
                {
                    Data_主属性.判断_当前目标 = 目标集[i];
                }
            }
        }
    }

    //————————————————目标集中目标条件的判断集——————————————————
    private void 状态改变_攻击()
    {
        if (Data_主属性.判断_当前目标 != null)//攻击动作的判断
        {
            Data_主属性.状态机_状态 = "attack";
        }
    }
    private void 状态改变_移动()//移动动作的判断
    {
        if (Data_主属性.判断_当前目标 == null)
        {
            Data_主属性.状态机_状态 = "walk";
        }
    }

    /// <summary>
    /// The unboxing casts need A[0] to hold a boxed float and A[2] a boxed int, or an
    /// InvalidCastException is thrown. The hat is marked lost when 损益类型 is 4 or a single hit
    /// reaches 生命值_上限值, and the health check then drops it.
    /// </summary>
    private void 事件响应_伤害(object[] A)
    {
        if (!失去帽子)
        {
            float 伤害值 = (float)(A[0]);
            int 损益类型 = (int)(A[2]);
            if (损益类型 == 4)
            {
                失去帽子 = true;
            }
            if (伤害值 >= Data_主属性.生命值_上限值)
            {
                失去帽子 = true;
            }
        }
    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0) { return false; }
        //判断阵营
        if (Data_主属性.判断_阵营 == data.判断_阵营) { return false; }
        //判断特殊能力
        if (data.特性_无法被单位检测) { return false; }
        //判断碰撞类型
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.低空) { return false; }
        //碰撞面判断
        if (Data_主属性.判断_当前方向 > 0)
        {
            if (data.transform.position.x < transform.position.x - data.判断_厚度)
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x > transform.position.x + data.判断_厚度)
            {
                return false;
            }
        }
        //检测碰撞范围
        if (Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 > Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸) { return false; }
        //行检测
        if (data.判断_行 != Data_主属性.判断_行) { return false; }
        // When another unit is already held, a candidate passes only if its edge distance is
        // strictly less than the held target's; on a tie the current target is kept.
        if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标)
        {
            if (Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 >= Vector2.Distance(transform.position, Data_主属性.判断_当前目标.transform.position) - Data_主属性.判断_当前目标.判断_厚度)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Uses the same filters as 判断_目标判断 but without the facing and nearer checks, and with a fixed
    /// reach of 3 times 属性修正_尺寸. SPELL therefore also reaches units behind the caster.
    /// </summary>
    private bool 判断_目标判断_范围(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0) { return false; }
        //判断阵营
        if (Data_主属性.判断_阵营 == data.判断_阵营) { return false; }
        //判断特殊能力
        if (data.特性_无法被单位检测) { return false; }
        //判断碰撞类型
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.低空) { return false; }

        //检测碰撞范围
        if (Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 > 3 * Data_主属性.属性修正_尺寸) { return false; }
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
                    // ATTACK only plays the bite or obstacle sound and applies a short 受伤 status;
                    // health loss comes from the per-frame damage in the attack state.
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        if (Data_主属性.生命值_临界状态 < 2)
                        {
                            if (Data_主属性.判断_当前目标.判断_障碍物)
                            {
                                输出.输出_音效(音效_攻击障碍[Random.Range(0, 音效_攻击障碍.Count)]);
                            }
                            else
                            {
                                输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                            }
                            输出.输出_状态(Data_主属性.判断_当前目标.gameObject, "受伤", 0.1f);

                        }
                    }
                    break;
                }
            case "SPELL":
                {
                    输出.输出_音效(音效_爆炸[Random.Range(0, 音效_爆炸.Count)]);
                    // The row list is copied into a local list, so the loop walks a snapshot of
                    // the row.
                    System.Collections.Generic.List<Data_单位主属性> 目标集 = new System.Collections.Generic.List<Data_单位主属性>();
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
                    {
                        目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                    }

                    for (int i = 0; i < 目标集.Count; i++)
                    {
                        // 判断_Boss, 特性_免疫负面效果 and 判断_机械 units are skipped. Every other unit passing
                        // the range filter gets 眩晕 for 2 and 受伤 for 0.1.
                        if (目标集[i] != null && 判断_目标判断_范围(目标集[i]) && !目标集[i].判断_Boss && !目标集[i].特性_免疫负面效果 && !目标集[i].判断_机械)
                        {
                            输出.输出_状态(目标集[i].gameObject, "眩晕", 2);
                            输出.输出_状态(目标集[i].gameObject, "受伤", 0.1f);
                        }
                    }
                 // The spawned prefab copies the caster's faction and both direction fields, so it
                 // shares the caster's side and heading.
                 Data_单位主属性 data=   Instantiate(物体_召唤[Random.Range(0,物体_召唤.Count)], transform.position, Quaternion.identity).GetComponent<Data_单位主属性>();
                    data.判断_阵营 = Data_主属性.判断_阵营;
                    data.判断_前进方向 = Data_主属性.判断_前进方向;
                    data.判断_当前方向 = Data_主属性.判断_当前方向;
                    break;
                }


            case "DEATH_SOUND":
                {
                    // Only plays a sound; removal waits for the separate DEATH event.
                    输出.输出_音效(音效_倒地[Random.Range(0, 音效_倒地.Count)]);

                    break;
                }
            case "DEATH":
                {
                    // The DEATH frame event removes the whole unit.
                    Destroy(gameObject);
                    break;
                }
            case "WALK1":
                {
                    // WALK1 and WALK2 alternate the pace during the walk clip, which makes the
                    // unit surge and then creep.
                    移动速率 = 1;
                    break;
                }
            case "WALK2":
                {
                    移动速率 = 0.2f;
                    break;
                }
        }
    }
}
