/*
 * Lobby control for the net-pyramid dungeon. Every LateUpdate it switches a ticket label between
 * showing the ticket count and a recharge countdown. It reads the dungeon flyweights listed under
 * "NetPyramid", the user's ticket entry keyed 3, and the user's challenge state for the first
 * dungeon's index. It compares that challenge's end time with the server clock. The back-button
 * and tutorial overrides are empty.
 */
namespace NGameObject
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UIBase;
    using UIBase.NComponent;
    using NTable = Logic.NTable;
    using NObject;

    namespace NControl
    {
        namespace NThemaDungeon
        {
            namespace NNetPyramid
            {
                public class NetPyramid : IControl
                {
                    public CUIText Title;
                    public CUIText EnterLevel;
                    public CUIText EnterCount;
                    public CUIText Booty;
                    public GameObject TicketCountLabel;
                    public GameObject TicketChargeLabel;
                    public CUIText TicketCount;

                    public CUISprite Mode;

                    public CUIButton CloseButton;
                    public CUIButton LeftButton;
                    public CUIButton RightButton;
                    public CUIButton CreateButton;
                    public CUIButton QuickJoinButton;

                    public override void SetBackButton()
                    {

                    }

                    public override void SetTutorial() { }

                    private void LateUpdate()
                    {
                        List<NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight> flys;
                        // If no dungeon list is registered under this key, the labels are left
                        // untouched this frame.
                        bool bRet1 = NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.DungeonTree.TryGetValue("NetPyramid", out flys);
                        if (bRet1 == false)
                        {
                            return;
                        }

                        int ticketCount = 0;
                        Logic.NFeature.NProperty.Ticket.TicketData ticketData;
                        // A missing ticket entry is displayed as a count of 0.
                        bool bRet2 = Logic.Static.Entity.User.Ticket.TicketTree.TryGetValue(3, out ticketData);
                        if (bRet2 == true)
                        {
                            ticketCount = ticketData.count;
                        }

                        // Both branches end in break, so only the first flyweight in the list
                        // decides the display; an empty list leaves the labels as they were.
                        foreach (var fly in flys)
                        {
                            long ticketChargeTime = 0;
                            Logic.NFeature.NProperty.ThemaDungeon.Challenge challenge;
                            // The remaining time stays 0 when this index has no challenge or its
                            // end time is not after the server time, and 0 selects the count
                            // display.
                            bool bRet3 = Logic.Static.Entity.User.ThemaDungeon.ChallengeTree.TryGetValue((int)fly.Index.Value, out challenge);
                            if (bRet3 == true)
                            {
                                DateTime serverTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                                if (challenge.challengeEndTime > serverTime)
                                {
                                    // DateTime ticks are 100 ns each, so 10,000,000 ticks make one
                                    // second.
                                    ticketChargeTime = challenge.challengeEndTime.Ticks - serverTime.Ticks;
                                }
                            }

                            // With no time remaining, the charge label is hidden and the count
                            // label shows the ticket count; each SetActive runs only when the
                            // object's current state differs.
                            if (ticketChargeTime == 0)
                            {
                                // 티켓존
                                if (this.TicketChargeLabel.activeSelf == true)
                                {
                                    this.TicketChargeLabel.SetActive(false);
                                }

                                if (this.TicketCountLabel.activeSelf == false)
                                {
                                    this.TicketCountLabel.SetActive(true);
                                }

                                string strCount = ticketCount.ToString();
                                this.TicketCount.SetText(strCount, false);
                                break;
                            }

                            {
                                // 타이머존
                                if (this.TicketChargeLabel.activeSelf == false)
                                {
                                    // Otherwise the countdown label replaces the count label,
                                    // using the same toggle-on-change checks.
                                    this.TicketChargeLabel.SetActive(true);
                                }

                                if (this.TicketCountLabel.activeSelf == true)
                                {
                                    this.TicketCountLabel.SetActive(false);
                                }

                                // Worked example: 125.4 s left gives min 2 and sec 5 + 1 = 6,
                                // shown as "2 : 6"; seconds are not zero-padded.
                                TimeSpan leftTimeSpan = new TimeSpan(ticketChargeTime);

                                int min = (int)(leftTimeSpan.TotalSeconds / 60);
                                int sec = (int)(leftTimeSpan.TotalSeconds % 60) + 1;

                                if (sec != 0)
                                {
                                    string strMin = (min).ToString();
                                    string strSec = (sec).ToString();
                                    string strTimer = strMin + " : " + strSec;

                                    this.TicketCount.SetText(strTimer, false);
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
