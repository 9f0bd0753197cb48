// Stand-in for the Unity engine (UnityEngine): the objects, components and services that the
// game's scripts and the example call, written from those callers. Not Unity's code; no rendering.
// The frame loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int 计数;
        internal readonly int 编号 = ++计数;
        internal bool 已销毁;
        string 名字;

        public virtual string name { get => 名字; set => 名字 = value; }
        internal virtual bool 已不存在 => 已销毁;

        /// <summary>As in Unity, a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool a空 = a is null || a.已不存在, b空 = b is null || b.已不存在;
            return a空 || b空 ? a空 && b空 : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => 编号;

        /// <summary>Copies a prefab (an inactive GameObject) with its children, as Unity does.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var 映射 = new Dictionary<Object, Object>();
            GameObject 根 = 复制(original, null, 映射);
            根.name = original.name + "(Clone)";
            foreach (var 对 in 映射)
            {
                if (对.Key is Component 原组件 && !(原组件 is Transform))
                {
                    foreach (FieldInfo 字段 in 原组件.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    {
                        // Only public, writable fields of value types, strings, Unity objects and
                        // List<> are copied. Unity also copies arrays, private [SerializeField]
                        // fields and serializable classes, which stay at their defaults in these
                        // clones.
                        if (!字段.IsInitOnly && 可序列化(字段.FieldType))
                        {
                            字段.SetValue(对.Value, 映射值(字段.GetValue(原组件), 映射));
                        }
                    }
                }
            }
            // The rotation argument is never used, unlike Unity, which gives it to the clone.
            根.transform.position = position;
            // The clone is activated even if the original was active or inactive; in Unity the
            // clone keeps the original's active state.
            根.SetActive(true);
            return 根;
        }

        static GameObject 复制(GameObject 原, Transform 父, Dictionary<Object, Object> 映射)
        {
            var 新 = new GameObject(原.name) { layer = 原.layer };
            新.自身激活 = 原.自身激活 && 父 != null;
            新.transform.复制位置(原.transform, 父);
            映射[原] = 新;
            映射[原.transform] = 新.transform;
            foreach (Component 组件 in 原.组件集)
            {
                if (!(组件 is Transform))
                {
                    var 副本 = (Component)Activator.CreateInstance(组件.GetType());
                    新.挂上(副本);
                    映射[组件] = 副本;
                }
            }
            foreach (Transform 子 in 原.transform.子集)
            {
                复制(子.gameObject, 新.transform, 映射);
            }
            return 新;
        }

        static bool 可序列化(Type 类型) =>
            类型.IsValueType || 类型 == typeof(string) || typeof(Object).IsAssignableFrom(类型)
            || 类型.IsGenericType && 类型.GetGenericTypeDefinition() == typeof(List<>);

        static object 映射值(object 值, Dictionary<Object, Object> 映射)
        {
            if (值 is Object 对象)
            {
                return 映射.TryGetValue(对象, out Object 副本) ? 副本 : 对象;
            }
            if (值 is IList 列表)
            {
                var 新列表 = (IList)Activator.CreateInstance(值.GetType());
                foreach (object 项 in 列表)
                {
                    新列表.Add(映射值(项, 映射));
                }
                return 新列表;
            }
            return 值;
        }

        /// <summary>The components of type T on the active objects of the scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            var 结果 = new List<T>();
            foreach (GameObject 物体 in Host.物体集)
            {
                // Only the first T on each object is taken, unlike Unity, which returns every
                // matching component.
                if (物体.activeInHierarchy && 物体.GetComponent<T>() is T 组件)
                {
                    结果.Add(组件);
                }
            }
            return 结果.ToArray();
        }

        /// <summary>The object and its children leave the scene at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Host.待销毁.Add(obj);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> 组件集 = new List<Component>();
        internal bool 自身激活 = true;
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            挂上(transform);
            Host.物体集.Add(this);
        }

        public bool activeInHierarchy => 自身激活 && !已销毁 && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool 之前 = activeInHierarchy;
            自身激活 = value;
            if (!之前 && activeInHierarchy)
            {
                Host.唤醒(this);
            }
        }

        internal void 挂上(Component 组件)
        {
            组件.gameObject = this;
            组件集.Add(组件);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var 组件 = new T();
            挂上(组件);
            if (activeInHierarchy)
            {
                Host.唤醒(this);
            }
            return 组件;
        }

        public T GetComponent<T>()
        {
            foreach (Component 组件 in 组件集)
            {
                if (组件 is T 结果)
                {
                    return 结果;
                }
            }
            return default;
        }

        /// <summary>Calls the method, of any access, on each MonoBehaviour of this object that has it.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool 已接收 = false;
            foreach (Component 组件 in 组件集.ToArray())
            {
                if (组件 is MonoBehaviour 脚本)
                {
                    已接收 |= Host.调用(脚本, methodName, value);
                }
            }
            if (!已接收 && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError($"SendMessage {methodName} has no receiver!");
            }
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    public class Component : Object
    {
        internal bool 已唤醒, 已启动;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool 已不存在 => gameObject is null || gameObject.已销毁;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method by name after time seconds, then every repeatRate seconds of game time.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.定时器集.Add(new Host.定时器 { 脚本 = this, 方法 = methodName, 下次 = Time.time + time, 间隔 = repeatRate });
    }

    public class Transform : Component
    {
        Vector3 本地位置;
        Transform 父;
        internal readonly List<Transform> 子集 = new List<Transform>();
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>Kept for the record only: rotation moves nothing in this stand-in.</summary>
        Vector3 旋转;

        public Transform parent => 父;

        internal Vector3 世界缩放 => 父 is null ? localScale : Vector3.Scale(父.世界缩放, localScale);

        public Vector3 localPosition { get => 本地位置; set => 本地位置 = value; }

        public Vector3 position
        {
            get => 父 is null ? 本地位置 : 父.position + Vector3.Scale(父.世界缩放, 本地位置);
            set
            {
                if (父 is null)
                {
                    本地位置 = value;
                    return;
                }
                Vector3 差 = value - 父.position, 比 = 父.世界缩放;
                本地位置 = new Vector3(比.x == 0 ? 0 : 差.x / 比.x, 比.y == 0 ? 0 : 差.y / 比.y, 比.z == 0 ? 0 : 差.z / 比.z);
            }
        }

        /// <summary>Keeps the world position, as Unity's default does.</summary>
        public void SetParent(Transform p)
        {
            Vector3 世界 = position;
            父?.子集.Remove(this);
            父 = p;
            p?.子集.Add(this);
            position = 世界;
        }

        internal void 复制位置(Transform 原, Transform 新父)
        {
            父 = 新父;
            新父?.子集.Add(this);
            本地位置 = 原.本地位置;
            localScale = 原.localScale;
            旋转 = 原.旋转;
        }

        public void Translate(Vector3 translation) => position += translation;
        public void Rotate(Vector3 eulers) => 旋转 += eulers;
    }

    public class Collider2D : Behaviour
    {
        internal virtual (Vector2 小, Vector2 大) 世界框 => default;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>In the world the box is at position + offset × scale, sized size × |scale|.</summary>
        internal override (Vector2 小, Vector2 大) 世界框
        {
            get
            {
                Vector3 缩放 = transform.世界缩放, 位置 = transform.position;
                var 中心 = new Vector2(位置.x + offset.x * 缩放.x, 位置.y + offset.y * 缩放.y);
                var 半 = new Vector2(Math.Abs(size.x * 缩放.x) / 2, Math.Abs(size.y * 缩放.y) / 2);
                return (中心 - 半, 中心 + 半);
            }
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            foreach (Collider2D 碰撞体 in Host.碰撞体集())
            {
                var 框 = 碰撞体.世界框;
                if ((layerMask & (1 << 碰撞体.gameObject.layer)) != 0 && point.x >= 框.小.x && point.x <= 框.大.x && point.y >= 框.小.y && point.y <= 框.大.y)
                {
                    return 碰撞体;
                }
            }
            return null;
        }
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> 层集 = new Dictionary<string, int>();

        /// <summary>A name gets a layer number on first use.</summary>
        public static int NameToLayer(string layerName)
        {
            // An unknown name gets the next number from 8 upward, and the same name always gets
            // the same layer. Unity returns -1 for a name that is not a defined layer.
            if (!层集.TryGetValue(layerName, out int 层))
            {
                层 = 8 + 层集.Count;
                层集[layerName] = 层;
            }
            return 层;
        }

        public static int GetMask(params string[] layerNames)
        {
            int 掩码 = 0;
            foreach (string 名 in layerNames)
            {
                掩码 |= 1 << NameToLayer(名);
            }
            return 掩码;
        }
    }

    /// <summary>An orthographic camera over a 1920 × 1080 screen.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// The screen size is fixed here, unlike Unity, which uses the actual display size.
        /// </summary>
        internal const float 屏宽 = 1920, 屏高 = 1080;
        public float orthographicSize = 5;

        /// <summary>
        /// Any enabled camera on an active object can be returned, unlike Unity, which looks for a
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => Array.Find(FindObjectsOfType<Camera>(), 相机 => 相机.enabled);

        float 每像素 => 2 * orthographicSize / 屏高;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 相机 = transform.position;
            return new Vector3(相机.x + (position.x - 屏宽 / 2) * 每像素, 相机.y + (position.y - 屏高 / 2) * 每像素, 相机.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 相机 = transform.position;
            return new Vector3((position.x - 相机.x) / 每像素 + 屏宽 / 2, (position.y - 相机.y) / 每像素 + 屏高 / 2, position.z - 相机.z);
        }
    }

    /// <summary>The mouse; the host side moves it and presses or releases button 0.</summary>
    public static class Input
    {
        internal static bool 按住, 刚按下, 刚松开;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is ever reported as down; Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && 刚按下;
        public static bool GetMouseButton(int button) => button == 0 && 按住;
        public static bool GetMouseButtonUp(int button) => button == 0 && 刚松开;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Stands in for the speaker: a played clip prints its name.</summary>
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Prints the clip's name and ignores position; Unity plays the sound at that point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("♪ " + clip?.name);
    }

    /// <summary>Saved integers, kept in memory.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory and lost when the program ends, unlike Unity, which saves the values
        /// between runs.
        /// </summary>
        static readonly Dictionary<string, int> 存档 = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => 存档.TryGetValue(key, out int 值) ? 值 : defaultValue;
        public static int GetInt(string key) => GetInt(key, 0);
        public static void SetInt(string key, int value) => 存档[key] = value;
        public static void DeleteAll() => 存档.Clear();
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped; Unity keeps it in the attribute's header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}
