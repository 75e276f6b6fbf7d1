/*
 * Moves a temporary image copy with the pointer over the canvas named "Main Canvas". It does
 * nothing until Initialize, which stores the source object, hides the object to deactivate and
 * places the copy under the pointer; OnDrag then keeps the copy there. When the drag ends, a UI
 * raycast decides the outcome. Anything beneath the copy counts as a drop, which may destroy the
 * hidden object and removes the copy. Otherwise a coroutine glides the copy back to the source,
 * shows the hidden object again and destroys the copy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Tool.UI
{ 
	[RequireComponent(typeof(Image))]
	public class UIImageDragging : MonoBehaviour, IDragHandler, IEndDragHandler
	{
		// 이걸 따라서 옮겨야 함.
		private GameObject		originalObject;
		private GameObject		mainObjectForDeactivation;

		private RectTransform	uiCanvasRT;

		/// <summary>
		/// False until Initialize runs; the event handlers return early while it is false, so they
		/// never touch unset references.
		/// </summary>
		private bool			initialized = false;

		private bool		destroyMainObjectOnDragSuccess = true;

		// 0으로 하면 되돌리지 않음
		private float		returnSpeed = 25;
		private RectTransform UICanvasRT
		{
			get
			{
				// The canvas is looked up by name on first use and again on each access until it
				// is found; with no such canvas, positioning is skipped.
				if(null == uiCanvasRT)
				{
					var mainCanvas = GameObject.Find("Main Canvas");
					if(null != mainCanvas)
						uiCanvasRT = mainCanvas.transform as RectTransform;
				}

				return uiCanvasRT;
			}
		}

		public void Initialize(PointerEventData eventData, GameObject originalObject, GameObject mainObjectForDeactivation, bool destroyMainObjectOnDragSuccess, float returnSpeed)
		{
			this.initialized = true;

			this.originalObject		= originalObject;
			this.mainObjectForDeactivation = mainObjectForDeactivation;
			this.destroyMainObjectOnDragSuccess = destroyMainObjectOnDragSuccess;
			this.returnSpeed = returnSpeed;

			SetDragImagePosition(eventData);

			if(null != mainObjectForDeactivation)
				mainObjectForDeactivation.SetActive(false);
		}

		public void OnDrag(PointerEventData eventData)
		{
			if(false == initialized)
				return;

			SetDragImagePosition(eventData);
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			if(false == initialized)
				return;

			DestroyDraggingImage(eventData);
		}

		private void SetDragImagePosition(PointerEventData eventData)
		{
			SetDragImagePosition(eventData.position, eventData.pressEventCamera);
		}

		private void SetDragImagePosition(Vector2 position, Camera camera)
		{
			if(null == UICanvasRT)
				return;

			Vector3 worldPostion;
			// If the pointer ray misses the canvas plane, the copy keeps its last position.
			if ( RectTransformUtility.ScreenPointToWorldPointInRectangle(UICanvasRT, position, camera, out worldPostion) )
			{
				this.transform.position = worldPostion;
			}
		}

		IEnumerator ReturnToBase()
		{
			var move = true;

			do
			{
				var draggingRT = transform as RectTransform;
				var originalRT = originalObject.transform as RectTransform;

				if(null == draggingRT || null == originalRT)
					break;

				// Normalizing makes returnSpeed a distance per frame. Example: a gap of 60 with
				// returnSpeed 25 moves 25, then 25, then snaps across the remaining 10, ending
				// after three frames.
				var direction	= originalRT.position - draggingRT.position;
					direction.Normalize();

				var nextPosition = draggingRT.position + (returnSpeed * direction);
				// When the step would reach or overshoot the target, or returnSpeed is 0, the copy snaps to
				// it and the loop ends.
				if(0 == returnSpeed || Vector3.Distance(draggingRT.position, nextPosition) >= Vector3.Distance(draggingRT.position, originalRT.position))
				{
					nextPosition = originalRT.position;
					move = false;
				}

				draggingRT.position = nextPosition;

				yield return null;
			}while(move);

			if(null != mainObjectForDeactivation)
				mainObjectForDeactivation.SetActive(true);

			Destroy(gameObject);
		}

		private void DestroyDraggingImage(PointerEventData eventData)
		{
			if(false == initialized)
				return;

			// Set when an object lies under the dragged copy; otherwise the copy glides back.
			var isComplete = false;

			// 대상이 UI목록에 있는지 // UI Drop일 경우 처리를 위해 캐싱
			var results = new List<RaycastResult>();
			// RaycastAll sorts hits front to back, so hits after the copy lie beneath it. The
			// first non-null one of those counts as the drop target, and if the copy itself is not
			// hit, nothing counts.
			EventSystem.current.RaycastAll(eventData, results);

			var foundDraggingObject = false;
			for(int i=0; i<results.Count; ++i)
			{
				if(false == foundDraggingObject)
				{
					if(results[i].gameObject == gameObject)
						foundDraggingObject = true;
				}
				else
				{
					if(null != results[i].gameObject)
					{
						isComplete = true;
						break;
					}
				}
			}


			// 드래그 성공
			if(isComplete)
			{
				if(destroyMainObjectOnDragSuccess && null != mainObjectForDeactivation)
					Destroy(mainObjectForDeactivation);

				Destroy(gameObject);
			}
			else
			{
				// 제자리 돌아감
				StartCoroutine(ReturnToBase());
			}
		}
	}
}
