/*
 * Button handlers for the party popup. They toggle automatic recruiting and automatic joining,
 * close the popup, move to party search on the road map, and open the user list on its Party tab.
 * Every path that dismisses the popup takes the same three steps: it unloads Field.PartyPopup
 * through Loader, sets Field.PartyPopup to null, then closes the keyboard. Find can return early
 * with a system message, which leaves the popup open. Info either switches an already loaded user
 * list to its Party tab, or it loads the list. In the second case, its LoadCompleteUI callback
 * attaches a new handler object to every button of the list and of its confirmation popups, then
 * opens it. All shared state lives on NGameObject.NObject.Static.Instance.Field.
 */
using UnityEngine;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NStatic;
using NHandler;
using Keyboard = NGameProcess.NStatic.Keyboard;

namespace NGameProcess
{
    namespace NField
    {
        namespace NHandler
        {
            namespace NControl
            {
                namespace NParty
                {
                    namespace PartyPopup
                    {
                        /// <summary>
                        /// Turns automatic recruiting on, then dismisses the party popup.
                        /// </summary>
                        public class AutoInvite : IHandler
                        {
                            #region IHandler Void
                            public void OnDown()
                            {
                            }

                            public void OnLongDown()
                            {
                            }

                            public void OnHover()
                            {
                            }

                            public void OnUp()
                            {
                                // Passing true enables automatic recruiting. AutoInviteOff makes
                                // the same call with false.
                                NField.NFunction.Party.AutomaticRecruit(true);
                                NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
                                // Unloads the popup. The next line then clears the field
                                // reference, so Field no longer points at an unloaded object.
                                Loader<NGameObject.NObject.NField.NControl.PartyPopup>.Unload(Field.PartyPopup);
                                Field.PartyPopup = null;
                                // Keyboard.Close is the last step on every path in this file that
                                // dismisses the popup.
                                Keyboard.Close();
                            }
                            #endregion IHandler Void
                        }

                        /// <summary>
                        /// Turns automatic recruiting off and dismisses the party popup. Apart from
                        /// reading Field before the recruit call, it matches AutoInvite.
                        /// </summary>
                        public class AutoInviteOff : IHandler
                        {
                            #region IHandler Void
                            public void OnDown()
                            {
                            }

                            public void OnLongDown()
                            {
                            }

                            public void OnHover()
                            {
                            }

                            public void OnUp()
                            {
                                NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
                                NField.NFunction.Party.AutomaticRecruit(false);
                                Loader<NGameObject.NObject.NField.NControl.PartyPopup>.Unload(Field.PartyPopup);
                                Field.PartyPopup = null;
                                Keyboard.Close();
                            }
                            #endregion IHandler Void
                        }

                        /// <summary>
                        /// Turns automatic joining on through CheckJoinPossibleParty(true), then
                        /// dismisses the party popup.
                        /// </summary>
                        public class AutoJoin : IHandler
                        {
                            #region IHandler Void
                            public void OnDown()
                            {
                            }

                            public void OnLongDown()
                            {
                            }

                            public void OnHover()
                            {
                            }

                            public void OnUp()
                            {
                                NField.NFunction.Party.CheckJoinPossibleParty(true);
                                NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
                                Loader<NGameObject.NObject.NField.NControl.PartyPopup>.Unload(Field.PartyPopup);
                                Field.PartyPopup = null;
                                Keyboard.Close();
                            }
                            #endregion IHandler Void
                        }

                        /// <summary>
                        /// Turns automatic joining off and swaps which of the two auto-join buttons
                        /// is visible, then dismisses the popup.
                        /// </summary>
                        public class AutoJoinOff : IHandler
                        {
                            #region IHandler Void
                            public void OnDown()
                            {
                            }

                            public void OnLongDown()
                            {
                            }

                            public void OnHover()
                            {
                            }

