using System.Reflection;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Tool.Utility;

namespace Tool.UI
{
#if true
	[AddComponentMenu("Layout/Layout Group Fixed Element Size")]
	public class UILayoutGroupFixedElementSize : UnityEngine.UI.HorizontalOrVerticalLayoutGroup
	{
		[SerializeField]
		float itemWidth;
		[SerializeField]
		float itemHeight;
		[SerializeField]
		private bool isVertical = true;
		[SerializeField]
		private bool smoothOut = true;


		[System.Serializable]
		public class OnChildCountChangedEvent : UnityEngine.Events.UnityEvent
		{}
		[SerializeField]
		public OnChildCountChangedEvent onChildCountChanged = new OnChildCountChangedEvent();

		public bool IsVertical {get{return isVertical;}set{isVertical = value;}}

		public override void CalculateLayoutInputHorizontal()
		{
			/// 카운트 증감 처리를 위해 calc후 numChild관리
			var lastNumChildren = GetRectChildrenLayoutGroup().Count;
			if(smoothOut)
			{
				base.CalculateLayoutInputHorizontal();
				ResizeGroupRectTransform();
				CalcAlongAxis_Custom(0, isVertical);
			}
			else
			{
				base.CalculateLayoutInputHorizontal();
				ResizeGroupRectTransform();
				CalcAlongAxis_Custom(0, isVertical);
			}

			var curNumChildren = rectChildren.Count;

			if(lastNumChildren != curNumChildren)
			{
				onChildCountChanged.Invoke();

                //////////////////
                /// 이벤트 호출
                /////////////////
                List<Component> events = new List<Component>();
				foreach(var child in rectChildren)
				{
					events.Clear();
                    child.gameObject.GetComponentsInChildren<Component>(events);
                    for (int i = 0; i < events.Count; i++)
                    {
                        if (UIStaticUtility.CanExecuteEvent<IOnLayoutGroupFixedChildChangedHandler>(events[i]))
                        {
							(events[i] as IOnLayoutGroupFixedChildChangedHandler).OnLayoutGroupFixedChildChanged(lastNumChildren < curNumChildren);
                        }
                    }
				}
			}
		}

		public override void CalculateLayoutInputVertical()
		{
			CalcAlongAxis_Custom(1, isVertical);
		}

		public override void SetLayoutHorizontal()
		{
			SetChildrenAlongAxis(0, isVertical);
		}

		public override void SetLayoutVertical()
		{
			SetChildrenAlongAxis(1, isVertical);
		}

		private void ResizeGroupRectTransform()
		{
			var rt = transform as RectTransform;
			if(null == rt)
				return;

			if(rt.Equals(null))
				return;

			if(isVertical)
			{
				float totalItemHeight = padding.top + padding.bottom + (itemHeight + spacing) * rectChildren.Count; 

				if(rectChildren.Count > 0)
					totalItemHeight -= spacing;

				rt.sizeDelta = new Vector2(rt.sizeDelta.x, totalItemHeight);
			}
			else
			{
				float totalItemWidth = padding.left + padding.right + (itemWidth + spacing) * rectChildren.Count; 

				if(rectChildren.Count > 0)
					totalItemWidth -= spacing;

				rt.sizeDelta = new Vector2(totalItemWidth, rt.sizeDelta.y);
			}
		}

		protected virtual void CalcAlongAxis_Custom(int axis, bool isVertical)
		{
			float combinedPadding = (axis == 0 ? padding.horizontal : padding.vertical);
			bool alongOtherAxis = (isVertical ^ (axis == 1));

			float combinedMin = combinedPadding;
			float combinedPreferred = combinedPadding;
			float combinedFlexible = 0;

			for (int i = 0; i < rectChildren.Count; i++)
			{
				RectTransform child = rectChildren[i];
				float min = LayoutUtility.GetMinSize(child, axis);
				float preferred = LayoutUtility.GetPreferredSize(child, axis);
				float flexible = LayoutUtility.GetFlexibleSize(child, axis);


				// Forcetype?
				if ((axis == 0 ? childForceExpandWidth : childForceExpandHeight))
					flexible = Mathf.Max(flexible, 1);


				if (alongOtherAxis)
				{
					combinedMin = Mathf.Max(min + combinedPadding, combinedMin);
					combinedPreferred = Mathf.Max(preferred + combinedPadding, combinedPreferred);
					combinedFlexible = Mathf.Max(flexible, combinedFlexible);
				}
				else
				{
					combinedMin += min + spacing;
					combinedPreferred += preferred + spacing;
					combinedFlexible += flexible;
				}
			}

			if (!alongOtherAxis && rectChildren.Count > 0)
			{
				combinedMin -= spacing;
				combinedPreferred -= spacing;
			}
			combinedPreferred = Mathf.Max(combinedMin, combinedPreferred);
			SetLayoutInputForAxis(combinedMin, combinedPreferred, combinedFlexible, axis);
		}

		private List<RectTransform> GetRectChildrenLayoutGroup()
		{
			System.Type type = typeof(UnityEngine.UI.LayoutGroup);
			FieldInfo info = type.GetField("m_RectChildren", BindingFlags.NonPublic | BindingFlags.Instance);
			return (List<RectTransform>)(info.GetValue(this));
		}
	}
#endif
}
