/*
 * Holds a list-editing group's buttons, sort tab and list, and remembers which sort type is
 * currently selected.
 */
namespace NGameObject.NControl.NGuildEditPopup
{
    using UIBase.NComponent;
    using UIBase.NObject;
    using UIBase.NObject.NList;
    using UnityEngine;

    public class ListEditGroup : MonoBehaviour 
	{
		public enum ESortType
		{
			Join,
			Guild,
			None,
		}

		public CUIButton CloseButton;
		public CUIButton ExitButton;
		public CUIButton DestroyButton;
		public CUIButton ConditionButton;

		public CUITab SortTab;
		public CUIListNew SortList;
		public GameObject PointTitle;
		public GameObject RequestTimeTitle;

		/// <summary>
		/// Starts as None, so the first ChangeSort call to Join or Guild always updates the tab.
		/// </summary>
		private ESortType sortType = ESortType.None;
		public ESortType SortType
		{
			get { return sortType; }
		}

		/// <summary>
		/// Ignores a repeat of the current type; otherwise it stores the type and moves the tab to
		/// the enum's integer value, so Guild selects tab 1.
		/// </summary>
		public void ChangeSort(ESortType sortType)
		{
			if(this.sortType == sortType)
				return;

			this.sortType = sortType;
			SortTab.Change((int)sortType);
		}
    }
}
