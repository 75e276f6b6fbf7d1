using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Tool.UI
{ 
	//	Canvas 화면 위치 동기화를 위해 Canvas.order 설정 필수
	public class UIBaseStickerOnMainCanvas : UIBase
	{
		[SerializeField]
		private GameObject attachedObject;

		[SerializeField]
		private Vector2 offset = Vector2.zero;

		// properties
		public GameObject AttachedObject {get{return attachedObject;}set{attachedObject=value;}}
		public Vector2 Offset {get{return this.offset;}set{this.offset=value;}}

		private Camera mainCamera;
		private RectTransform rt;
	
		/// <summary>
		/// The camera and RectTransform are cached here, so Update depends on Start having run
		/// first.
		/// </summary>
		protected override void Start()
		{
			base.Start();

			mainCamera = this.UIManager.UICamera;
			rt = this.transform as RectTransform;
		}
		void Update()
		{
			Vector2 position = Vector2.zero; // 0,0의 경우 좌측하단 꼭지점에 위치하게 된다.

			// mainCamera is only checked for null; the projection itself uses Camera.main. With no
			// target, position stays zero, so the label sits at the offset from the anchor.
			if(null != attachedObject && null != mainCamera)
				position = RectTransformUtility.WorldToScreenPoint(Camera.main, attachedObject.transform.position);

			// -> 원하는 offset 만큼 이동시키기
			rt.anchoredPosition = position + this.offset;
		}
	}
}
