using UnityEngine;

/// <summary>
/// A falling part (arm, hat, head): the image falls to Y落点, lies there for 停留时间, and the drop
/// then removes itself.
/// </summary>
public class Data_掉落物主属性 : MonoBehaviour
{
    public Transform 图像;
    public float Y落点;
    public float 尺寸;
    public float 下落速度 = 5;
    public float 停留时间 = 1;

    private void Update()
    {
        float 时间 = Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        if (图像.position.y > Y落点)
        {
            图像.position = new Vector3(图像.position.x, Mathf.Max(图像.position.y - 下落速度 * 时间, Y落点), 图像.position.z);
        }
        else
        {
            停留时间 -= 时间;
            if (停留时间 <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
