/*
 * Runs a sun-producing plant that explodes after a fixed number of harvests. The attack interval
 * fills at a day or night rate, and when full the plant enters "attack", whose ATTACK frame event
 * spawns a Data_阳光 object. After the last harvest, ATTACK_END sets health to 0, the health check
 * switches to "death", and the death animation's DEATH_ATTACK event deals blast damage across this
 * lane and its two neighbours before DEATH removes the object. The idle state switches to
 * "stand_bz" when two or fewer harvests remain.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DragonBones;


public class AI_燃爆向日葵ai : MonoBehaviour
{
    [Header("Module组件")]
    public Data_单位主属性 Data_主属性;

    [Header("音效:动作")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_死亡 = new List<AudioClip>();

    [Header("素材组:子弹")]
    public GameObject 物体_子弹;

    [Header("状态机")]
    public string 状态机_当前动画;

    [Header("产出阳光次数")]
    public int 次数=7;

    private void Start()
    {
        Data_主属性.状态机_状态 = "stand";
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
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
        // Zero health only starts the death animation; the object is removed later by the DEATH
        // frame event, after the explosion.
        if (Data_主属性.生命值_当前值 <= 0)
        {
            Data_主属性.状态机_状态 = "death";
        }
    }
    void 行动_层更新()
    {
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }
    void 行动_动画更新()
    {
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + "0", -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        // Both idle clips play at the move-speed rate; "death" below leaves out any attack or move
        // modifier.
        if (Data_主属性.状态机_状态 == "stand" || Data_主属性.状态机_状态 == "stand_bz")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }

        if (Data_主属性.状态机_状态 == "attack")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "death")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度  * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
    }
    void 行动_状态机()
    {

        string status = Data_主属性.状态机_状态;
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;

        // Only the two idle states can start an attack, so "death" and a running "attack" are
        // never cut short here.
        if (Data_主属性.特征_无法攻击 == false)
        {
            if (status == "stand" || status == "stand_bz")
            {
                状态改变_攻击();
            }
            
        }

        // With the rule that plants make no sun switched on, the interval never fills and the
        // plant never attacks or explodes.
        if (Mannger_游戏管理器.GetMannger.游戏规则_植物不生产阳光 == false)
        {
            if (Mannger_游戏管理器.GetMannger.游戏属性_白天)
            {
                if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
                {
                    Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
                }
            }
            else
            {
                if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
                {
                    // At night the interval fills at 0.75 times the day rate: with all factors 1
                    // and a cap of 10, it takes about 13.3 s instead of 10 s.
                    Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * 0.75f * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
                }
            }
        }

        switch (Data_主属性.状态机_状态)
        {
            case "stand":
                {
                    // With 次数 at 2 or below the idle clip becomes "stand_bz", and it switches back
                    // if 次数 rises above 2.
                    if (次数 <= 2)
                    {
                        Data_主属性.状态机_状态 = "stand_bz";
                    }
                    break;
                }
            case "stand_bz":
                {
                    if (次数 > 2)
                    {
                        Data_主属性.状态机_状态 = "stand";
                    }
                    break;
                }
            case "attack":
                {

                    if (Data_主属性.特征_无法攻击)
                    {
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

    void 状态改变_攻击()
    {
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
        {
            // In 沙盒模式 the interval stays full but no sun is produced.
            if (Mannger_UI管理器.GetMannger.沙盒模式 == false)
            {
                Data_主属性.状态机_状态 = "attack";
            }
        }
    }

    bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.生命值_当前值 > 0)
        {
            // This check passes on the other camp. Width is measured on x only, minus the
            // target's thickness, so lane distance does not limit the blast.
            if (Data_主属性.判断_阵营 != data.判断_阵营)
            {
                if (data.特性_无法被单位检测 == false)
                {
                    if (data.判断_碰撞类型 == 单位_碰撞类型.地面 || data.判断_碰撞类型 == 单位_碰撞类型.低矮 || data.判断_碰撞类型 == 单位_碰撞类型.低空||data.判断_碰撞类型== 单位_碰撞类型.飞行|| data.判断_碰撞类型 == 单位_碰撞类型.伏地)
                    {
                        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 <= Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)
                        {
                            return true;
                        }

                    }
                }
            }
        }
        return false;
    }
    void 事件响应_伤害(object[] A)
    {
        switch ((int)A[2])
        {
            case 5:
                {
                    Data_主属性.生命值_当前值 = 0;
                    break;
                }
        }
    }

    void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "ATTACK":
                {
                    // Resets the interval to exactly 0, so every harvest waits a full interval.
                    Data_主属性.攻击_间隔 =0;
                    输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    // The sun appears 1.2 units above the plant, and Y落点 is the plant's own y,
                    // passed to the sun.
                    var o = Instantiate(物体_子弹, transform.position + new Vector3(0, 1.2f, 0), Quaternion.identity);
                    var data = o.GetComponent<Data_阳光>();
                    data.阳光值 = 50;
                    data.阵营 = Data_主属性.判断_阵营;
                    data.Y落点 = transform.position.y;
                    data.尺寸 = Data_主属性.属性修正_尺寸;
                    // The sun is drawn at 1.5 times the plant's size modifier, and 尺寸 is passed to
                    // it as well.
                    o.transform.localScale = new Vector3(Data_主属性.属性修正_尺寸*1.5f, Data_主属性.属性修正_尺寸 * 1.5f, Data_主属性.属性修正_尺寸 * 1.5f);
                    次数--;
                    break;
                }
            case "DEATH_ATTACK":
                {
                    Mannger_镜头管理器.GetMannger.震动(0.2f);
                    输出.输出_音效(音效_死亡[Random.Range(0, 音效_死亡.Count)]);
                    // Gathers this lane and the lanes above and below; any null list from 单位集_获取,
                    // such as one for a lane past the edge, is skipped.
                    List<Data_单位主属性> 单位集 = new List<Data_单位主属性>();
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
                    {
                        单位集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));

                    }
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1) != null)
                    {
                        单位集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1));

                    }
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null)
                    {
                        单位集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));

                    }

                    for (int i = 0; i < 单位集.Count; i++)
                    {
                        if (单位集[i] != null)
                        {
                            if (判断_目标判断(单位集[i]))
                            {
                                输出.输出_防具伤害(gameObject, 单位集[i].gameObject, Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值, 伤害_攻击类型.爆炸, 伤害_属性类型.物理, 伤害_弹药类型.范围伤害);
                                // Each hit unit first takes armour damage, then health damage of
                                // the same amount (攻击_伤害值 times 属性修正_伤害值), and then the short "受伤"
                                // status.
                                输出.输出_伤害(gameObject, 单位集[i].gameObject, Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值, 伤害_攻击类型.爆炸, 伤害_属性类型.物理, 伤害_弹药类型.范围伤害, true);
                                输出.输出_状态(单位集[i].gameObject, "受伤", 0.1f);
                            }

                        }
                    }
                    break;
                }
            case "ATTACK_END":
                {
                    Data_主属性.状态机_状态 = "stand";
                    // Zero health here is picked up by 行动_生命值检测 on the next frame, which switches
                    // to "death" and so plays the explosion.
                    if (次数 <= 0)
                    {
                        Data_主属性.生命值_当前值 = 0;
                    }
                    break;
                }
            case "DEATH":
                {
                    // Removal waits for the DEATH frame event, so DEATH_ATTACK must come before it
                    // in the death clip for the blast to happen.
                    Destroy(gameObject);
                    break;
                }
        }
    }
}