                            public void OnUp()
                            {
                                NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
                                NField.NFunction.Party.CheckJoinPossibleParty(false);
                                // AutoJoinButton is shown again and AutoJoinOffButton is hidden.
                                // Both lines read Field.PartyPopup.Control, so the popup must
                                // still be loaded here, before the Unload below.
                                Field.PartyPopup.Control.AutoJoinButton.gameObject.SetActive(true);
                                Field.PartyPopup.Control.AutoJoinOffButton.gameObject.SetActive(false);
                                Loader<NGameObject.NObject.NField.NControl.PartyPopup>.Unload(Field.PartyPopup);
                                Field.PartyPopup = null;
                                Keyboard.Close();
                            }
                            #endregion IHandler Void
                        }

                        /// <summary>
                        /// Dismisses the party popup with no other effect, using the same unload,
                        /// clear and keyboard-close steps as the other handlers.
                        /// </summary>
                        public class Close : IHandler
                        {
                            #region IHandler Void
                            public void OnDown()
                            {
                            }

                            public void OnLongDown()
                            {
                            }

                            public void OnHover()
                            {
                            }

                            public void OnUp()
                            {
                                NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
                                Loader<NGameObject.NObject.NField.NControl.PartyPopup>.Unload(Field.PartyPopup);
                                Field.PartyPopup = null;
                                Keyboard.Close();
                            }
                            #endregion IHandler Void
                        }

                        /// <summary>
                        /// Sends the player to party search on the road map. Two conditions must
                        /// hold: the player must not already be navigating the world, and the world
                        /// table must have a world group or at least one StarForce entry.
                        /// </summary>
                        public class Find : IHandler
                        {
                            public Find()
                            {
                            }

                            #region IHandler Void
                            public void OnDown()
                            {
                            }

                            public void OnLongDown()
                            {
                            }

                            public void OnHover()
                            {
                            }

                            public void OnUp()
                            {
                                var property = Logic.Static.Entity.User.Property;
                                // First guard: while NavigateWorld is true, it shows the notice
                                // and returns without touching the popup, which stays open.
                                if(property.Control.NavigateWorld == true)
                                {
                                    NField.NFunction.NUI.SystemMessage.Notify("WorldMap_NabigateWorld");
                                    return;
                                }
                                // Both checks below read this same Flyweight table from
                                // property.World.
                                var table = property.World.Flyweight;
                                // Second guard: the region is rejected only when WorldGroup is
                                // null and StarForce is also empty, so either one alone is enough
                                // to continue. For example, a null WorldGroup with two StarForce
                                // entries passes.
                                if(table.WorldGroup == null &&
                                    table.StarForce.Count <= 0)
                                {
                                    NField.NFunction.NUI.SystemMessage.Notify("WorldMap_InexactlyRegion");
                                    return;
                                }
                                // The flag is set before RoadMap.LoadUI is called. It stays set
                                // even if LoadUI returns false.
                                property.Player.OpenPartyFind = true;
                                // LoadUI reports whether the road map UI was opened. The Tapjoy
                                // RoadMap UI placement is requested only when it returns true.
                                bool isOpenRoadMap =  NField.NFunction.RoadMap.LoadUI();
                                if(isOpenRoadMap == true)
                                    global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.RequestUIPlacement(NGameObject.NTapjoy.TapjoyListener.UIPlacementType.RoadMap);

                                // Once both guards have passed, the party popup is closed whether
                                // or not the road map opened.
                                NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
                                Loader<NGameObject.NObject.NField.NControl.PartyPopup>.Unload(Field.PartyPopup);
                                Field.PartyPopup = null;
                                Keyboard.Close();
                            }
                            #endregion IHandler Void
                        }

                        /// <summary>
                        /// 유저정보
                        /// </summary>
                        public class Info : NBase.NObject.IHandler
                        {
                            #region IHandler Void
                            public void OnDown()
                            {
                            }

                            public void OnLongDown()
                            {
                            }

