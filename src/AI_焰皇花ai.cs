/*
 * Runs a plant that the player aims by dragging, and that also burns nearby enemies. When the
 * attack interval is full, a press within one world unit of the plant enters "redy" and shows a
 * marker that follows the cursor. On release over the "场景范围" layer, the plant spawns a slow bullet
 * at the marker and stays in "attack" until that bullet is gone. Apart from this, a second timer
 * (攻击间隔2) deals fixed fire damage to close units in the lane each time it fills. Idle time
 * switches between "stand" and "cd" to show whether the interval is full.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DragonBones;


public class AI_焰皇花ai : MonoBehaviour
{
    [Header("Module组件")]
    public Data_单位主属性 Data_主属性;

    [Header("音效:动作")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    [Header("素材组:子弹")]
    public GameObject 物体_子弹;
    /// <summary>
    /// Holds the last spawned bullet; the "attack" state ends once Unity reports this object
    /// destroyed (== null).
    /// </summary>
    public GameObject 子弹;

    [Header("素材组:标记")]
    public GameObject 标记;

    [Header("状态机")]
    public bool 攻击状态;
    public Vector3 攻击位置;
    /// <summary>
    /// A second cooldown, apart from 攻击_间隔, that times the burn damage around the plant.
    /// </summary>
    public float 攻击间隔2;
    public float 攻击间隔_上限2;
    public string 状态机_当前动画;

    private void Start()
    {
        Data_主属性.状态机_状态 = "stand";
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        // Runs one update pass at once so the state and visuals are set in the start frame, which
        // Unity then updates again.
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
        if (Data_主属性.生命值_当前值 <= 0)
        {
            Destroy(gameObject);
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
        // Idle, cooldown and aiming states all play at the move-speed rate; only "attack" uses the
        // attack-speed rate.
        if (Data_主属性.状态机_状态 == "stand" || Data_主属性.状态机_状态 == "cd" || Data_主属性.状态机_状态 == "redy")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
    }
    void 行动_状态机()
    {
        // Splash check: measures distance from the unit's edge, using 判断_厚度, instead of its
        // centre, and never hits fire-type units.
        bool 判断_目标判断_范围伤害(Data_单位主属性 data)
        {
            if (data.生命值_当前值 > 0)
            {
                if (Data_主属性.判断_阵营 != data.判断_阵营)
                {
                    if (data.种族_火属性 == false)
                    {
                        if (data.特性_无法被单位检测 == false)
                        {
                            if (data.判断_碰撞类型 == 单位_碰撞类型.地面 || data.判断_碰撞类型 == 单位_碰撞类型.低矮 || data.判断_碰撞类型 == 单位_碰撞类型.伏地 || data.判断_碰撞类型 == 单位_碰撞类型.低空)
                            {

                                if (Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 <= 1f * Data_主属性.属性修正_尺寸)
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
        // Aiming is only possible with a full interval, outside "attack", and while no card slot
        // is selected; the interval keeps its full value until release, so the gate stays open for
        // the whole drag.
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.状态机_状态 != "attack" && Mannger_UI管理器.GetMannger.全局_当前选择卡槽 == null)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // A product of 0 or less, as when either speed factor is 0, blocks starting an
                // aim.
                if (Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 > 0)
                {
                    // The cursor is projected 10 units in front of the camera, and the press must
                    // land within 1 world unit of the plant.
                    if (Vector3.Distance(transform.position, Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10))) < 1f)
                    {
                        攻击状态 = true;
                        Data_主属性.状态机_状态 = "redy";
                        标记.SetActive(true);
                    }

                }
            }
            if (攻击状态)
            {
                if (Input.GetMouseButton(0))
                {
                    标记.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
                }
                if (Input.GetMouseButtonUp(0))
                {
                    if (Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 > 0)
                    {
                        // Release only fires over a collider on the "场景范围" layer, with the game
                        // not paused and no card slot selected; otherwise the else branch below
                        // drops the aim back to "stand".
                        Collider2D col = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition), LayerMask.GetMask("场景范围"));
                        if (Mannger_UI管理器.GetMannger.全局_当前选择卡槽 == null && Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0 && col != null)
                        {
                            攻击位置 = 标记.transform.position;
                            标记.SetActive(false);
                            攻击状态 = false;
                            Data_主属性.状态机_状态 = "attack";
                            // The interval restarts at 0 on a real shot, so the next aim waits for
                            // a full reload.
                            Data_主属性.攻击_间隔 = 0;
                            输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                            var o = Instantiate(物体_子弹, 攻击位置, Quaternion.identity);
                            var data = o.GetComponent<Data_子弹主属性>();
                            子弹 = o;
                            data.判断_阵营 = Data_主属性.判断_阵营;
                            data.生命周期 = 10;
                            data.攻击_伤害值 = Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值;
                            data.生命值_上限值 = 1;
                            data.生命值_当前值 = 1;

                            // The bullet moves along the facing direction at 0.75 and lives for
                            // 10; 判断_当前方向 is set further down, so it still holds last frame's
                            // value here.
                            data.移动_方向 = new Vector2(Data_主属性.判断_当前方向, 0);
                            data.移动_移动速度 = 0.75f;
                            data.碰撞_碰撞箱上位置 = data.transform.position.x;
                            data.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
                        }
                        else
                        {
                            标记.SetActive(false);
                            攻击状态 = false;
                            Data_主属性.状态机_状态 = "stand";
                        }

                    }
                }
            }
        }

        // The facing is copied from 判断_前进方向 every frame, so anything else that sets it is
        // overwritten.
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;


        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }
        if (攻击间隔2 < 攻击间隔_上限2)
        {
            攻击间隔2 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }
        // On reaching the cap the burn timer drops to 0 and keeps no overflow; with a cap of 0 the
        // burn would run every frame.
        if (攻击间隔2 >= 攻击间隔_上限2)
        {
            攻击间隔2 = 0;
            List<Data_单位主属性> 单位集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 单位集.Count; i++)
            {
                if (单位集[i] != null)
                {
                    if (判断_目标判断_范围伤害(单位集[i]))
                    {
                        // Each tick deals a fixed 20 fire element area damage, apart from 攻击_伤害值
                        // and 属性修正_伤害值, and briefly applies the "受伤" status.
                        输出.输出_伤害(gameObject, 单位集[i].gameObject, 20, 伤害_攻击类型.元素, 伤害_属性类型.火焰, 伤害_弹药类型.范围伤害, true);
                        输出.输出_状态(单位集[i].gameObject, "受伤", 0.1f);
                    }
                }
            }
        }

        switch (Data_主属性.状态机_状态)
        {
            case "stand":
                {
                    // "stand" and "cd" only mirror whether the interval is full; "redy" has no
                    // case here and stays until the mouse is released.
                    if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
                    {
                        Data_主属性.状态机_状态 = "cd";
                    }
                    break;
                }
            case "cd":
                {
                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                    {
                        Data_主属性.状态机_状态 = "stand";
                    }
                    break;
                }
            case "attack":
                {


                    if (Data_主属性.特征_无法攻击)
                    {
                        状态机_当前动画 = "";
                        Data_主属性.状态机_状态 = "stand";
                    }
                    // The attack lasts as long as the bullet object exists, and its destruction
                    // returns the plant to "stand".
                    if (子弹 == null)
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

    void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            // The ATTACK frame event does nothing here, because the bullet is spawned directly on
            // mouse release.
            case "ATTACK":
                {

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
