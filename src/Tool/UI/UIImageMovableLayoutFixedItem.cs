namespace Tool.UI
{ 
	using Utility;

	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;


	// 스크롤 시 Animator가 존재한다면. 효과 발동
	[RequireComponent(typeof(Animator))]
	public class UIImageMovableLayoutFixedItem : UIImageMovable, IUIEventHandler, IOnLayoutGroupFixedChildChangedHandler
	{
		Animator animator;

		protected override void Awake()
		{
			base.Awake();

			animator = GetComponent<Animator>();
		}

		/// <summary>
		/// Only growth of the parent layout plays an effect. If the flag is already set, the
		/// current state restarts from the beginning.
		/// </summary>
		public void OnLayoutGroupFixedChildChanged(bool increased)
		{
			// 부모 Layout이 커졌을 때
			if(increased)
			{
				// 이미 커트(or N) 처리가 되어있다면 다시 해주기
				if(animator.GetBool("ParentChanged"))
					animator.Play(animator.GetCurrentAnimatorStateInfo(0).fullPathHash);

				// Child Changed 감지 처리
				else
					animator.SetBool("ParentChanged", true);
			}
			// 부모 Layout이 작아졌을 때 처리 무시
		}

		/// <summary>
		/// Clears the flag so the next growth sets it again instead of restarting the current
		/// state.
		/// </summary>
		public void ReturnToIdle()
		{
			animator.SetBool("ParentChanged", false);
		}
	}
}
