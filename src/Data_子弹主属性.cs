using UnityEngine;
using DragonBones;

/// <summary>
/// The data of a bullet that its BAI script drives: camp, row, damage, life, motion and the swept
/// collider.
/// </summary>
public class Data_子弹主属性 : MonoBehaviour
{
    //————————————————组件——————————————————
    public UnityArmatureComponent Data_Arm;
    public BoxCollider2D Data_Col;

    //————————————————判断——————————————————
    public int 判断_阵营;
    public int 判断_行;
    public float 判断_高度;
    /// <summary>
    /// Seconds of game time the bullet lives; 0 means no limit.
    /// </summary>
    public float 生命周期;

    //————————————————攻击与生命值——————————————————
    public float 攻击_伤害值;
    public float 生命值_上限值;
    public float 生命值_当前值;

    //————————————————移动与碰撞——————————————————
    public Vector2 移动_方向;
    public float 移动_移动速度;
    public float 碰撞_碰撞箱上位置;
    public float 碰撞_碰撞箱厚度;

    private void Update()
    {
        if (生命周期 > 0)
        {
            生命周期 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
            // When the life runs out the health goes to 0, and the BAI script plays the death.
            if (生命周期 <= 0)
            {
                生命值_当前值 = 0;
            }
        }
    }
}