                            public void OnHover()
                            {
                            }

                            /// <summary>
                            /// Shows the user list on its Party tab. If the list is already loaded,
                            /// it only switches tabs and returns, leaving the party popup open.
                            /// Otherwise it starts loading the list and closes the party popup.
                            /// </summary>
                            public void OnUp()
                            {
                                #region Business
                                NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
                                if (Field.UserList != null)
                                {
                                    NField.NFunction.NUserList.UserList.ChangeTab(NGameObject.NControl.NUserList.UserListSet.ETab.Party);
                                    return;
                                }
                                // Load's return value is stored in Field.UserList. That makes the
                                // null check above route later presses to the tab switch instead
                                // of a second load.
                                Field.UserList = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.UserList>.Load("UserList", LoadCompleteUI);
                                // The party popup is unloaded right after the load request,
                                // without waiting for LoadCompleteUI.
                                NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PartyPopup>.Unload(Field.PartyPopup);
                                Field.PartyPopup = null;
                                Keyboard.Close();
                                #endregion // Business
                            }
                            #endregion IHandler Void

                            /// <summary>
                            /// Callback for the user list load. It attaches a new handler to every
                            /// button of the list and of its confirmation popups, then opens the
                            /// list on the Party tab.
                            /// </summary>
                            private static void LoadCompleteUI(
                                NGameObject.NObject.NField.NControl.UserList objectControl)
                            {
                                #region Argument - Error
                                NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
                                // The assert compares against Field.UserList, which OnUp sets from
                                // Load's return value. It holds only when this callback runs after
                                // that assignment and nothing has replaced the field in the
                                // meantime.
                                Swift.Infra.Trace.Assert(objectControl == Field.UserList);
                                #endregion // Argument - Error

                                #region Business
                                // The tab strip gets one ChangeTab handler through Link, instead
                                // of a Handler assignment per button.
                                Field.UserList.Control.UserListSet.Tab.Link(new NGameProcess.NField.NHandler.NControl.NUserList.ChangeTab());
                                Field.UserList.Control.UserListSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.Close();
                                Field.UserList.Control.UserListSet.UserSearchButton.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.UserSearch();

                                // PartyInvite is attached in three sets (Info, Friend and Guild),
                                // each as its own new instance.
                                Field.UserList.Control.UserListSet.InfoSet.BtnPartyInvite.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.PartyInvite();
                                Field.UserList.Control.UserListSet.InfoSet.BtnFriendInvite.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.FriendInvite();

                                Field.UserList.Control.UserListSet.FriendSet.BtnPartyInvite.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.PartyInvite();
                                Field.UserList.Control.UserListSet.FriendSet.BtnFriendDelete.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.FriendDelete();
                                Field.UserList.Control.UserListSet.FriendSet.BtnFriendFollow.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.FriendFollow();

                                // Party management buttons: change leader, kick, leave and follow
                                // the leader.
                                Field.UserList.Control.UserListSet.PartySet.BtnChangeLeader.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.ChangeLeader();
                                Field.UserList.Control.UserListSet.PartySet.BtnKick.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.Kick();
                                Field.UserList.Control.UserListSet.PartySet.BtnLeave.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.Leave();
                                Field.UserList.Control.UserListSet.PartySet.BtnLeaderFollow.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.PartyLeaderFollow();

                                Field.UserList.Control.UserListSet.GuildSet.BtnPartyInvite.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.PartyInvite();

                                // Each Cancel is built with the EPopupType of the popup it sits
                                // on, so one Cancel class serves every popup. The confirm buttons
                                // get a separate class per action.
                                Field.UserList.Control.UserListSet.UserListPopup.PartyChangeLeader.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyChangeLeader);
                                Field.UserList.Control.UserListSet.UserListPopup.PartyChangeLeader.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmPartyChangeLeader();
                                Field.UserList.Control.UserListSet.UserListPopup.PartyInvite.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyInvite);
                                Field.UserList.Control.UserListSet.UserListPopup.PartyInvite.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmPartyInvite();
                                Field.UserList.Control.UserListSet.UserListPopup.PartyKick.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyKick);
                                Field.UserList.Control.UserListSet.UserListPopup.PartyKick.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmPartyKick();
                                Field.UserList.Control.UserListSet.UserListPopup.PartyLeave.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyLeave);
                                Field.UserList.Control.UserListSet.UserListPopup.PartyLeave.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmPartyLeave();

