// Stand-in for UnityEngine.UI and UnityEngine.Events: UI components as data holders with working events (clicks, toggles, sliders).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> myListeners = new List<Delegate>();

        public void RemoveAllListeners() => myListeners.Clear();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => myListeners.Add(call);
        public void RemoveListener(UnityAction call) => myListeners.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in myListeners.ToArray())
            {
                call();
            }
        }
    }

    /// <summary>
    /// Unlike Unity's UnityEvent&lt;T0&gt;, this one has no RemoveListener, so one-argument
    /// listeners can only be dropped together through RemoveAllListeners.
    /// </summary>
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => myListeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in myListeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        string myText = "";

        public virtual string text
        {
            get => myText;
            set => myText = value;
        }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public bool preserveAspect { get; set; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick { get; } = new UnityEvent();

        /// <summary>
        /// The event data is ignored here: Unity's Button fires only for the left mouse button and
        /// also needs any CanvasGroup above it to allow interaction, whereas this stub fires
        /// onClick for any click while active, enabled and interactable.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();
        bool myIsOn;
        ToggleGroup myGroup;

        public bool isOn
        {
            get => myIsOn;
            set => Set(value, true);
        }

        public ToggleGroup group
        {
            get => myGroup;
            set
            {
                OnDisable();
                myGroup = value;
                if (isActiveAndEnabled)
                {
                    OnEnable();
                }
            }
        }

        internal void Set(bool value, bool sendCallback)
        {
            if (myIsOn == value)
            {
                return;
            }
            myIsOn = value;
            if (myGroup != null && myGroup.myToggles.Contains(this) && (myIsOn || !myGroup.allowSwitchOff && !myGroup.myToggles.Any(t => t.myIsOn)))
            {
                myIsOn = true;
                myGroup.NotifyToggleOn(this, sendCallback);
            }
            if (sendCallback)
            {
                onValueChanged.Invoke(myIsOn);
            }
        }

        /// <summary>
        /// As with Button, the event data is ignored: Unity's Toggle flips only on a left-button
        /// click and also honours CanvasGroup interaction, while this stub flips on any click.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable)
            {
                isOn = !isOn;
            }
        }

        protected override void OnEnable()
        {
            if (myGroup != null && !myGroup.myToggles.Contains(this))
            {
                myGroup.myToggles.Add(this);
            }
        }

        protected override void OnDisable() => myGroup?.myToggles.Remove(this);

        void OnDestroy()
        {
            if (myGroup != null)
            {
                myGroup.EnsureValidState(); // as Unity's: the group keeps one on when a toggle goes
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> myToggles = new List<Toggle>();

        public bool allowSwitchOff { get; set; }

        void Start() => EnsureValidState(); // as Unity's: the first toggle on when none is

        protected override void OnEnable() => EnsureValidState(); // and again when it is enabled

        internal void NotifyToggleOn(Toggle toggle, bool sendCallback)
        {
            foreach (Toggle other in myToggles.ToArray())
            {
                if (other != toggle)
                {
                    other.Set(false, sendCallback);
                }
            }
        }

        public void SetAllTogglesOff(bool sendCallback = true)
        {
            bool old = allowSwitchOff;
            allowSwitchOff = true;
            foreach (Toggle toggle in myToggles.ToArray())
            {
                toggle.Set(false, sendCallback);
            }
            allowSwitchOff = old;
        }

        public void EnsureValidState()
        {
            Toggle first = myToggles.FirstOrDefault(t => t.isOn);
            if (first == null && !allowSwitchOff && myToggles.Count > 0)
            {
                myToggles[0].isOn = true;
            }
            else if (first != null)
            {
                NotifyToggleOn(first, true);
            }
        }
    }

    public class Slider : Selectable
    {
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();
        float myValue;
        float myMin;
        float myMax = 1;

        public float minValue
        {
            get => myMin;
            set
            {
                myMin = value;
                this.value = myValue;
            }
        }

        public float maxValue
        {
            get => myMax;
            set
            {
                myMax = value;
                this.value = myValue;
            }
        }

        public float value
        {
            get => myValue;
            set
            {
                float v = Mathf.Clamp(value, myMin, myMax);
                if (v != myValue)
                {
                    myValue = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }
}

namespace UnityEngine.UIElements
{
    public class VisualElement
    {
    }
}
