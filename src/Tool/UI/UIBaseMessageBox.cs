/*
 * Shows a popup with a text body and one or two buttons taken from a fixed pool of buttons set in
 * the inspector. Both Open methods start with SetButtonCount, which clears the text and listeners,
 * shows the first buttons, hides the rest, sets the layout spacing and hooks DefaultClickAction
 * onto the last shown button. Caller labels and callbacks are added next, and then the box opens
 * as modal or not. DefaultClickAction shows again any objects the two-button call hid, then
 * destroys the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Tool.UI
{
	//
	// 두개 이상 버튼을 추가하려면 prefab 사이즈 조정 , 버튼갯수 한계 있음.
	//
	public class UIBaseMessageBox : UIBase
	{
		[SerializeField]
		private Text		contentText;
		[SerializeField]
		private Button[]	buttons;
		[SerializeField]
		private UILayoutGroupFixedElementSize layoutGroup;

		private GameObject[] hideWhileAnswer = null;

		protected override void OnDisable()
		{
			base.OnDisable();

			// Clearing on disable keeps a reused box from firing listeners left by an earlier
			// call.
			Initialize();
		}

		private void Initialize()
		{
			// reset context
			contentText.text = string.Empty;

			// clear buttons
			foreach(var button in buttons)
			{
				// RemoveAllListeners drops only listeners added in code, not persistent ones set
				// in the inspector.
				button.onClick.RemoveAllListeners();
			}
		}

		//
		// popup 닫도록
		//
		private void DefaultClickAction()
		{
			if(null != hideWhileAnswer)
				foreach(var obj in hideWhileAnswer) obj.SetActive(true);

			// Destroy takes effect after the current frame, so listeners after this one on the
			// same click still run.
			Destroy(gameObject);
		}

		public void OpenMessageBox(string text, string buttonText, UnityEngine.Events.UnityAction onClick, bool modal = false)
		{
			// With one button, DefaultClickAction is registered before onClick, so it runs first,
			// yet onClick still runs because the destruction is deferred.
			SetButtonCount(1);

			contentText.text = text;
			if (false == string.IsNullOrEmpty(buttonText))
			{
				Transform textObject = buttons[0].transform.GetChild(0);
				if (null != textObject)
				  textObject.GetComponent<Text>().text = buttonText;
			}

			if(null != onClick)
				buttons[0].onClick.AddListener(onClick);

			if(true == modal)
				SetModal(true);
			else
				SetActiveUI(true);
		}

		public void OpenMessageBoxTmp(string text, string button1Text, string button2Text,
			UnityEngine.Events.UnityAction onClickButton1,
			UnityEngine.Events.UnityAction onClickButton2 = null,
			bool modal = false,
			GameObject[] hideWhileAnswer = null)
		{
			// 임시로 2버튼만 지원
			SetButtonCount(2);

			contentText.text = text;

			if(false == string.IsNullOrEmpty(button1Text))
			{
				Transform textObject = buttons[0].transform.GetChild(0);
				if (null != textObject)
					textObject.GetComponent<Text>().text = button1Text;
			}

			if(false == string.IsNullOrEmpty(button2Text))
			{
				Transform textObject = buttons[1].transform.GetChild(0);
				if (null != textObject)
					textObject.GetComponent<Text>().text = button2Text;
			}

			if(null != onClickButton1)
				buttons[0].onClick.AddListener(onClickButton1);

			if(null != onClickButton2)
				buttons[1].onClick.AddListener(onClickButton2);

			buttons[0].onClick.AddListener(DefaultClickAction);
			buttons[1].onClick.AddListener(DefaultClickAction);

			if(null != hideWhileAnswer)
			{
				this.hideWhileAnswer = hideWhileAnswer;
				foreach(var obj in hideWhileAnswer) obj.SetActive(false);
			}

			if(true == modal)
				SetModal(true);
			else
				SetActiveUI(true);
		}

		private void SetButtonCount(int count, bool defaultAction = true)
		{
			Initialize();

			/// <summary>
			/// available button들을 저장
			/// </summary>
			List<Button> avaiable_buttons= new List<Button>();

			// Buttons are taken in array order: count 2 with four buttons shows buttons 0 and 1
			// and hides 2 and 3.
			int index = 0;
			foreach(var button in buttons)
			{
				if(index < count)
				{
					button.gameObject.SetActive(true);
					avaiable_buttons.Add(button);
				}
				else
					button.gameObject.SetActive(false);

				index++;
			}
			if(2 == avaiable_buttons.Count)
				layoutGroup.spacing = 20;
			else
				layoutGroup.spacing = 10;


			/// <summary>
			/// remove원인 해결 : defaultAction이 항상 true로 보냄
			/// </summary>
			// add DefaultClickAction
			if(avaiable_buttons.Count > 0 && defaultAction)
			{
				avaiable_buttons[avaiable_buttons.Count-1].onClick.AddListener(DefaultClickAction);
			}
		}
	}
}