                                Field.UserList.Control.UserListSet.UserListPopup.FriendDelete.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.FriendDelete);
                                Field.UserList.Control.UserListSet.UserListPopup.FriendDelete.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmFriendDelete();
                                Field.UserList.Control.UserListSet.UserListPopup.FriendInvite.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.FriendInvite);
                                Field.UserList.Control.UserListSet.UserListPopup.FriendInvite.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmFriendInvite();
                                // FriendFollow has a help button, and its help panel has its own
                                // close handler, separate from the Cancel on the popup's close
                                // button.
                                Field.UserList.Control.UserListSet.UserListPopup.FriendFollow.BtnHelp.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.FriendFollowHelp();
                                Field.UserList.Control.UserListSet.UserListPopup.FriendFollow.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.FriendFollow);
                                Field.UserList.Control.UserListSet.UserListPopup.FriendFollow.FriendFollowHelp.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.FriendFollowHelpClose();
                                Field.UserList.Control.UserListSet.UserListPopup.FriendFollowConfirm.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmFriendFollow();
                                Field.UserList.Control.UserListSet.UserListPopup.FriendFollowConfirm.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.FriendFollowConfirm);

                                // The user search popup gets confirm, cancel and input box
                                // handlers. The search fail and search success popups are wired
                                // after it.
                                Field.UserList.Control.UserListSet.UserListPopup.UserSearch.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmUserSearch();
                                Field.UserList.Control.UserListSet.UserListPopup.UserSearch.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.UserSearch);
                                Field.UserList.Control.UserListSet.UserListPopup.UserSearch.BtnInputBox.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.UserSearchInputBox();
                                Field.UserList.Control.UserListSet.UserListPopup.UserSearchFail.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.ConfirmUserSearchFail();
                                Field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnUserInfo.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.UserSearchSuccessUserInfo();
                                Field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.Cancel(NGameObject.NControl.NUserList.UserListPopup.EPopupType.UserSearchSuccess);
                                // Each invite action on the success popup has an enabled and a
                                // disabled button. Both get a handler, and the disabled one runs
                                // its own handler class.
                                Field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInvitePartyEnable.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.UserSearchSuccessInviteParty();
                                Field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInvitePartyDisable.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.UserSearchSuccessInvitePartyDisable();
                                Field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInviteFriendEnable.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.UserSearchSuccessInviteFriend();
                                Field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInviteFriendDisable.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.UserSearchSuccessInviteFriendDisable();
                                Field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInviteGuildEnable.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.UserSearchSuccessInviteGuild();
                                Field.UserList.Control.UserListSet.UserListPopup.UserSearchSuccess.BtnInviteGuildDisable.Handler = new NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup.UserSearchSuccessInviteGuildDisable();

                                // All handlers are in place before Open is called.
                                NGameObject.NControl.UserList UserListControl = NGameObject.NObject.Static.Instance.Field.UserList.Control;
                                UserListControl.Open();
                                // Both paths of Info.OnUp end on the Party tab: this call covers a
                                // fresh load, and the early ChangeTab in OnUp covers an already
                                // loaded list.
                                NField.NFunction.NUserList.UserList.ChangeTab(NGameObject.NControl.NUserList.UserListSet.ETab.Party);
                                #endregion // Business
                            }
                        }
                    }
                }
            }
        }
    }
}
