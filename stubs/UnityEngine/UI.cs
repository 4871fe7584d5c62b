// Stand-in for Unity (UnityEngine.Events and UnityEngine.UI): events and the UI components the game
// uses. Nothing is drawn; each keeps its state, and the host clicks buttons and types text.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 i_Arg0, T1 i_Arg1);

    public abstract class UnityEventBase
    {
    }

    /// <summary>
    /// Listeners wired in a scene are persistent and stay through RemoveAllListeners, which drops
    /// only those added at run time, as in Unity.
    /// </summary>
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> m_Persistent = new List<UnityAction>();
        private readonly List<UnityAction> m_Runtime = new List<UnityAction>();

        public void AddPersistentListener(UnityAction i_Call)
        {
            m_Persistent.Add(i_Call);
        }

        public void AddListener(UnityAction i_Call)
        {
            m_Runtime.Add(i_Call);
        }

        public void RemoveListener(UnityAction i_Call)
        {
            m_Runtime.Remove(i_Call);
        }

        public void RemoveAllListeners()
        {
            m_Runtime.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in m_Persistent.Concat(m_Runtime).ToList())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1.0f;
    }

    public struct ColorBlock
    {
        public Color normalColor;
    }

    public class Selectable : Behaviour
    {
        public ColorBlock colors = new ColorBlock { normalColor = Color.white };
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        private float m_Value;

        /// <summary>Kept in 0..1.</summary>
        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition;
    }

    public class InputField : Selectable
    {
        public string text = string.Empty;
    }
}
