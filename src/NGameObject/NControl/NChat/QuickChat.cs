/*
 * Shows incoming invitations as a small pop-up, one at a time, with paging over all pending ones.
 * SetEnable wraps each ChatData in a QuickChatData with a ten-second expiry and appends it to
 * QuickChatQueue. The entry being shown is held in chatData and matched to queue entries by
 * reference. SelectChatData fills the icon, sender, message and experience texts and hands the
 * entry to the Accept and Refuse button handlers, while Prev, Next and SubQuickChat move the
 * selection. LateUpdate drops expired entries from the queue front each frame and calls SetDisable
 * once the queue is empty, which hides the pop-up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Swift.Infra;
using NGameObject.NObject;
using NGameProcess.NField.NHandler.NControl.NChat;

namespace NGameObject.NControl.NChat
{
    public class QuickChat : MonoBehaviour
    {
        public UnityEngine.GameObject QuickChatObject;
        public UIBase.NComponent.CUISprite IconSprite;
        public UIBase.NComponent.CUIText TextName;        
        public UIBase.NComponent.CUIText TextMsg;
        public UIBase.NComponent.CUIText TextExp;
        public UIBase.NComponent.CUIButton BtnClose;        
        public UIBase.NComponent.CUIButton BtnRefuse;
        public UIBase.NComponent.CUIButton BtnAccept;
        public UIBase.NComponent.CUIText TextPageInfo;
        public UIBase.NComponent.CUIButton BtnPrev;
        public UIBase.NComponent.CUIButton BtnNext;
        public UIBase.NComponent.CUIPackedSprite Effect;
        /// <summary>
        /// Set when the first entry arrives; LateUpdate reveals QuickChatObject once more than 100
        /// ms have passed since this time. At its MinValue default the gap is already far past 100
        /// ms.
        /// </summary>
        public DateTime StartEffectTime = DateTime.MinValue;

        /// <summary>
        /// Queue entry: the stored chat data plus the time window during which it stays in the
        /// queue.
        /// </summary>
        public class QuickChatData
        {
            public DateTime StartTime = DateTime.MinValue;
            public DateTime EndTime = DateTime.MinValue;
            public ChatDataTree.ChatData chatData; 
            public QuickChatData()
            {
            } 
        }
        /// <summary>
        /// Seconds an entry lives. EndTime is StartTime plus this value, so an entry added at time
        /// T is dropped by the first LateUpdate after T plus 10 seconds.
        /// </summary>
        private int KeepSec = 10;
        /// <summary>
        /// Pending entries in arrival order. Every entry gets the same KeepSec from the clock at
        /// enqueue time, so EndTime does not decrease along the queue as long as the server clock
        /// moves forward. This lets LateUpdate stop at the first unexpired entry.
        /// </summary>
        private Queue<QuickChatData> QuickChatQueue = new Queue<QuickChatData>();
        /// <summary>
        /// Scratch buffer that SubQuickChat clears and refills to rebuild QuickChatQueue without
        /// the removed entry.
        /// </summary>
        private Queue<QuickChatData> TempQuickChatQueue = new Queue<QuickChatData>();
       

        /// <summary>
        /// Entry currently on screen, or null when nothing is shown. It is set from the queue's own
        /// ChatData instances because navigation and removal compare it by reference.
        /// </summary>
        private ChatDataTree.ChatData chatData;
        public QuickChat()
        {
            chatData = null;
        }
        
        /// <summary>
        /// Picks the sprite name by invite type. Party and automatic-join party share one icon, and
        /// a theme dungeon invite takes the icon named in that dungeon's table row. Any other type
        /// falls back to "blank64".
        /// </summary>
        private string GetIconName()
        {
            string IconName = "blank64";
            if (Type.PartyInvite          == chatData.Type 
             || Type.AutomaticJoinPossbleParty == chatData.Type 
             )
            {
                IconName = "Quick_alam_icon_party";
            }
            else if (Type.FriendInvite == chatData.Type)
            {
                IconName = "Quick_alam_icon_friend";
            }
            else if (Type.GuildInvite  == chatData.Type)
            {
                IconName = "Quick_alam_icon_guild";
            }
            else if (Type.EliteInvite  == chatData.Type)
            {
                IconName = "Quick_alam_icon_elite";
            }
            else if (Type.ExpeditionInvite == chatData.Type)
            {
                IconName = "Quick_alam_icon_expedition";
            }
            else if(Type.ThemaDungeonInvite == chatData.Type)
            {
                var thema = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex( chatData.ThemaDungeonInvite.DungeonIndex);
                IconName = thema.QuickChatIconName.Value; 
            }
            return IconName;
        }

        /// <summary>
        /// Builds the message line in two parts: a format string chosen by FormatType (Accept or
        /// the join form) and a name chosen by Type that string.Format fills into it. Theme dungeon
        /// invites look the name up in the dungeon table, by mode index for NetPyramid and by the
        /// quest dungeon's name key for QuestDungeon. A type not listed leaves the name as "None".
        /// </summary>
        private string GetMessage()
        {
            string MsgFormat = "None";
            if( FormatType.Accept == chatData.FormatType)
            {
                MsgFormat = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Chat_QuickChat_MsgFormat_Accept");
            }
            else
            {
                MsgFormat = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Chat_QuickChat_MsgFormat_Join");
            }
            //퀵 채팅 - 초대말
            string dungeonName = "None";
            if (Type.PartyInvite == chatData.Type)
            {
                if( FormatType.Accept == chatData.FormatType)
                {
                    dungeonName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Chat_QuickChat_MsgFormat2_PartyJoin");
                }
                else
                {
                    dungeonName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Chat_QuickChat_MsgFormat_Party");
                }
            }
            else if (Type.FriendInvite == chatData.Type)
            {
                dungeonName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Chat_QuickChat_MsgFormat_Friend");
            }
            else if (Type.GuildInvite  == chatData.Type)
            {
                dungeonName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Chat_QuickChat_MsgFormat_Guild");
            }
            else if (Type.EliteInvite == chatData.Type)
            {
                dungeonName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Chat_QuickChat_MsgFormat_Elite");
            }
            else if (Type.ExpeditionInvite == chatData.Type)
            {
                dungeonName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Chat_QuickChat_MsgFormat_Expedition");
            }
            else if(Type.ThemaDungeonInvite == chatData.Type)
            {
                if( ThemaDungeonType.NetPyramid == chatData.ThemaDungeonType )
                {
                    var netPyramidThemaDungeon = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex( chatData.ThemaDungeonInvite.DungeonIndex);
                    Logic.NTable.NFlyweight.NThemaDungeon.NetPyramid.ModeElement netPyramidMode = null;
                    netPyramidThemaDungeon.NetPyramid.Flyweight.ModeTree.TryGetValue(chatData.ThemaDungeonInvite.ModeIndex, out netPyramidMode);
                    dungeonName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(netPyramidMode.NameLanguage.Value);
                }
                else if (ThemaDungeonType.QuestDungeon == chatData.ThemaDungeonType)
                {
                    var questThemaDungeon = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex(chatData.ThemaDungeonInvite.DungeonIndex);
                    dungeonName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(questThemaDungeon.QuestDungeon.Flyweight.DungeonName.Value);
                }
            }
            else if(Type.AutomaticJoinPossbleParty == chatData.Type)
            {
                // Replaces the format chosen above, so FormatType has no effect on the message for
                // this type.
                MsgFormat = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Chat_QuickChat_MsgFormat_CheckJoinPossible");
                dungeonName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Chat_QuickChat_MsgFormat_Party");
            }
            // The chosen name goes into the format's first placeholder; for example, a format of
            // "{0} invite" with name X gives "X invite".
            return string.Format( MsgFormat, dungeonName);
        }

        /// <summary>
        /// Returns the party-experience note only for a non-Accept party invite whose PartyFrame is
        /// above zero, picking the on or off text from partyExp. Every other case yields an empty
        /// string, which clears TextExp.
        /// </summary>
        private string GetExp()
        {
            string resultStr = string.Empty;
            if (FormatType.Accept != chatData.FormatType)
            {
                if (Type.PartyInvite == chatData.Type && 0 < chatData.PartyInvite.PartyFrame)
                {
                    if (chatData.PartyInvite.partyExp)
                    {
                        resultStr = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Chat_QuickChat_MsgFormat_PartyJoinExpOn");
                    }
                    else
                    {
                        resultStr = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Chat_QuickChat_MsgFormat_PartyJoinExpOff");
                    }
                }
                else
                {
                    resultStr = string.Empty;
                }
            }
            return resultStr;
        }


        /// <summary>
        /// Entry point for a new invite. The argument itself is not queued; a new ChatData is built
        /// from it, and that instance is what chatData and the button handlers later see.
        /// </summary>
        public void SetEnable(ChatDataTree.ChatData chatData)
        {
            NObject.Field fieldObject = Static.Instance.Field;
            if( true == fieldObject.Chat.Control.ChatObject.activeSelf)
            {
                return;
            }
            //채팅창이 열려있을 때 체크하지 않는다.

            if (false == fieldObject.Chat.Control.IsEnabled())
            {
                fieldObject.Chat.Control.Enable(false);
                fieldObject.Chat.Control.SetEnable();
            }

            QuickChatData quickChatData = new QuickChatData();
            quickChatData.StartTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // With KeepSec at 10, a StartTime of T gives an EndTime of T plus 10 seconds.
            quickChatData.EndTime = quickChatData.StartTime.AddSeconds(KeepSec);
            quickChatData.chatData = new ChatDataTree.ChatData(chatData);

            // When entries are already pending, the new one only joins the queue and the page
            // count is redrawn; the shown entry stays the same.
            if ( 0 != QuickChatQueue.Count)
            {
                //새로 추가
                QuickChatQueue.Enqueue(quickChatData);
                ChangePageInfo();
            }
            else
            {
                //초기 셋팅
                fieldObject.Chat.Control.ChatObject.SetActive(false);

                // The first entry becomes the shown one, restarts the effect clock read by
                // LateUpdate and plays the effect animation, which Callback_Effect hides when it
                // finishes.
                QuickChatQueue.Enqueue(quickChatData);
                this.chatData = quickChatData.chatData;
                StartEffectTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                Effect.gameObject.SetActive(true);
                Effect.PlayAnim("PartyInvite_Eff", this.Callback_Effect);
                // Activating the GameObject is what lets LateUpdate start expiring entries.
                base.gameObject.SetActive(true);
                SelectChatData();
            }
        }
        
        /// <summary>
        /// Moves to the previous entry, wrapping from the first to the last, and does nothing with
        /// one or no entries. The first loop leaves findChatData at the last entry, and the second
        /// overwrites it with each entry until the shown one is reached. With A, B, C showing B the
        /// result is A; showing A, the second loop breaks at once and C remains.
        /// </summary>
        public void Prev()
        {
            if ( 1 >= this.QuickChatQueue.Count)
            {
                return;
            }

            ChatDataTree.ChatData findChatData = null;
            foreach (QuickChatData searchData in this.QuickChatQueue)
            {
                findChatData = searchData.chatData;
            }
            foreach (QuickChatData searchData in this.QuickChatQueue)
            {
                if (this.chatData == searchData.chatData)
                {
                    break;
                }
                findChatData = searchData.chatData;
            }
            this.chatData = findChatData;
            SelectChatData();
        }

        /// <summary>
        /// Moves to the entry after the shown one. When the shown one is last, or not in the queue,
        /// the loop ends without returning and the front entry is taken; with A, B, C showing C the
        /// result is A.
        /// </summary>
        public void Next()
        {
            if (1 >= this.QuickChatQueue.Count)
            {
                return;
            }
            bool frontData = false;
            foreach (QuickChatData searchData in this.QuickChatQueue)
            {
                if (frontData)
                {
                    this.chatData = searchData.chatData;
                    SelectChatData();
                    return;
                }
                if (this.chatData == searchData.chatData)
                {
                    frontData = true;
                }
            }
            QuickChatData quickChatData = this.QuickChatQueue.Peek();
            this.chatData = quickChatData.chatData;
            SelectChatData();
        }

        public void SelectChatData()
        {
            //this.chatData 셋팅 되어 있는 상태.
            string iconName = GetIconName();
            this.IconSprite.SetSprite(iconName, false);

            // The sender label is the name in single quotes, prefixed with the channel when
            // PartyInvite.infraIndex is non-zero; channel 3 gives "Ch.3 'name'". Automatic-join
            // party entries show no sender.
            string sendName = "'" + chatData.Name + "'"; 
            if (0 != chatData.PartyInvite.infraIndex )
            {
                sendName = "Ch." + chatData.PartyInvite.channelIndex + " " + "'" + chatData.Name + "'"; 
            }

            if (Type.AutomaticJoinPossbleParty == chatData.Type)
            {
                sendName = string.Empty;
            }
            this.TextName.SetText(sendName,false);

            string msg = GetMessage();
            this.TextMsg.SetText(msg,false);

            string exp = GetExp();
            this.TextExp.SetText(exp,false);

            // Both handlers receive the shown entry, so Accept and Refuse act on what is on
            // screen.
            Refuse refuse = this.BtnRefuse.Handler as Refuse;
            refuse.SetChatData(chatData);

            Accept accept = this.BtnAccept.Handler as Accept;
            accept.SetChatData(chatData);
            ChangePageInfo();
        }

        /// <summary>
        /// The page number is the 1-based position of chatData in the queue, so the third of five
        /// entries shows "3 / 5". Both arrow buttons are reset to enabled first and turned off only
        /// when there is a single page, which also prepends the bracketed markup prefix to the
        /// label.
        /// </summary>
        public void ChangePageInfo()
        {
            int pageCount = QuickChatQueue.Count;
            int page = 1;
            foreach (QuickChatData searchData in QuickChatQueue)
            {
                if (chatData == searchData.chatData)
                {
                    break;
                }
                ++page;
            }
            string PageStringDisable = string.Empty;
            this.BtnPrev.SetState(true,true);
            this.BtnNext.SetState(true,true);
            if (1 == pageCount)
            {
                PageStringDisable = "[868686]";
                this.BtnPrev.SetState(false,true);
                this.BtnNext.SetState(false,true);
            }
            this.TextPageInfo.SetText( PageStringDisable + page + " / " + pageCount,false);
        }

        /// <summary>
        /// Removes the shown entry, matched by reference, while keeping the order of the others by
        /// copying the survivors into TempQuickChatQueue and back. It then shows the new front, or
        /// closes the pop-up when nothing is left.
        /// </summary>
        public void SubQuickChat()
        {
            //this.QuickChatQueue에서 this.chatData를 우선 제거.
            TempQuickChatQueue.Clear();
            foreach (QuickChatData searchData in QuickChatQueue)
            {
                if (chatData == searchData.chatData)
                {
                    continue;
                }
                TempQuickChatQueue.Enqueue(searchData);
            }
            QuickChatQueue.Clear();
            foreach (QuickChatData searchData in TempQuickChatQueue)
            {
                QuickChatQueue.Enqueue(searchData);
            }

            if (0 < QuickChatQueue.Count)
            {
                QuickChatData quickChatData = QuickChatQueue.Peek();
                chatData = quickChatData.chatData;
                SelectChatData();
            }
            else
            {
                SetDisable();
            }
        }

        /// <summary>
        /// Hides the pop-up and resets its state: it clears the selection and the queue and
        /// detaches the entry from both button handlers. The chat control's OnDisable is called
        /// only when its chat window is not open.
        /// </summary>
        public void SetDisable()
        {
            chatData = null;
            QuickChatQueue.Clear();
            Refuse refuse = this.BtnRefuse.Handler as Refuse;
            refuse.SetChatData(null);
            Accept accept = this.BtnAccept.Handler as Accept;
            accept.SetChatData(null);
            this.QuickChatObject.SetActive(false);
            this.gameObject.SetActive(false);
            NObject.Field fieldObject = Static.Instance.Field;
            if (false == fieldObject.Chat.Control.ChatObject.activeSelf)
            {
                fieldObject.Chat.Control.OnDisable();
            }
        }
        

        /// <summary>
        /// Runs each frame. It first reveals QuickChatObject once more than 100 ms (Ticks / 10000
        /// gives milliseconds) have passed since StartEffectTime, then expires entries from the
        /// front of the queue.
        /// </summary>
        private void LateUpdate()
        {
            DateTime localTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            TimeSpan durationEffect = localTime - StartEffectTime;
            if (100 < durationEffect.Ticks / 10000)
            {
                this.QuickChatObject.SetActive(true);
            }
            if (!this.gameObject.activeInHierarchy)
            {
                return;
            }
            bool selectCheck = false;
            int QuickChatJointCount = QuickChatQueue.Count;
            // The loop looks only at the front: an expired front is dequeued and the count
            // refreshed, and the first unexpired front ends the loop. selectCheck records that the
            // shown entry was met at the front; if that entry expired, chatData moves to the new
            // front, and SelectChatData redraws once an unexpired front is reached. With A shown
            // (ending at T+10s) and B (ending at T+12s), at T+11s A is dropped and B becomes
            // chatData and is drawn. A shown entry sitting at an unexpired front is redrawn every
            // frame.
            while (0 != QuickChatJointCount)
            { 
                QuickChatData quickChatData = QuickChatQueue.Peek();
                if (this.chatData == quickChatData.chatData)
                {
                    selectCheck = true;
                }
                if (quickChatData.EndTime < Swift.Infra.Clock.Static.ServerTime.LocalTime())
                {
                    QuickChatQueue.Dequeue();
                    QuickChatJointCount = QuickChatQueue.Count;
                    if (selectCheck && QuickChatJointCount > 0)
                    {
                        quickChatData = QuickChatQueue.Peek();
                        chatData = quickChatData.chatData;
                    }
                    continue;
                }
                else
                {
                    if (selectCheck && QuickChatJointCount > 0)
                    {
                        SelectChatData();
                    }
                    break;
                }
            }
            // An empty queue closes the pop-up, including when the loop has just dequeued the last
            // entry.
            if (0 >= QuickChatQueue.Count)
            {
                SetDisable();
            }
        }

        /// <summary>
        /// Hides the effect object when the animation reports Finish; other states are ignored.
        /// </summary>
        private void Callback_Effect(UIBase.NComponent.CUIPackedSprite.EAnimState state)
        {
            if (state == UIBase.NComponent.CUIPackedSprite.EAnimState.Finish)
            {
                Effect.gameObject.SetActive(false);
            }
        }

    }
}
