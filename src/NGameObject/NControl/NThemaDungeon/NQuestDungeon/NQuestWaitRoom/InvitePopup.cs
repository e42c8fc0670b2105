/*
 * Holds the invite popup's widgets together with the selected tab and an invite count, kept as
 * plain state that other code reads and writes.
 */
using UnityEngine;

namespace NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom
{
    public class InvitePopup : MonoBehaviour
    {
        public enum TabType
        {
            /// <summary>
            /// None is -1 so that the two real tabs take the values 0 and 1.
            /// </summary>
            None = -1,
            Friend,						// 친구
            Guild,						// 길드
        };

        /*
         * Property
         */
        public TabType ETabType { get; set; }

		public int InviteCount { get; set; }

        /*
         * Component
         */
        public UIBase.NComponent.CUITab Tab;
		public UIBase.NComponent.CUIListNew ListInvite;
		public UIBase.NComponent.CUIText TextCounting;
        public UIBase.NComponent.CUIButton CloseButton;
        public UIBase.NComponent.CUIButton AllInviteEnableButton;
		public GameObject AllInviteDisableButton;
	}
}
