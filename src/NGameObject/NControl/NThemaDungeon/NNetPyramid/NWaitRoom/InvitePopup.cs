/*
 * Wait-room invite popup: a friend/guild tab, the invite list, a counter text, a close button and
 * an invite-all button, with the disabled invite-all state as a plain object.
 */
namespace NGameObject
{
    using System;
    using UIBase;
    using UIBase.NComponent;
    using UIBase.NObject.NList;
    using UnityEngine;

    namespace NControl
    {
        namespace NThemaDungeon
        {
            namespace NNetPyramid {
                namespace NWaitRoom {
                    public class InvitePopup : MonoBehaviour
                    {
                        public enum TabType
                        {
                            /// <summary>
                            /// None is -1, which puts it outside the 0-based Friend (0) and Guild
                            /// (1) values.
                            /// </summary>
                            None = -1,
                            Friend,
                            Guild
                        }
                        public CUITab Tab;
                        public CUIListNew ListInvite;
                        public CUIText TextCounting;
                        public CUIButton CloseButton;
                        public CUIButton AllInviteEnableButton;
                        public GameObject AllInviteDisableButton;

                        /// <summary>
                        /// Unity does not serialize properties, so the selected tab and the invite
                        /// count exist only at runtime.
                        /// </summary>
                        public InvitePopup.TabType ETabType { get; set; }
                        public Int32 InviteCount { get; set; }
                    }
                }            
            }
        }
    }
}
