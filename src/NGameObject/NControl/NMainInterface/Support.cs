/*
 * Slide-out support menu. Initialize saves each menu's local position as its slot, sets which menu
 * buttons are shown, turns the toggle button off and puts the panel at the tween's start. It must
 * run before SetActive(true), because Sort reads those saved slots. Opening packs the visible
 * menus into the first slots and aims the tween past the last one; closing only plays the tween
 * back.
 */
using System.Collections.Generic;
using static Logic.NConfig.NContents;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NMainInterface
{
	public class Support : MonoBehaviour
	{
		#region public methods
		public void Initialize()
		{
			NewMark.SetActive(false);

			positionList.Clear();

			foreach(UnityEngine.GameObject menu in MenuList)
			{
				positionList.Add(menu.transform.localPosition);
			}

			{
				AttendantNormal.Button.gameObject.SetActive(false);
				AttendantNewSemester.Button.gameObject.SetActive(false);
				AttendantExtend.Button.gameObject.SetActive(false);
				AttendantComebackUser.Button.gameObject.SetActive(false);

				Google.Button.gameObject.SetActive(true);
				NaverCafe.Button.gameObject.SetActive(true);

				// LaunchingEvent is shown only when the content container enables that version.
				// The attendance, linked duty and recording buttons always start hidden here.
				if (Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Container.EType.LaunchingEvent))
					LaunchingEvent.Button.gameObject.SetActive(true);
				else
					LaunchingEvent.Button.gameObject.SetActive(false);
				
				LinkedDuty.Button.gameObject.SetActive(false);
				
				Recording.Button.gameObject.SetActive(false);
			}

			ActiveButton.SetState(false);

			gameObject.transform.localPosition = Animation.from;

			isActive = false;
		}

		/// <summary>
		/// Example: with slots at x 0, 80 and 160 and only the first and third menus visible, the
		/// third moves to x 80. The index then ends at 1, and the tween target x becomes -(80 + 40)
		/// = -120. With no visible menu, the index stays 0 and slot 0 is used.
		/// </summary>
		private void Sort()
		{
			byte index = 0;
			byte show = 0;

			foreach(GameObject menu in MenuList)
			{
				bool isActive = menu.gameObject.activeInHierarchy;

				if(isActive == false)
				{
					continue;
				}

				Vector2 position = PositionList[show];

				// Only x and y come from the slot; the menu keeps its own z.
				Vector3 scale = menu.gameObject.transform.localPosition;

				scale.x = position.x;

				scale.y = position.y;

				menu.transform.localPosition = scale;

				index = show;
				show++;
			}

			Vector2 lastPosition = positionList[index];

			lastPosition.x = -(lastPosition.x + 40);
			// The target y stays at the tween's current end y.
			lastPosition.y = Animation.to.y;

			Animation.ResetToBeginning();

			Animation.to = lastPosition;
		}

		public void SetActive(bool isActive)
		{
			this.isActive = isActive;

			ActiveButton.SetState(isActive);

			if(isActive == false)
			{
				Animation.PlayReverse();
				return;
			}

			Sort();
			Animation.PlayForward();
		}
		#endregion

		#region public properties
		public bool IsActive { get { return isActive; } }

		public List<Vector2> PositionList { get { return positionList; } }
		#endregion
		
		#region embeded classes
		[System.Serializable]
		public class Menu
		{
			public CUIButton Button;
			public GameObject NewMark;
		}
		#endregion

		#region serialize fileds
		public CUIButton ActiveButton;

		public GameObject NewMark;

		public TweenPosition Animation;

		public CUIText AttendantExtendTitle;
		
		public Menu AttendantNormal;
		public Menu AttendantNewSemester;
		public Menu AttendantExtend;
		public Menu AttendantComebackUser;
		public Menu NaverCafe;
		public Menu LaunchingEvent;
		public Menu LinkedDuty;
		public Menu Recording;
		public Menu Google;

		/// <summary>
		/// On상태의 Google+연동버튼
		/// </summary>
		public CUIButton GoogleConnected;

		/// <summary>
		/// Off상태의 Google+연동버튼
		/// </summary>
		public CUIButton GoogleDisconnected;
		#endregion
		
		#region private fileds
		private bool isActive;

		/// <summary>
		/// Support 버튼 모음 Button List
		/// </summary>
		public List<GameObject> MenuList;

		private List<Vector2> positionList = new List<Vector2>();
		#endregion
	}
}
