using UnityEngine;

namespace Tool.Utility
{
	public static class UIStaticUtility
	{
		/// <summary>
		/// True when the component is a T and, where it is a Behaviour, active and enabled.
		/// </summary>
		public static bool CanExecuteEvent<T>(Component component)
		{
			if(false == (component is T))
				return false;

			var behaviour = component as Behaviour;
			return null == behaviour || behaviour.isActiveAndEnabled;
		}

		public static void SetParent(this GameObject gameObject, GameObject parent, bool worldPositionStays)
		{
			gameObject.transform.SetParent(parent.transform, worldPositionStays);
		}
	}
}
