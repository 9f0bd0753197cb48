using UnityEngine;

/// <summary>
/// The scene's camera manager: shakes the main camera and puts it back where it was.
/// </summary>
public class Mannger_镜头管理器 : MonoBehaviour
{
    public static Mannger_镜头管理器 GetMannger;

    //————————————————震动——————————————————
    public float 震动_剩余时间;
    public Vector3 震动_原位置;

    private void Awake()
    {
        GetMannger = this;
    }

    public void 震动(float 时长)
    {
        // A shake during a shake keeps the first resting position.
        if (震动_剩余时间 <= 0)
        {
            震动_原位置 = Camera.main.transform.position;
        }
        震动_剩余时间 = 时长;
    }

    private void Update()
    {
        if (震动_剩余时间 > 0)
        {
            震动_剩余时间 -= Time.deltaTime;
            if (震动_剩余时间 > 0)
            {
                Camera.main.transform.position = 震动_原位置 + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0);
            }
            else
            {
                Camera.main.transform.position = 震动_原位置;
            }
        }
    }
}
