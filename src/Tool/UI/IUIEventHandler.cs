using UnityEngine.EventSystems;

namespace Tool.UI
{
	public interface IUIEventHandler : IEventSystemHandler
	{
	}

	/// <summary>
	/// Told by UILayoutGroupFixedElementSize when its number of children changes.
	/// </summary>
	public interface IOnLayoutGroupFixedChildChangedHandler : IUIEventHandler
	{
		void OnLayoutGroupFixedChildChanged(bool increased);
	}
}
