/*
 * Flies a fire projectile that hits the unit it touches and then splashes decaying fire damage
 * over enemies within reach in its row, unless a blocking unit stops it. FixedUpdate moves it,
 * sweeps its trigger box over the last step and starts the hzd_death animation once 生命值_当前值 is
 * used up. OnTriggerEnter2D spends one point of that count per hit and walks the row list for
 * splash, and the DEATH frame event destroys the object.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class BAI_燃爆豌豆火焰子弹ai : MonoBehaviour
{
    public Data_子弹主属性 Data_主属性;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    /// <summary>
    /// Splash damage shrinks by a quarter per unit and is kept on the object, so later hits by the
    /// same projectile start from the reduced value.
    /// </summary>
    private float 溅射伤害 = 20;
    public bool 命中;


    // Start is called before the first frame update
    void Start()
    {
        Data_主属性.Data_Arm.animation.Play("hzd_stand");
        FixedUpdate();

        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
    }

    void FixedUpdate()
    {
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;

        if (Data_主属性.生命值_当前值 > 0)
        {
            transform.Translate(Data_主属性.移动_方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);
        }

        float distance = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置); //碰撞箱参数判断
        Data_主属性.Data_Col.size = new Vector2(distance + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(-distance / 2, Data_主属性.Data_Col.offset.y);
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;

        if (Data_主属性.生命值_当前值 <= 0 && 命中 == false)
        {
            命中 = true;
            Data_主属性.Data_Arm.animation.Play("hzd_death", -1);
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
                    // Each hit spends one point of 生命值_当前值.
                    Data_主属性.生命值_当前值--;


                    bool 终止 = false;
                    // A unit blocks when it has armor with value above zero, a non-empty 防具_名称 and
                    // 防具_特性_穿透抵挡, or when it carries 特性_穿透抵挡 itself; the projectile then ends at
                    // once, still deals its direct damage, and skips freeze clearing and splash.
                    if (((data.防具_当前值 > 0 && data.防具_名称 != "" && data.防具_特性_穿透抵挡) || data.特性_穿透抵挡))
                    {
                        终止 = true;

                        Data_主属性.生命值_当前值 = 0;
                        // FixedUpdate still sees 命中 false on its next step and plays hzd_death
                        // again with timeScale 1 and a random spin.
                        Data_主属性.Data_Arm.animation.Play("hzd_death", -1);
                    }

                    输出.输出_伤害(gameObject, data.gameObject, Data_主属性.攻击_伤害值, 伤害_攻击类型.爆炸, 伤害_属性类型.火焰, 伤害_弹药类型.直线弹药);
                    输出.输出_状态(data.gameObject, "受伤", 0.1f);

                    输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);

                    if (!终止)
                    {
                        if (data.状态_冰冻 > 0)
                        {
                            data.状态_冰冻 = 0;
                        }

                        List<Data_单位主属性> 单位集 = new List<Data_单位主属性>();
                        if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
                        {
                            单位集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                        }
                        // Units are visited in list order; the first blocking unit in range ends
                        // the splash, so units after it get none.
                        for (int i = 0; i < 单位集.Count; i++)
                        {
                            if (单位集[i] != null)
                            {
                                if (判断_目标判断_范围(单位集[i]))
                                {
                                    if ((单位集[i].防具_当前值 > 0 && 单位集[i].防具_名称 != "" && 单位集[i].防具_特性_穿透抵挡) || 单位集[i].特性_穿透抵挡)
                                    {
                                        break;
                                    }

                                    输出.输出_伤害(gameObject, 单位集[i].gameObject, 溅射伤害, 伤害_攻击类型.爆炸, 伤害_属性类型.火焰, 伤害_弹药类型.范围伤害);
                                    // With the starting value of 20, three splashed units take 20,
                                    // 15 and 11.25.
                                    溅射伤害 = 溅射伤害 * 0.75f;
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

            // Splash reach is 2 here: bullet at x 5, unit at 7.5 with 判断_厚度 0.4 gives 2.1, out of
            // range.
            if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 > 2)
                return false;

            if (Data_主属性.判断_行 != data.判断_行)
                return false;

            return true;
        }

        return false;
    }

    void 响应_事件响应(string type, EventObject obj)
    {
        if (obj.name == "DEATH")
        {
            // Only the DEATH frame event removes the object.
            Destroy(gameObject);
        }
    }
}
