// Stand-in for the DragonBones Unity runtime: an armature component that plays named clips on game
// time and raises their frame events, with the slots the scripts switch. Written from its callers;
// not DragonBones' code, and nothing is drawn. The clip data (AnimationData) is what the host side
// gives in place of the exported armature file.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public class EventObject
    {
        public const string FRAME_EVENT = "frameEvent";
        public string name;
    }

    public enum AnimationFadeOutMode
    {
        SameLayerAndGroup,
    }

    /// <summary>A clip: its length in seconds, its play times (0 loops) and its frame events.</summary>
    public class AnimationData
    {
        public readonly string name;
        public readonly float duration;
        public readonly int playTimes;
        public readonly (float time, string name)[] frameEvents;

        public AnimationData(string name, float duration, int playTimes, params (float time, string name)[] frameEvents)
        {
            this.name = name;
            this.duration = Math.Max(duration, 1e-3f);
            this.playTimes = playTimes;
            this.frameEvents = frameEvents;
        }
    }

    public class AnimationState
    {
        internal readonly AnimationData 数据;
        internal readonly int 次数;
        internal int 已播次数;
        internal float 位置;
        internal bool 刚开始 = true, 结束;

        internal AnimationState(AnimationData 数据, int 次数)
        {
            this.数据 = 数据;
            this.次数 = 次数;
        }
    }

    public class Animation
    {
        readonly UnityArmatureComponent 骨架组件;
        internal AnimationState 当前;
        public float timeScale = 1;

        internal Animation(UnityArmatureComponent 骨架组件) => this.骨架组件 = 骨架组件;

        public AnimationState FadeIn(string animationName, float fadeInTime = -1, int playTimes = -1, int layer = 0, string group = null, AnimationFadeOutMode fadeOutMode = AnimationFadeOutMode.SameLayerAndGroup) =>
            Play(animationName, playTimes);

        /// <summary>Starts the clip from 0; playTimes -1 takes the clip's own; null plays the first clip.</summary>
        public AnimationState Play(string animationName = null, int playTimes = -1)
        {
            AnimationData 数据 = 骨架组件.animations.Find(a => animationName == null || a.name == animationName);
            if (数据 == null)
            {
                Debug.LogWarning("Non-existent animation: " + animationName);
                return null;
            }
            当前 = new AnimationState(数据, playTimes < 0 ? 数据.playTimes : playTimes);
            return 当前;
        }

        /// <summary>Moves the playhead; each frame event it passes reaches the FRAME_EVENT listeners.</summary>
        internal void 推进(float 时长)
        {
            AnimationState 状态 = 当前;
            if (状态 == null || 状态.结束 || 时长 <= 0)
            {
                return;
            }
            float 起 = 状态.位置, 止 = 起 + 时长, 总长 = 状态.数据.duration;
            bool 含起点 = 状态.刚开始;
            状态.刚开始 = false;
            while (true)
            {
                foreach (var 事件 in 状态.数据.frameEvents)
                {
                    if ((含起点 ? 事件.time >= 起 : 事件.time > 起) && 事件.time <= Math.Min(止, 总长))
                    {
                        骨架组件.派发(事件.name);
                        if (当前 != 状态)
                        {
                            return;
                        }
                    }
                }
                if (止 < 总长)
                {
                    状态.位置 = 止;
                    return;
                }
                状态.已播次数++;
                if (状态.次数 > 0 && 状态.已播次数 >= 状态.次数)
                {
                    状态.位置 = 总长;
                    状态.结束 = true;
                    return;
                }
                止 -= 总长;
                起 = 0;
                含起点 = true;
            }
        }
    }

    public class Slot
    {
        public int displayIndex;
        public string displayController;
    }

    public class Armature
    {
        readonly Dictionary<string, Slot> 插槽集 = new Dictionary<string, Slot>();

        public Slot GetSlot(string name)
        {
            if (!插槽集.TryGetValue(name, out Slot 插槽))
            {
                插槽集[name] = 插槽 = new Slot();
            }
            return 插槽;
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        /// <summary>The clips, as the exported armature file holds them (set by the host side).</summary>
        public List<AnimationData> animations = new List<AnimationData>();
        readonly Dictionary<string, List<ListenerDelegate<EventObject>>> 监听集 = new Dictionary<string, List<ListenerDelegate<EventObject>>>();
        Animation 动画;
        Armature 骨架;

        public Animation animation => 动画 ??= new Animation(this);
        public Armature armature => 骨架 ??= new Armature();

        public void AddEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            if (!监听集.TryGetValue(type, out var 列表))
            {
                监听集[type] = 列表 = new List<ListenerDelegate<EventObject>>();
            }
            列表.Add(listener);
        }

        internal void 派发(string 事件名)
        {
            if (监听集.TryGetValue(EventObject.FRAME_EVENT, out var 列表))
            {
                foreach (var 监听 in 列表.ToArray())
                {
                    监听(EventObject.FRAME_EVENT, new EventObject { name = 事件名 });
                }
            }
        }

        private void Update()
        {
            animation.推进(Time.deltaTime * animation.timeScale);
        }
    }
}
