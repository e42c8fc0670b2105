/*
 * Defines the list rows and panels of the expedition info screen. Each DungeonInfo OnActive method
 * shows one of four status markers and hides the other three. ExpeditionItem rows choose between
 * an active and an inactive layout. When no challenges remain, they total the expedition tickets
 * in the player's bag to decide which ticket box to show. InfoPopup holds the panel's control
 * references, looks up DungeonInfo rows by list index and, once per frame in LateUpdate, passes
 * control to the expedition process to refresh dungeon info. The ExpeditionItem setItem overloads
 * share Count, so the three-argument form depends on the Count left by an earlier call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject
{
    namespace NControl
    {
        namespace NExpedition
        {
            /// <summary>
            /// List row for one dungeon. NotOpen, Ready, Start and Clear act as a single status
            /// marker switched by the methods below, while SelectMark is never touched here.
            /// </summary>
            public class DungeonInfo : UIBase.NObject.NList.UIListItem
            {
                public UIBase.NComponent.CUIButton BtnDungeonInfo;
                public UIBase.NComponent.CUISprite ItemIcon;
                
                public GameObject NotOpenObject;
                public GameObject ReadyObject;
                public GameObject StartObject;
                public GameObject ClearObject;
                public GameObject SelectMark;

                public Logic.NTable.NDynamic.Expedition ExpeditionFlyweight { set; get; }
                public ushort ListIndex { set; get; }

                /// <summary>
                /// Hides all four status markers so the row shows no status; SelectMark keeps its
                /// current state.
                /// </summary>
                public void AllActiveDecoIconFalse()
                {
                    // The guards read activeInHierarchy, so a marker is only switched off when it
                    // and its parents are active; under an inactive parent its own flag stays as
                    // it was.
                    if (true == NotOpenObject.activeInHierarchy)
                    {
                        NotOpenObject.SetActive(false);
                    }

                    if (true == ReadyObject.activeInHierarchy)
                    {
                        ReadyObject.SetActive(false);
                    }

                    if (true == StartObject.activeInHierarchy)
                    {
                        StartObject.SetActive(false);
                    }

                    if (true == ClearObject.activeInHierarchy)
                    {
                        ClearObject.SetActive(false);
                    }
                }
                /// <summary>
                /// Shows only the not-open marker: it turns that one on, then turns the ready,
                /// start and clear markers off.
                /// </summary>
                public void OnActiveNotOpenObject()
                {
                    // With an inactive parent activeInHierarchy is false, so SetActive(true) still
                    // runs and the marker's own flag ends up on.
                    if (false == NotOpenObject.activeInHierarchy)
                    {
                        NotOpenObject.SetActive(true);
                    }

                    if (true == ReadyObject.activeInHierarchy)
                    {
                        ReadyObject.SetActive(false);
                    }

                    if (true == StartObject.activeInHierarchy)
                    {
                        StartObject.SetActive(false);
                    }

                    if (true == ClearObject.activeInHierarchy)
                    {
                        ClearObject.SetActive(false);
                    }
                }

                /// <summary>
                /// Same pattern as OnActiveNotOpenObject, with the ready marker as the one left on.
                /// </summary>
                public void OnActiveReadyObject()
                {
                    if (false == ReadyObject.activeInHierarchy)
                    {
                        ReadyObject.SetActive(true);
                    }

                    if (true == NotOpenObject.activeInHierarchy)
                    {
                        NotOpenObject.SetActive(false);
                    }

                    if (true == StartObject.activeInHierarchy)
                    {
                        StartObject.SetActive(false);
                    }

                    if (true == ClearObject.activeInHierarchy)
                    {
                        ClearObject.SetActive(false);
                    }
                }

                /// <summary>
                /// Same pattern, with the start marker as the one left on.
                /// </summary>
                public void OnActiveStartObject()
                {
                    if (false == StartObject.activeInHierarchy)
                    {
                        StartObject.SetActive(true);
                    }

                    if (true == NotOpenObject.activeInHierarchy)
                    {
                        NotOpenObject.SetActive(false);
                    }

                    if (true == ReadyObject.activeInHierarchy)
                    {
                        ReadyObject.SetActive(false);
                    }

                    if (true == ClearObject.activeInHierarchy)
                    {
                        ClearObject.SetActive(false);
                    }
                }

                /// <summary>
                /// Same pattern, with the clear marker as the one left on.
                /// </summary>
                public void OnActiveClearObject()
                {
                    if (false == ClearObject.activeInHierarchy)
                    {
                        ClearObject.SetActive(true);
                    }

                    if (true == NotOpenObject.activeInHierarchy)
                    {
                        NotOpenObject.SetActive(false);
                    }

                    if (true == StartObject.activeInHierarchy)
                    {
                        StartObject.SetActive(false);
                    }

                    if (true == ReadyObject.activeInHierarchy)
                    {
                        ReadyObject.SetActive(false);
                    }
                }
            }
            
            /// <summary>
            /// List row for an expedition entry. The setItem overloads pick the visible children
            /// and label texts from the entry type, the remaining challenge count and the number of
            /// expedition tickets in the bag.
            /// </summary>
            public class ExpeditionItem : UIBase.NObject.NList.UIListItem
            {
                /// <summary>
                /// Selects the layout. Activate runs the challenge and ticket logic on the Activate
                /// panel; Deactivate shows only the Deactivate panel with a fixed message.
                /// </summary>
                public enum EType
                {
                    Activate,
                    Deactivate,
                };

				public GameObject Event;
				public GameObject Focus;
				public GameObject state;

				public GameObject Activate;
				public GameObject Deactivate;

				public UILabel TimeData;
				public UILabel TicketCount;
				public UILabel ChallengeCount;
				public UILabel DeactivateChallengeCount;

				public GameObject UseTicket;
				public GameObject TicketBoxActivate;
				public GameObject TicketBoxDeactivate;
                
                /// <summary>
                /// State from the last setItem call. Count keeps its value between calls; only the
                /// overloads that take a challenge count change it, and it starts at 0.
                /// </summary>
                private EType ItemType;
                private int Count;
                private bool ItemFocus;
				private bool EventOn;
                public static readonly Color FONT_TIME_ACTIVATE = new Color32(220, 219, 217, 255);
                public static readonly Color FONT_TIME_DEACTIVATE = new Color32(38, 255, 9, 255);

                /// <summary>
                /// Hides every optional child except Event. This gives the three-argument setItem a
                /// blank slate, so its branches only switch things on. Labels and Event keep their
                /// previous values.
                /// </summary>
                public void Initialize()
                {
                    Focus.SetActive(false);
                    Activate.SetActive(false);
                    Deactivate.SetActive(false);
                    UseTicket.SetActive(false);
                    TicketBoxActivate.SetActive(false);
					TicketBoxDeactivate.SetActive(false);
                    state.SetActive(false);
                }

                /// <summary>
                /// Redraws the row without new challenge data. It reuses Count from the last call
                /// to a longer overload (0 if there was none), resets the children through
                /// Initialize and then shows the parts that fit. It never writes TimeData, and
                /// state stays hidden.
                /// </summary>
                public void setItem(EType type, bool itemFocus, bool eventOn)
                {
                    ItemType = type;
					EventOn = eventOn;
                    ItemFocus = itemFocus;
                    Initialize();

                    if (ItemType == EType.Activate)
                    {
						if (EventOn)
						{
							Event.SetActive(true);
						}
						else
						{
							Event.SetActive(false);

						}
						if (ItemFocus)
						{
							Focus.SetActive(true);
						}

						// Challenges remain, so the counter text is shown. string.Format fills any
						// {0} in the message with Count; with Count 3, for example, {0} becomes 3.
						if (Count > 0)
                        {

                            Activate.SetActive(true);
                            TicketBoxActivate.SetActive(true);
                            
							string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Expedition_OpenTime_ListInfo_1");
                            string changeMsg = string.Format(message, Count);
                            ChallengeCount.text = changeMsg;

							if (EventOn)
							{
								Event.SetActive(true);
							}
							else
							{
								Event.SetActive(false);

							}
							if (ItemFocus)
							{
								Focus.SetActive(true);
							}
						}
                        else
                        {
                            // No challenges remain, so the code totals StackCount over every bag
                            // item whose ticket data is present and of the Expedition type. For
                            // example, stacks of 60 and 50 give 110.
                            int ticketCount = 0;

                            foreach (KeyValuePair<ulong, Logic.NFeature.Item> trees in Logic.Static.Entity.User.Bag.ItemTree)
                            {
                                Logic.NFeature.Item item = trees.Value;

                                Logic.NTable.NFlyweight.NItem.Item.BinaryTicket ticket = item.Base.Flyweight.Ticket;
                                if (ticket.Null != true)
                                {
                                    if (ticket.TicketType == Logic.NTable.NFlyweight.NItem.Item.BinaryTicket.ETicketType.Expedition)
                                    {
										ticketCount += item.Normal.StackCount;
                                    }

                                }
                            }

                            // Tickets are available. The total is capped at 99 for display, so 110
                            // shows as "x 99", and ChallengeCount is left unchanged.
                            if (0 < ticketCount)
                            {
                                if (99 < ticketCount) { ticketCount = 99; }
                                Activate.SetActive(true);
                                TicketBoxActivate.SetActive(true);
                                TicketCount.text = "x " + ticketCount.ToString();
                            }
                            else
                            {
                                // There are no tickets either. The inactive ticket box is shown
                                // and the counter text is rebuilt from Count, which is 0 or below
                                // here.
                                Activate.SetActive(true);
				                TicketBoxDeactivate.SetActive(true);

								string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Expedition_OpenTime_ListInfo_1");
                                string changeMsg = string.Format(message, Count);
                                ChallengeCount.text = changeMsg;
                            }
							if (EventOn)
							{
								Event.SetActive(true);
							}
							else
							{
								Event.SetActive(false);

							}
							if (ItemFocus)
							{
								Focus.SetActive(true);
							}
						}
                    }
                    else
                    {
                        // Inactive layout: only the Deactivate panel and its fixed message are
                        // shown. Event keeps whatever state it had, because Initialize does not
                        // touch it.
                        Deactivate.SetActive(true);
                        
						string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Expedition_OpenTime_ListInfo_2");
                        DeactivateChallengeCount.text = message;
                    }
                }

                /// <summary>
                /// Full redraw with a time string and a challenge count. It stores the count in
                /// Count for later three-argument calls and sets each child explicitly in every
                /// branch, so no Initialize call is needed.
                /// </summary>
                public void setItem(EType type, string time, int ChallengeCount, bool itemFocus, bool eventOn)
                {
                    ItemType = type;
                    // The parameter ChallengeCount hides the label field of the same name, which
                    // is why the label is reached through this.ChallengeCount below.
                    Count = ChallengeCount;
					EventOn = eventOn;
                    ItemFocus = itemFocus;

                    if (ItemType == EType.Activate)
                    {
                        // The active layout has three outcomes. With challenges left, state and
                        // the count text are shown. With only tickets, UseTicket and the capped
                        // ticket total are shown. With neither, state, the count text and the
                        // inactive ticket box are shown.
                        if (Count > 0)
                        {
                            Activate.SetActive(true);
                            Deactivate.SetActive(false);

                            TicketBoxActivate.SetActive(true);
                            TicketBoxDeactivate.SetActive(false);

                            state.SetActive(true);
                            UseTicket.SetActive(false);

                            string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Expedition_OpenTime_ListInfo_1");                            
							string changeMsg = string.Format(message, Count);
                            this.ChallengeCount.text = changeMsg;

                            TimeData.text = time;
                        }
                        else
                        {
                            // Uses the same bag scan as the three-argument overload, summing
                            // StackCount over items that carry expedition ticket data.
                            int ticketCount = 0;

                            foreach (KeyValuePair<ulong, Logic.NFeature.Item> trees in Logic.Static.Entity.User.Bag.ItemTree)
                            {
                                Logic.NFeature.Item item = trees.Value;

                                Logic.NTable.NFlyweight.NItem.Item.BinaryTicket ticket = item.Base.Flyweight.Ticket;
                                if (ticket.Null != true)
                                {
                                    if (ticket.TicketType == Logic.NTable.NFlyweight.NItem.Item.BinaryTicket.ETicketType.Expedition)
                                    {                                        
                                        ticketCount += item.Normal.StackCount;
                                    }

                                }
                            }

                            if (0 < ticketCount)
                            {
                                Activate.SetActive(true);
                                Deactivate.SetActive(false);

                                TicketBoxActivate.SetActive(true);
                                TicketBoxDeactivate.SetActive(false);

                                state.SetActive(false);
                                UseTicket.SetActive(true);
                                
                                // The cap applies to display only; 250 tickets read "x 99".
                                if (99 < ticketCount) { ticketCount = 99; }
                                TicketCount.text = "x " + ticketCount.ToString();

                                TimeData.text = time;
                            }
                            else
                            {
                                Activate.SetActive(true);
                                Deactivate.SetActive(false);

                                TicketBoxActivate.SetActive(false);
                                TicketBoxDeactivate.SetActive(true);

                                state.SetActive(true);
                                UseTicket.SetActive(false);

								string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Expedition_OpenTime_ListInfo_1");
                                string changeMsg = string.Format(message, Count);
                                this.ChallengeCount.text = changeMsg;

                                TimeData.text = time;
                            }
                        }

						// Event and Focus are updated both ways, but only for the active layout;
						// in the Deactivate branch below they keep their previous state.
						if (EventOn)
						{
							Event.SetActive(true);
						}
						else
						{
							Event.SetActive(false);

						}
						if (ItemFocus)
						{
							Focus.SetActive(true);
						}
						else
						{
							Focus.SetActive(false);

						}
					}
                    else
                    {
                        // Inactive layout: everything except the Deactivate panel is hidden,
                        // TimeData still receives the time and the fixed message is shown.
                        Activate.SetActive(false);
                        Deactivate.SetActive(true);
                        
                        TicketBoxActivate.SetActive(false);
                        TicketBoxDeactivate.SetActive(false);

                        state.SetActive(false);
                        UseTicket.SetActive(false);
                        TimeData.text = time;
						string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Expedition_OpenTime_ListInfo_2");
                        DeactivateChallengeCount.text = message;
                    }
                }

                /// <summary>
                /// Behaves like the five-argument overload except when challenges remain and
                /// ChallengeTicket is true; in that case the counter label shows a fixed message
                /// instead of the formatted count.
                /// </summary>
                public void setItem(EType type, string time, int ChallengeCount, bool ChallengeTicket, bool itemFocus, bool eventOn)
                {
                    ItemType = type;
                    Count = ChallengeCount;
					EventOn = eventOn;
                    ItemFocus = itemFocus;
					
                    if (ItemType == EType.Activate)
                    {
                        if (Count > 0)
                        {
                            Activate.SetActive(true);
                            Deactivate.SetActive(false);

                            TicketBoxActivate.SetActive(true);
                            TicketBoxDeactivate.SetActive(false);

                            state.SetActive(true);
                            UseTicket.SetActive(false);

                            // The fixed message is set without string.Format, so Count does not
                            // appear in this case.
                            if (ChallengeTicket)
                            {
								string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Expedition_OpenTime_ListInfo_3");
								this.ChallengeCount.text = message;
                            }
                            else
                            {
								string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Expedition_OpenTime_ListInfo_1");
                                string changeMsg = string.Format(message, Count);
                                this.ChallengeCount.text = changeMsg;
                            }

                            TimeData.text = time;     
                        }
                        else
                        {
                            // This is the same ticket total as in the other overloads, and the
                            // display cap of 99 below also matches.
                            int ticketCount = 0;

                            foreach (KeyValuePair<ulong, Logic.NFeature.Item> trees in Logic.Static.Entity.User.Bag.ItemTree)
                            {
                                Logic.NFeature.Item item = trees.Value;

                                Logic.NTable.NFlyweight.NItem.Item.BinaryTicket ticket = item.Base.Flyweight.Ticket;
                                if (ticket.Null != true)
                                {
                                    if (ticket.TicketType == Logic.NTable.NFlyweight.NItem.Item.BinaryTicket.ETicketType.Expedition)
                                    {                                       
                                        ticketCount += item.Normal.StackCount;
                                    }

                                }
                            }

                            if (0 < ticketCount)
                            {
                                Activate.SetActive(true);
                                Deactivate.SetActive(false);

                                TicketBoxActivate.SetActive(true);
                                TicketBoxDeactivate.SetActive(false);

                                state.SetActive(false);
                                UseTicket.SetActive(true);
                                
                                if (99 < ticketCount) { ticketCount = 99; }
                                TicketCount.text = "x " + ticketCount.ToString();

                                TimeData.text = time;
                            }
                            else
                            {
                                Activate.SetActive(true);
                                Deactivate.SetActive(false);

                                TicketBoxActivate.SetActive(false);
                                TicketBoxDeactivate.SetActive(true);

                                state.SetActive(true);
                                UseTicket.SetActive(false);

								string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Expedition_OpenTime_ListInfo_1");
                                string changeMsg = string.Format(message, Count);
                                this.ChallengeCount.text = changeMsg;

                                TimeData.text = time;
                            }
                        }

						if (EventOn)
						{
							Event.SetActive(true);
						}
						else
						{
							Event.SetActive(false);

						}
						if (ItemFocus)
						{
							Focus.SetActive(true);
						}
						else
						{
							Focus.SetActive(false);

						}
					}
                    else
                    {
                        Activate.SetActive(false);
                        Deactivate.SetActive(true);

                        TicketBoxActivate.SetActive(false);
                        TicketBoxDeactivate.SetActive(false);

                        state.SetActive(false);
                        UseTicket.SetActive(false);
                        TimeData.text = time;

						string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Expedition_OpenTime_ListInfo_2");
                        DeactivateChallengeCount.text = message;
                    }
                }
            }

            /// <summary>
            /// List row holding a button, an icon, open and close frames and their time labels; it
            /// has no behaviour of its own.
            /// </summary>
            public class ExpeditionOpenTimeInfo : UIBase.NObject.NList.UIListItem
            {
                public UIBase.NComponent.CUIButton Button;
                public UIBase.NComponent.CUISprite ItemIcon;

                public GameObject CloseSet;
                public GameObject OpenSet;
                public UIBase.NComponent.CUIText OpenTimeText;
                public UIBase.NComponent.CUIText CloseTimeText;
            }
            
            public class HelpInfo : UIBase.NObject.NList.UIListItem
            {
                public UIBase.NComponent.CUIText TextDiscription;
            }

            /// <summary>
            /// Help panel made of a list control and a close button, with no logic here.
            /// </summary>
            public class HelpPopup : MonoBehaviour
            {
                public UIBase.NComponent.CUIListNew HelpList;
                public UIBase.NComponent.CUIButton BtnClose;
            }

            /// <summary>
            /// Main expedition info panel. Its fields are scene references for buttons, labels and
            /// lists; the class itself adds only a row lookup and a per-frame refresh call.
            /// </summary>
            public class InfoPopup : MonoBehaviour
            {
                public UIBase.NComponent.CUIButton BtnHelp;
                public UIBase.NComponent.CUIButton BtnClose;

                public UIBase.NComponent.CUIText TextInitTime;
                public UIBase.NComponent.CUIListNew DungeonList;

				public GameObject BtnMoveObject;
				public UIBase.NComponent.CUIButton BtnLeftMove;
				public UIBase.NComponent.CUIButton BtnRightMove;

				public GameObject NotOpenDayFrame;
                public UIBase.NComponent.CUIText TextTitleTime;
                public UIBase.NComponent.CUIText TextTime;
                
                public UIBase.NComponent.CUIButton BtnCreate;
                public UIBase.NComponent.CUIButton BtnQuickEnter;
                public UIBase.NComponent.CUIButton BtnTicketCreate;
                public UIBase.NComponent.CUIButton BtnTicketQuickEnter;

                public UIBase.NComponent.CUISprite BossIcon;
                public GameObject TimeLimitIcon;
                public UIBase.NComponent.CUIText TextBossName;
                public UIBase.NComponent.CUIText TextLevel;
                public UIBase.NComponent.CUIText TextEnterCount;
                public UIBase.NComponent.CUIText TextTimeLimit;
                public UIBase.NComponent.CUIListNew BossDescList;

                public UIBase.NComponent.CUISprite ModeIcon;
                public UIBase.NComponent.CUIButton BtnModeLeft;
                public UIBase.NComponent.CUIButton BtnModeRight;
                public UIBase.NComponent.CUIButton BtnItemRate;
                public UIBase.NComponent.CUIText TextItemDrop;
                
                public HelpPopup HelpPopup;
                public UIBase.NComponent.CUIListNew OpenTimeList;

                public UIBase.NComponent.CUIItemIcon TicketIcon;
                public UIBase.NComponent.CUIText TicketCount;
                public GameObject TicketUsePopup;
                public TicketUsePopup UsePopup;

                #region PROPERTY
                /// <summary>
                /// Nothing in this class reads or writes these selection properties.
                /// </summary>
                public int SelectIndex { set; get; }
                public int SelectModeIndex { set; get; }
                public bool HotTimeCheck { set; get; }
                #endregion

                /// <summary>
                /// Finds the DungeonList entry at index and returns its row as DungeonInfo. It
                /// returns null when Search finds nothing or when the row is not a DungeonInfo, so
                /// callers must check for null.
                /// </summary>
                public DungeonInfo GetListItem(int index)
                {
                    UIBase.NComponent.NList.ListItem listItem = DungeonList.Search(index);
                    if (null == listItem)
                    {
                        return null;
                    }

                    return listItem.Item as DungeonInfo;
                }

                /// <summary>
                /// Unity calls this every frame after all Update calls while the component is
                /// enabled, so the dungeon info refresh runs once per frame with false as its
                /// argument.
                /// </summary>
                private void LateUpdate()
                {
                    NGameProcess.NField.NFunction.NExpedition.Expedition.OnRefreshDungeonInfo(false);
                }
            }
        }
    }
}
