namespace Tool.UI
{ 
	using Utility;

	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;
	using System;

	//
	// 드래그해서 옮기기
	// 기본 Image 및 전체를 옮기지만, 이를 막을 수도 다른거 드래그도 옮겨드래그만 등등 처리
	// sibling order 상단으로 고정
	//
	[DisallowMultipleComponent]
	[RequireComponent(typeof(Image))]
	public class UIImageMovable : UIBase, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		// drag & drop 에디터에서 설정 가능
		// passPointerEvent가 있을 경우 원하는 것을 움직일 수 있음
		[SerializeField]
		protected GameObject mainObjectForDeactivation;

		[SerializeField]
		protected GameObject passPointerEvent;


		protected RectTransform uiCanvasRT = null;

		protected long dragStartTick = 0;


		/// <summary>
		/// Drag & Drop 에디터에서 설정 가능하게 만들어지는 변수
		/// </summary>

		// DragObject돌아가는에서 쓰임, DragObject 소멸시키기 여부
		[SerializeField]
		protected bool destroyMainObjectOnDragSuccess	= true;

		// 0으로 하면 되돌리지 않음
		[SerializeField]
		protected float returnSpeed						= 50;

		[SerializeField]
		protected int passEventTimeUntil				= 70;


		/// <summary>
		/// Records the press time only when events are forwarded, so the delayed-copy check in
		/// OnDrag applies only in that mode.
		/// </summary>
		public void OnPointerDown(PointerEventData eventData)
		{
			if(null != passPointerEvent)
			{
				dragStartTick = DateTime.Now.Ticks;
				if(ExecuteEvents.CanHandleEvent<IPointerDownHandler>(passPointerEvent))
				{
					// 받아서 넘김
					ExecuteEvents.Execute(passPointerEvent, eventData, ExecuteEvents.pointerDownHandler);
				}
			}
		}

		/// <summary>
		/// Without a forward target, a dragged copy is created at once when the drag begins.
		/// </summary>
		public void OnBeginDrag(PointerEventData eventData)
		{
			// passPointerEvent가 있을 경우
			if(null != passPointerEvent)
			{
				if(ExecuteEvents.CanHandleEvent<IBeginDragHandler>(passPointerEvent))
				{
					// 받아서 넘김
					ExecuteEvents.Execute(passPointerEvent, eventData, ExecuteEvents.beginDragHandler);
				}
			}
			else
			{
				CreateDraggingImage(eventData, eventData.position, eventData.pressEventCamera);
			}
		}

		public void OnDrag(PointerEventData eventData)
		{
			if(0 != dragStartTick)
			{
				// In forward mode, a copy is created only if the first drag frame comes more than
				// passEventTimeUntil ms after the press. For example, 70 ms is 700,000 ticks.
				// Resetting the tick to 0 makes this check run once per press.
				if((DateTime.Now.Ticks - dragStartTick) > (passEventTimeUntil * TimeSpan.TicksPerMillisecond))
				{
					CreateDraggingImage(eventData, eventData.position, eventData.pressEventCamera);
				}

				dragStartTick = 0;
			}

			// passPointerEvent가 있을 경우
			if(null != passPointerEvent)
			{
				if(ExecuteEvents.CanHandleEvent<IDragHandler>(passPointerEvent))
				{
					// 받아서 넘김
					ExecuteEvents.Execute(passPointerEvent, eventData, ExecuteEvents.dragHandler);
				}
			}
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			// passPointerEvent가 있을 경우
			if(null != passPointerEvent)
			{
				if(ExecuteEvents.CanHandleEvent<IEndDragHandler>(passPointerEvent))
				{
					// 받아서 넘김
					ExecuteEvents.Execute(passPointerEvent, eventData, ExecuteEvents.endDragHandler);
				}
			}
		}

		/// <summary>
		/// Both a plain null and Unity's destroyed-object null are rejected before the canvas is
		/// used.
		/// </summary>
		private void CreateDraggingImage(PointerEventData eventData, Vector2 position, Camera camera)
		{
			if(null == UIManager.UICanvas)
				return;

			if(UIManager.UICanvas.Equals(null))
				return;

			if(null == uiCanvasRT)
				uiCanvasRT = UIManager.UICanvas.transform as RectTransform;


			GameObject draggingObj = new GameObject("draggingImage");
			draggingObj.SetParent(UIManager.UICanvas, false);

			// Placed last among siblings so the copy draws above the other canvas children.
			draggingObj.transform.SetAsLastSibling();


			var image = draggingObj.AddComponent<Image>();
			var baseImage = GetComponent<Image>();

			image.sprite = baseImage.sprite;
			// The copy takes the sprite's native size, not the source's RectTransform size.
			image.SetNativeSize();

			UIImageDragging dragging_image_obj = draggingObj.AddComponent<UIImageDragging>();
			dragging_image_obj.Initialize(eventData, this.gameObject, mainObjectForDeactivation, destroyMainObjectOnDragSuccess, returnSpeed);

			// very important
			eventData.pointerDrag = draggingObj;
		}
	}
}
