/*
 * Private wait-room control with three button groups: one under MasterObject, one under
 * EntryObject, and the room-change confirmation under RoomChangeObject. The master and entry
 * groups each have exit, eye-item and auto-hunt buttons. Only the master group also has
 * room-change, invite and start buttons.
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
                    public class PrivateRoom : MonoBehaviour
                    {
                        public GameObject MasterObject;
                        public CUIButton BtnRoomChange;
                        public CUIButton BtnInvite;
                        public CUIButton BtnStart;
                        public CUIButton BtnMasterExit;
                        public CUIButton BtnMasterEyeItem;
                        public CUIButton BtnMasterAutoHunt;

                        public GameObject EntryObject;
                        public CUIButton BtnEntryExit;
                        public CUIButton BtnEntryEyeItem;
                        public CUIButton BtnEntryAutoHunt;

                        public GameObject RoomChangeObject;
                        public CUIButton BtnRoomChangeCancel;
                        public CUIButton BtnRoomChangeConfirm;

                        /// <summary>
                        /// Open only hides the room-change confirmation; it does not choose between
                        /// MasterObject and EntryObject.
                        /// </summary>
                        public void Open()
                        {
                            this.RoomChangeObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }
}
