/*
 * Flies a fire projectile along its direction and, on each enemy it touches, deals a direct hit
 * plus splash to nearby enemies in the same row. FixedUpdate moves it, sweeps its trigger box over
 * the path of the last step and starts the death animation once 生命值_当前值 is used up.
 * OnTriggerEnter2D spends one point of that count per hit, and the DEATH frame event destroys the
 * object.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class BAI_火龙果炮子弹ai : MonoBehaviour
{
    public Data_子弹主属性 Data_主属性;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public bool 命中;


    // Start is called before the first frame update
    void Start()
    {
        Data_主属性.Data_Arm.animation.Play("zd_stand");
        // Running one step here places the armature and sizes the trigger box before the first
        // physics step.
        FixedUpdate();

        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
    }

    void FixedUpdate()
    {
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // Higher y gives a lower order, so units nearer the bottom draw in front; y = 1.5 gives
        // -150 + 100 = -50.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;

        if (Data_主属性.生命值_当前值 > 0)
        {
            transform.Translate(Data_主属性.移动_方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);
        }

        // Widening the box by the distance moved and shifting it back by half covers the whole
        // step, so fast movement cannot skip a unit; moving 0.3 with thickness 0.2 gives width 0.5
        // and offset -0.15.
        float distance = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置); //碰撞箱参数判断
        Data_主属性.Data_Col.size = new Vector2(distance + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(-distance / 2, Data_主属性.Data_Col.offset.y);
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;

        // 命中 makes the switch to the death animation happen once instead of restarting it every
        // step.
        if (Data_主属性.生命值_当前值 <= 0 && 命中 == false)
        {
            命中 = true;
            Data_主属性.Data_Arm.animation.Play("zd_death", -1);
            Data_主属性.Data_Arm.animation.timeScale = 1;
            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * Random.Range(0f, 360f));
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (Data_主属性.生命值_当前值 > 0)
        {
            Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
            if (data != null)
            {
                if (判断_目标判断(data))
                {
                    // Each hit spends one point, so 生命值_当前值 is how many units it can pass through.
                    Data_主属性.生命值_当前值--;

                    bool 穿透 = false;
                    if (data.防具_特性_仅前端保护)
                    {
                        穿透 = true;
                        输出.输出_防具伤害(gameObject, data.gameObject, Data_主属性.攻击_伤害值 * 1f, 伤害_攻击类型.爆炸, 伤害_属性类型.火焰, 伤害_弹药类型.范围伤害);
                    }

                    输出.输出_伤害(gameObject, data.gameObject, Data_主属性.攻击_伤害值, 伤害_攻击类型.爆炸, 伤害_属性类型.火焰, 伤害_弹药类型.直线弹药, 穿透);
                    输出.输出_状态(data.gameObject, "受伤", 0.1f);
                    输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);

                    if (data.状态_冰冻 > 0)
                    {
                        data.状态_冰冻 = 0;
                    }

                    // A null row list leaves the local copy empty and skips the splash; the
                    // directly hit unit, if listed and in range, takes splash damage too.
                    List<Data_单位主属性> 单位集 = new List<Data_单位主属性>();
                    if(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行)!=null)
                    {
                        单位集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                    }
                    for (int i = 0; i < 单位集.Count; i++)
                    {
                        if (单位集[i] != null)
                        {
                            if (判断_目标判断_范围(单位集[i]))
                            {
                                穿透 = false;
                                if (单位集[i].防具_特性_仅前端保护)
                                {
                                    穿透 = true;
                                    输出.输出_防具伤害(gameObject, 单位集[i].gameObject, Data_主属性.攻击_伤害值 * 1, 伤害_攻击类型.元素, 伤害_属性类型.火焰, 伤害_弹药类型.范围伤害);
                                }

                                输出.输出_伤害(gameObject, 单位集[i].gameObject, Data_主属性.攻击_伤害值 * 1, 伤害_攻击类型.元素, 伤害_属性类型.火焰, 伤害_弹药类型.范围伤害, 穿透);
                                输出.输出_状态(单位集[i].gameObject, "受伤", 0.1f);
                                if (单位集[i].状态_冰冻 > 0)
                                {
                                    单位集[i].状态_冰冻 = 0;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0)
            return false;

        if (Data_主属性.判断_阵营 == data.判断_阵营)
            return false;

        if (!data.特性_无法被子弹检测)
        {
            if (data.判断_碰撞类型 != 单位_碰撞类型.正常
            && data.判断_碰撞类型 != 单位_碰撞类型.低空)
                return false;

            return true;
        }

        return false;
    }

    private bool 判断_目标判断_范围(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0)
            return false;

        if (Data_主属性.判断_阵营 == data.判断_阵营)
            return false;

        if (!data.特性_无法被子弹检测)
        {
            if (data.判断_碰撞类型 != 单位_碰撞类型.正常
            && data.判断_碰撞类型 != 单位_碰撞类型.低空)
                return false;

            // Distance runs to the unit's edge: bullet at x 5, unit at 7.8 with 判断_厚度 0.5 gives
            // 2.3, inside 2.5.
            if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 > 2.5f)
                return false;

            if (Data_主属性.判断_行 != data.判断_行)
                return false;

            return true;
        }

        return false;
    }

    void 响应_事件响应(string type, EventObject obj)
    {
        // Only this event removes the object, so the death animation must carry a DEATH frame
        // event.
        if (obj.name == "DEATH")
        {
            Destroy(gameObject);
        }
    }
}
