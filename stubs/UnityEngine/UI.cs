// Stand-in for Unity's UI (UnityEngine.UI, .Events, .EventSystems, CanvasGroup): state only; a Text prints its new
// text when it changes, the screen of this headless host.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour { public float alpha = 1f; public bool interactable = true; }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg) { foreach (var c in calls.ToArray()) c(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public class PointerEventData { public Vector2 position, delta; }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Text : Graphic
    {
        string _text = "";
        public string text
        {
            get => _text;
            set { if (value == _text) return; _text = value; Debug.Log("[" + name + "] " + value); }
        }
    }
    public class Image : Graphic { public Sprite sprite; public float fillAmount = 1f; }
    public class Slider : Behaviour
    {
        public class SliderEvent : UnityEvent<float> { }
        public float minValue, maxValue = 1f;
        float _value;
        public SliderEvent onValueChanged = new SliderEvent();
        public float value
        {
            get => _value;
            set { float v = Mathf.Clamp(value, minValue, maxValue); if (v == _value) return; _value = v; onValueChanged.Invoke(v); }
        }
    }
    public class Toggle : Behaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool _isOn;
        public bool isOn { get => _isOn; set { if (value == _isOn) return; _isOn = value; onValueChanged.Invoke(value); } }
    }
    public class InputField : Behaviour { public string text = ""; }
}
