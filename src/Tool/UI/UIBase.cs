using UnityEngine;

namespace Tool.UI
{
	/// <summary>
	/// Base of the UI scripts: the scene's UIManager, and showing or hiding the object.
	/// </summary>
	public class UIBase : MonoBehaviour
	{
		public UIManager UIManager {get{return UIManager.Instance;}}

		protected virtual void Awake()
		{
		}

		protected virtual void Start()
		{
		}

		protected virtual void OnDisable()
		{
		}

		public void SetActiveUI(bool active)
		{
			gameObject.SetActive(active);
		}

		/// <summary>
		/// Shows the object in front of the rest of the UI canvas, or hides it.
		/// </summary>
		public void SetModal(bool modal)
		{
			if(true == modal)
				transform.SetAsLastSibling();

			SetActiveUI(modal);
		}
	}
}
