/*
 * Flies a pea that deals physical explosion damage to enemies it touches and turns into a fire
 * projectile when it passes through a friendly unit flagged 特性_点燃豌豆. FixedUpdate moves it, sweeps
 * its trigger box over the last step and starts the death animation once 生命值_当前值 is used up. In
 * OnTriggerEnter2D an enemy costs one point of that count, while a qualifying friendly unit makes
 * it spawn 物体_火焰子弹, copy its own state into it and destroy itself.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class BAI_燃爆豌豆子弹ai : MonoBehaviour
{
    public Data_子弹主属性 Data_主属性;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public bool 命中;
    public GameObject 物体_火焰子弹;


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
                // The enemy and same-camp checks exclude each other, so one contact either damages
                // or ignites, never both.
                if (判断_目标判断(data))
                {
                    if (data.状态_冰冻 > 0)
                    {
                        data.状态_冰冻 = 0;
                    }

                    Data_主属性.生命值_当前值--;
                    输出.输出_伤害(gameObject, data.gameObject, Data_主属性.攻击_伤害值, 伤害_攻击类型.爆炸, 伤害_属性类型.物理, 伤害_弹药类型.直线弹药);
                    输出.输出_状态(data.gameObject, "受伤", 0.1f);

                    输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                }

                // The live check stops a bullet that is already spent, or already converted this
                // frame, from spawning another fire projectile.
                if (Data_主属性.生命值_当前值 > 0 && 判断_目标判断_火焰附着(data))
                {
                    // The copy carries row, camp, remaining count, motion and 碰撞_碰撞箱上位置, so the
                    // fire projectile continues the same path with a swept box that starts where
                    // this one ended.
                    Data_子弹主属性 火焰 = Instantiate(物体_火焰子弹, transform.position, Quaternion.identity).GetComponent<Data_子弹主属性>();
                    火焰.判断_阵营 = Data_主属性.判断_阵营;
                    火焰.攻击_伤害值 = Data_主属性.攻击_伤害值;
                    火焰.判断_行 = Data_主属性.判断_行;
                    火焰.生命值_上限值 = Data_主属性.生命值_上限值;
                    火焰.生命值_当前值 = Data_主属性.生命值_当前值;
                    火焰.移动_方向 = Data_主属性.移动_方向;
                    火焰.移动_移动速度 = Data_主属性.移动_移动速度;
                    火焰.判断_高度 = Data_主属性.判断_高度;
                    火焰.碰撞_碰撞箱上位置 = Data_主属性.碰撞_碰撞箱上位置;
                    火焰.transform.localScale = Data_主属性.transform.localScale;

                    // Destroy takes effect at the end of the frame, so zeroing 生命值_当前值 first makes
                    // any further trigger calls this frame skip their work.
                    Data_主属性.生命值_当前值 = 0;
                    Destroy(gameObject);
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

    private bool 判断_目标判断_火焰附着(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0)
            return false;

        if (Data_主属性.判断_阵营 != data.判断_阵营)
            return false;

        if (!data.特性_无法被子弹检测)
        {
            if (data.判断_碰撞类型 != 单位_碰撞类型.正常
             && data.判断_碰撞类型 != 单位_碰撞类型.低空)
                return false;

            // Only friendly units with 特性_点燃豌豆 set, and of 正常 or 低空 collision type, convert the
            // pea.
            if (!data.特性_点燃豌豆)
                return false;

            return true;
        }

        return false;
    }

    void 响应_事件响应(string type, EventObject obj)
    {
        if (obj.name == "DEATH")
        {
            // The death animation's DEATH frame event removes the object after its last hit.
            Destroy(gameObject);
        }
    }
}
