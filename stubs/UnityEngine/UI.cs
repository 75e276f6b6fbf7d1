// Stand-in for the Unity engine's UI: graphics, texts, images, buttons and layout groups, with the
// members the game's scripts use. Nothing is drawn: each keeps what the screen would show.
// Not Unity's code; see README.md.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        /// <summary>The alpha that CrossFadeAlpha tweens, apart from color.</summary>
        public float alpha { get; private set; } = 1;

        public RectTransform rectTransform => (RectTransform)transform;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => StartCoroutine(Fade(alpha, duration));

        IEnumerator Fade(float target, float duration)
        {
            float from = alpha;
            for (float t = Time.deltaTime; t < duration; t += Time.deltaTime)
            {
                alpha = from + (target - from) * t / duration;
                yield return null;
            }
            alpha = target;
        }

        /// <summary>Drawn: active, enabled, and under no disabled Canvas.</summary>
        internal bool drawn
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled)
                        return false;
                return isActiveAndEnabled;
            }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        public void SetNativeSize()
        {
            if (sprite != null)
                rectTransform.sizeDelta = sprite.size;
        }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class GraphicRaycaster : MonoBehaviour { }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }

    public abstract class LayoutGroup : MonoBehaviour
    {
        public RectOffset padding = new RectOffset();
        List<RectTransform> m_RectChildren = new List<RectTransform>();
        internal readonly float[] m_TotalPreferredSize = new float[2];

        protected List<RectTransform> rectChildren => m_RectChildren;
        protected RectTransform rectTransform => (RectTransform)transform;

        /// <summary>Collects the active children that the layout places.</summary>
        public virtual void CalculateLayoutInputHorizontal()
        {
            m_RectChildren.Clear();
            foreach (RectTransform child in transform.children)
                if (child.gameObject.activeInHierarchy)
                    m_RectChildren.Add(child);
        }

        public abstract void CalculateLayoutInputVertical();
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();

        protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis) =>
            m_TotalPreferredSize[axis] = totalPreferred;
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
        public bool childForceExpandWidth = true;
        public bool childForceExpandHeight = true;

        /// <summary>Along the layout's direction the children follow one another from the padding's
        /// start, each at its preferred size; across it each fills the inner size when forced to
        /// expand. Positions are from the group's centre, y upwards.</summary>
        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            float size = rectTransform.sizeDelta[axis];
            bool along = isVertical == (axis == 1);
            bool expand = axis == 0 ? childForceExpandWidth : childForceExpandHeight;
            float inner = size - (axis == 0 ? padding.horizontal : padding.vertical);
            float pos = axis == 0 ? padding.left : padding.top;
            foreach (var child in rectChildren)
            {
                float childSize = along || !expand ? LayoutUtility.GetPreferredSize(child, axis) : inner;
                var sizeDelta = child.sizeDelta;
                sizeDelta[axis] = childSize;
                child.sizeDelta = sizeDelta;
                var position = child.anchoredPosition;
                position[axis] = axis == 0 ? pos + childSize / 2 - size / 2 : size / 2 - pos - childSize / 2;
                child.anchoredPosition = position;
                if (along)
                    pos += childSize + spacing;
            }
        }
    }

    /// <summary>An item prefers the size its layout group asks for, else its own size, and
    /// neither shrinks nor grows.</summary>
    public static class LayoutUtility
    {
        public static float GetMinSize(RectTransform rect, int axis) => 0;
        public static float GetPreferredSize(RectTransform rect, int axis) =>
            rect.GetComponent<LayoutGroup>() is LayoutGroup group ? group.m_TotalPreferredSize[axis] : rect.sizeDelta[axis];
        public static float GetFlexibleSize(RectTransform rect, int axis) => 0;
    }
}
