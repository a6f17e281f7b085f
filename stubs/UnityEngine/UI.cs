// 引擎替身: UnityEngine.UI, UnityEngine.Events 和 UnityEngine.EventSystems 的简单替身, 只有游戏调用的成员。
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        /// <summary>
        /// Never null here; in Unity it stays null until an EventSystem is enabled.
        /// </summary>
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class InputField : Component
    {
        public string text = string.Empty;
    }

    public class Image : Component
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class Toggle : Component
    {
        public bool isOn;
    }

    public class ScrollRect : Component
    {
        public Vector2 normalizedPosition;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<UnityAction> listeners = new List<UnityAction>();

            public void AddListener(UnityAction call)
            {
                listeners.Add(call);
            }

            public void RemoveListener(UnityAction call)
            {
                listeners.Remove(call);
            }

            public void Invoke()
            {
                foreach (UnityAction call in listeners.ToArray())
                {
                    call();
                }
            }
        }
    }
}
