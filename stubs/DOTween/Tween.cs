// Stand-in for DOTween (DG.Tweening): tweens and sequences that run on the frame loop, advanced by a
// hidden DontDestroyOnLoad behaviour, as the real library does.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG.Tweening.Core.Easing
{
    public delegate float EaseFunction(float i_Time, float i_Duration, float i_OvershootOrAmplitude, float i_Period);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T i_Value);

    /// <summary>
    /// Only these four eases exist here, of DOTween's many.
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        InQuad,
        OutQuad
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        LocalAxisAdd
    }

    public abstract class Tween
    {
        internal object m_Target;
        internal float m_Delay;
        internal float m_Duration;
        internal int m_Loops = 1;
        internal LoopType m_LoopType;
        internal Ease m_Ease;
        internal EaseFunction m_CustomEase;
        internal bool m_IsRelative;
        internal bool m_IsIndependentUpdate;
        internal bool m_IsNested;
        internal TweenCallback m_OnStart;
        internal TweenCallback m_OnComplete;
        internal bool m_Started;
        internal bool m_Killed;
        private float m_DelayElapsed;
        private float m_Elapsed;

        /// <summary>The ease a tween has when none is set: OutQuad, and Linear for a sequence.</summary>
        internal abstract Ease DefaultEase { get; }

        /// <summary>Reads the start values; called once, when the tween starts after its delay.</summary>
        internal abstract void Startup();

        /// <summary>Sets the tweened value for a time within one loop.</summary>
        internal abstract void ApplyAt(float i_Position);

        /// <summary>True when this tween's target, or a nested one's, was destroyed.</summary>
        internal virtual bool IsTargetDestroyed()
        {
            return m_Target is UnityEngine.Object target && target == null;
        }

        internal float Eased(float i_Position)
        {
            if (m_CustomEase != null)
            {
                return m_CustomEase(i_Position, m_Duration, 1.70158f, 0);
            }

            float t = m_Duration <= 0 ? 1 : i_Position / m_Duration;
            switch (m_Ease == Ease.Unset ? DefaultEase : m_Ease)
            {
                case Ease.InQuad:
                    return t * t;
                case Ease.OutQuad:
                    return -t * (t - 2);
                default:
                    return t;
            }
        }

        internal float FullDuration
        {
            get { return m_Delay + m_Duration * Math.Max(m_Loops, 1); }
        }

        internal void Begin()
        {
            if (!m_Started)
            {
                m_Started = true;
                Startup();
                m_OnStart?.Invoke();
            }
        }

        /// <summary>Moves to i_Elapsed seconds after the delay; true once every loop has played.</summary>
        internal bool GoTo(float i_Elapsed)
        {
            Begin();
            m_Elapsed = i_Elapsed;
            bool done = m_Loops >= 0 && m_Elapsed >= m_Duration * m_Loops;
            int loop = done ? Math.Max(m_Loops, 1) - 1 : m_Duration <= 0 ? 0 : (int)(m_Elapsed / m_Duration);
            float position = done ? m_Duration : m_Elapsed - loop * m_Duration;
            if (m_LoopType == LoopType.Yoyo && loop % 2 == 1)
            {
                position = m_Duration - position;
            }

            ApplyAt(position);
            return done;
        }

        internal void Tick(float i_DeltaTime)
        {
            if (!m_Started)
            {
                m_DelayElapsed += i_DeltaTime;
                if (m_DelayElapsed < m_Delay)
                {
                    return;
                }

                i_DeltaTime = m_DelayElapsed - m_Delay;
            }

            if (GoTo(m_Elapsed + i_DeltaTime))
            {
                m_Killed = true;
                m_OnComplete?.Invoke();
            }
        }

        public void Kill(bool i_Complete = false)
        {
            if (m_Killed)
            {
                return;
            }

            m_Killed = true;
            if (i_Complete && m_Loops >= 0)
            {
                GoTo(m_Duration * m_Loops);
                m_OnComplete?.Invoke();
            }
        }

        public bool IsActive()
        {
            return !m_Killed;
        }
    }

    /// <summary>Tweens one value: the start is read when the tween starts, then eased toward the end.</summary>
    public class Tweener : Tween
    {
        private readonly Func<Tweener, Action<float>> m_Setup;
        private Action<float> m_Apply;

        internal Tweener(object i_Target, float i_Duration, Func<Tweener, Action<float>> i_Setup)
        {
            m_Target = i_Target;
            m_Duration = i_Duration;
            m_Setup = i_Setup;
            TweenManager.Add(this);
        }

        internal override Ease DefaultEase
        {
            get { return Ease.OutQuad; }
        }

        internal override void Startup()
        {
            m_Apply = m_Setup(this);
        }

        internal override void ApplyAt(float i_Position)
        {
            m_Apply?.Invoke(Eased(i_Position));
        }
    }

    /// <summary>A timeline of tweens, intervals and callbacks, eased as a whole.</summary>
    public class Sequence : Tween
    {
        private readonly List<(float Start, Tween Tween, TweenCallback Callback)> m_Items = new List<(float, Tween, TweenCallback)>();
        /// <summary>
        /// Items marked here are never cleared, so a looping or yoyo sequence does not replay or
        /// rewind its finished tweens and callbacks, as DOTween does on each loop.
        /// </summary>
        private readonly HashSet<int> m_Done = new HashSet<int>();
        private float m_LastStart;

        internal Sequence()
        {
            TweenManager.Add(this);
        }

        internal override Ease DefaultEase
        {
            get { return Ease.Linear; }
        }

        internal override bool IsTargetDestroyed()
        {
            return m_Items.Any(item => item.Tween != null && item.Tween.IsTargetDestroyed());
        }

        private Sequence insert(float i_Start, Tween i_Tween, TweenCallback i_Callback)
        {
            if (i_Tween != null)
            {
                i_Tween.m_IsNested = true;
                TweenManager.Remove(i_Tween);
                m_Duration = Math.Max(m_Duration, i_Start + i_Tween.FullDuration);
            }

            m_Items.Add((i_Start, i_Tween, i_Callback));
            return this;
        }

        public Sequence Append(Tween i_Tween)
        {
            m_LastStart = m_Duration;
            return insert(m_LastStart, i_Tween, null);
        }

        public Sequence Join(Tween i_Tween)
        {
            return insert(m_LastStart, i_Tween, null);
        }

        public Sequence AppendInterval(float i_Interval)
        {
            m_LastStart = m_Duration;
            m_Duration += i_Interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback i_Callback)
        {
            m_LastStart = m_Duration;
            return insert(m_Duration, null, i_Callback);
        }

        internal override void Startup()
        {
        }

        internal override void ApplyAt(float i_Position)
        {
            float position = Eased(i_Position) * m_Duration;
            for (int i = 0; i < m_Items.Count; i++)
            {
                (float start, Tween tween, TweenCallback callback) = m_Items[i];
                if (position < start || m_Done.Contains(i))
                {
                    continue;
                }

                if (tween == null)
                {
                    m_Done.Add(i);
                    callback?.Invoke();
                }
                else if (tween.m_Delay <= position - start)
                {
                    if (tween.GoTo(position - start - tween.m_Delay))
                    {
                        m_Done.Add(i);
                        tween.m_OnComplete?.Invoke();
                    }
                }
            }
        }
    }

    /// <summary>The hidden behaviour that advances every tween once a frame.</summary>
    internal class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            TweenManager.Update();
        }

        private void OnDestroy()
        {
            TweenManager.Clear();
        }
    }

    internal static class TweenManager
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static DOTweenComponent s_Component;

        internal static IEnumerable<Tween> Tweens
        {
            get { return s_Tweens.Where(tween => !tween.m_Killed); }
        }

        internal static void Add(Tween i_Tween)
        {
            if (s_Component == null)
            {
                GameObject gameObject = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(gameObject);
                s_Component = gameObject.AddComponent<DOTweenComponent>();
            }

            s_Tweens.Add(i_Tween);
        }

        internal static void Remove(Tween i_Tween)
        {
            s_Tweens.Remove(i_Tween);
        }

        internal static void Clear()
        {
            s_Tweens.Clear();
        }

        internal static void Update()
        {
            foreach (Tween tween in s_Tweens.ToList())
            {
                if (tween.m_Killed)
                {
                    continue;
                }

                // As the real library's safe mode does, a tween whose target was destroyed dies quietly.
                if (tween.IsTargetDestroyed())
                {
                    tween.m_Killed = true;
                    continue;
                }

                try
                {
                    tween.Tick(tween.m_IsIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                    tween.m_Killed = true;
                }
            }

            s_Tweens.RemoveAll(tween => tween.m_Killed);
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>Kills the running tweens of a target, completing them first when asked.</summary>
        public static int Kill(object i_Target, bool i_Complete = false)
        {
            List<Tween> tweens = TweenManager.Tweens.Where(tween => Equals(tween.m_Target, i_Target)).ToList();
            tweens.ForEach(tween => tween.Kill(i_Complete));
            return tweens.Count;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float i_Delay, TweenCallback i_Callback, bool i_IgnoreTimeScale = true)
        {
            return new Tweener(null, i_Delay, tweener => null).OnComplete(i_Callback).SetUpdate(i_IgnoreTimeScale);
        }

        public static Tweener Float(float i_From, float i_To, float i_Duration, TweenCallback<float> i_OnVirtualUpdate)
        {
            return new Tweener(null, i_Duration, tweener => t => i_OnVirtualUpdate(i_From + (i_To - i_From) * t));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T i_Tween, Ease i_Ease) where T : Tween
        {
            i_Tween.m_Ease = i_Ease;
            i_Tween.m_CustomEase = null;
            return i_Tween;
        }

        public static T SetEase<T>(this T i_Tween, EaseFunction i_Ease) where T : Tween
        {
            i_Tween.m_CustomEase = i_Ease;
            return i_Tween;
        }

        public static T SetDelay<T>(this T i_Tween, float i_Delay) where T : Tween
        {
            i_Tween.m_Delay = i_Delay;
            return i_Tween;
        }

        /// <summary>-1 loops for ever.</summary>
        public static T SetLoops<T>(this T i_Tween, int i_Loops, LoopType i_LoopType = LoopType.Restart) where T : Tween
        {
            // Zero is kept as is, so GoTo finds the tween done at once and it jumps to its end
            // value on its first frame; DOTween turns 0 into 1.
            i_Tween.m_Loops = i_Loops;
            i_Tween.m_LoopType = i_LoopType;
            return i_Tween;
        }

        /// <summary>The end value is taken as an offset from the start value.</summary>
        public static T SetRelative<T>(this T i_Tween) where T : Tween
        {
            i_Tween.m_IsRelative = true;
            return i_Tween;
        }

        /// <summary>True runs the tween on unscaled time, so Time.timeScale does not slow it.</summary>
        public static T SetUpdate<T>(this T i_Tween, bool i_IsIndependentUpdate) where T : Tween
        {
            i_Tween.m_IsIndependentUpdate = i_IsIndependentUpdate;
            return i_Tween;
        }

        public static T OnStart<T>(this T i_Tween, TweenCallback i_Action) where T : Tween
        {
            i_Tween.m_OnStart = i_Action;
            return i_Tween;
        }

        public static T OnComplete<T>(this T i_Tween, TweenCallback i_Action) where T : Tween
        {
            i_Tween.m_OnComplete = i_Action;
            return i_Tween;
        }
    }
}
