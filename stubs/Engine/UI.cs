// Stand-in for Unity's uGUI components (UnityEngine.UI) and CanvasGroup: data holders that live on
// a RectTransform; nothing is drawn. Button.onClick runs when clicked while interactable,
// Slider.value clamps and raises onValueChanged, ScrollRect raises onValueChanged when moved
// (set or dragged).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition { ColorTint }
        public Transition transition { get; set; } = Transition.ColorTint;
        public bool interactable { get; set; } = true;

        // Interactable, and no CanvasGroup above (or on) it turns interaction off.
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            for (var t = transform; t != null; t = t.parent)
                foreach (var g in t.gameObject.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (enabled && gameObject.activeInHierarchy && IsInteractable()) onClick.Invoke();
        }
    }

    public class Slider : Selectable, IDragHandler
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float min, max = 1f, val;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get => min; set { min = value; this.value = val; } }
        public float maxValue { get => max; set { max = value; this.value = val; } }
        public virtual float value
        {
            get => val;
            set
            {
                float v = Mathf.Clamp(value, min, max);
                if (v == val) return;
                val = v;
                onValueChanged.Invoke(v);
            }
        }
        // Dragging sets the value where the pointer stands along the slider's width.
        public void OnDrag(PointerEventData eventData)
        {
            if (!IsInteractable()) return;
            RectTransform rt = (RectTransform)transform;
            float left = rt.position.x + rt.rect.xMin * rt.lossyScale.x;
            value = Mathf.Lerp(min, max, (eventData.position.x - left) / (rt.rect.width * rt.lossyScale.x));
        }
    }

    // Dragging moves the content with the pointer; the content is taken as twice the view's size,
    // so a drag across the whole view goes from one end to the other (clamped).
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        Vector2 pos, dragStart, dragPointer;
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public void OnBeginDrag(PointerEventData e) { dragStart = pos; dragPointer = e.position; }
        public void OnDrag(PointerEventData e)
        {
            Vector2 size = ((RectTransform)transform).sizeDelta, d = e.position - dragPointer;
            normalizedPosition = new Vector2(horizontal ? Mathf.Clamp01(dragStart.x - d.x / size.x) : pos.x,
                vertical ? Mathf.Clamp01(dragStart.y - d.y / size.y) : pos.y);
        }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        public Vector2 normalizedPosition
        {
            get => pos;
            set { if (value == pos) return; pos = value; onValueChanged.Invoke(value); }
        }
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
    }

    public class AspectRatioFitter : UIBehaviour
    {
        public enum AspectMode { WidthControlsHeight = 1 }
        public AspectMode aspectMode { get; set; }
        public float aspectRatio { get; set; } = 1f;
    }

    public class Outline : UIBehaviour { }
}
