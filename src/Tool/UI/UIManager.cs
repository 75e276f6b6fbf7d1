using UnityEngine;

namespace Tool.UI
{
	/// <summary>
	/// One per scene: the camera and canvas that the UI scripts draw with.
	/// </summary>
	public class UIManager : MonoBehaviour
	{
		[SerializeField]
		private Camera uiCamera;
		[SerializeField]
		private GameObject uiCanvas;

		public static UIManager Instance {get; private set;}

		public Camera UICamera {get{return uiCamera;}set{uiCamera=value;}}
		public GameObject UICanvas {get{return uiCanvas;}set{uiCanvas=value;}}

		void Awake()
		{
			Instance = this;
		}
	}
}
