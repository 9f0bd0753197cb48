/*
 * Drives a slow fire object that damages every enemy it overlaps again and again, at full damage
 * within 2 units and half beyond. FixedUpdate moves it while 生命值_当前值 is above zero and sweeps the
 * trigger box over the last step. It keeps the collider off except for one step each time 攻击间隔
 * reaches 攻击间隔_上限, and that re-enable lets OnTriggerEnter2D fire again for units still inside.
 * Hits never lower 生命值_当前值 here, and the DEATH frame event destroys the object.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.Rendering;

public class BAI_焰皇花子弹ai : MonoBehaviour
{
    public Data_子弹主属性 Data_主属性;
    public float 攻击间隔_上限 = 0.5f;
    public float 攻击间隔;
    public bool 命中;
    public bool 死亡;


    // Start is called before the first frame update
    void Start()
    {
        Data_主属性.Data_Arm.animation.Play("zd_stand");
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

        // After a hit the flag is cleared and the collider turned off; the timer check below still
        // decides the final state for this step.
        if (命中)
        {
            命中 = false;
            transform.GetComponent<Collider2D>().enabled = false;
        }

        // With the default 0.5 limit and game speed 1, the collider is on for one step about every
        // half second and off otherwise, so overlapping units can be entered, and hit, again once
        // per cycle.
        if (攻击间隔 >= 攻击间隔_上限)
        {
            攻击间隔 = 0;
            transform.GetComponent<Collider2D>().enabled = true;
        }
        else
        {
            // The time is scaled by 游戏属性_游戏速度, so a faster game speed shortens the gap between
            // hits.
            攻击间隔 += Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
            transform.GetComponent<Collider2D>().enabled = false;
        }

        // Stand animation plays at half speed; once dead, the death branch below sets full speed.
        if (死亡 == false)
            Data_主属性.Data_Arm.animation.timeScale = 0.5f;

        // 死亡 makes the death animation start only once; this path adds no spin.
        if (Data_主属性.生命值_当前值 <= 0 && 死亡 == false)
        {
            死亡 = true;
            Data_主属性.Data_Arm.animation.Play("zd_death", -1);
            Data_主属性.Data_Arm.animation.timeScale = 1;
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
                    // Distance is measured between centres; damage 40 at 2.5 units falls in the
                    // else branch and deals 20.
                    if(Vector3.Distance(transform.position,data.transform.position)<=2)
                    {
                        bool 穿透 = false;
                        if (data.防具_特性_仅前端保护)
                        {
                            穿透 = true;
                            输出.输出_防具伤害(gameObject, data.gameObject, Data_主属性.攻击_伤害值 * 1f, 伤害_攻击类型.元素, 伤害_属性类型.火焰, 伤害_弹药类型.范围伤害);
                        }

                        输出.输出_伤害(gameObject, data.gameObject, Data_主属性.攻击_伤害值 * 1, 伤害_攻击类型.元素, 伤害_属性类型.火焰, 伤害_弹药类型.范围伤害, 穿透);
                        输出.输出_状态(data.gameObject, "受伤", 0.1f);
                        if (data.状态_冰冻 > 0)
                        {
                            data.状态_冰冻 = 0;
                        }
                    }
                    else
                    {
                        bool 穿透 = false;
                        if (data.防具_特性_仅前端保护)
                        {
                            穿透 = true;
                            输出.输出_防具伤害(gameObject, data.gameObject, Data_主属性.攻击_伤害值 * 0.5f, 伤害_攻击类型.元素, 伤害_属性类型.火焰, 伤害_弹药类型.范围伤害);
                        }

                        输出.输出_伤害(gameObject, data.gameObject, Data_主属性.攻击_伤害值 * 0.5f, 伤害_攻击类型.元素, 伤害_属性类型.火焰, 伤害_弹药类型.范围伤害, 穿透);
                        输出.输出_状态(data.gameObject, "受伤", 0.1f);
                        if (data.状态_冰冻 > 0)
                        {
                            data.状态_冰冻 = 0;
                        }
                    }

                    命中 = true;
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
            // This check accepts more collision types than the other projectiles' checks, so 飞行,
            // 低矮 and 伏地 units are also hit.
            if (data.判断_碰撞类型 != 单位_碰撞类型.正常
                 && data.判断_碰撞类型 != 单位_碰撞类型.低空
                 && data.判断_碰撞类型 != 单位_碰撞类型.飞行
                 && data.判断_碰撞类型 != 单位_碰撞类型.低矮
                 && data.判断_碰撞类型 != 单位_碰撞类型.伏地)
                return false;

            return true;
        }

        return false;
    }

    void 响应_事件响应(string type, EventObject obj)
    {
        // Destruction waits for the death animation's DEATH frame event.
        if (obj.name == "DEATH")
        {
            Destroy(gameObject);
        }
    }
}
