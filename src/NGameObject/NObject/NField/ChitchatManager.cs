/*
 * Schedules random speech bubbles for agents whose dummy data has chitchat entries. Regist picks a
 * first line by weighted frequency and files it in activeChatTree under a randomized due tick,
 * while registTree remembers that tick per handle so Unregist can find and remove it. Update,
 * throttled to one pass per 500 ticks, walks the sorted tree up to the current tick, shows due
 * bubbles and queues each due agent's next line in reserveList through ReserveChitchat. After the
 * due buckets are removed, those reservations move into the tree; reserveList and removeList are
 * filled and emptied within one Update call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Swift.Infra;
using NGameProcess.NField;

namespace NGameObject.NObject.NField
{
    public class ChitchatManager
    {
        //NetId가 키값이다.
        private Dictionary<uint, RegistData> registTree;
        //현재 시간, 토막말, agent
        private SortedDictionary<ulong, Dictionary<uint, ChatData>> activeChatTree;
        //1개 이상 있을수 있으므로 나중에
        private List<ReserveData> reserveList;
        /// <summary>
        /// Due ticks collected during Update's walk and removed afterwards, because a
        /// SortedDictionary cannot be changed while it is enumerated.
        /// </summary>
        private List<ulong> removeList;
        /// <summary>
        /// Update returns at once before this tick; it starts at 0, so the first call runs, and
        /// Clear leaves it unchanged.
        /// </summary>
        private ulong nextUpdate;

        public ChitchatManager()
        {
            this.registTree = new Dictionary<uint, RegistData>();
            this.activeChatTree = new SortedDictionary<ulong, Dictionary<uint, ChatData>>();
            this.reserveList = new List<ReserveData>();
            this.removeList = new List<ulong>();
        }

        /// <summary>
        /// The agent must not already be registered: the tick bucket and registTree both use Add,
        /// which throws on a duplicate handle. Agents without a dummy, without chitchat entries or
        /// with a zero total frequency are ignored.
        /// </summary>
        public void Regist(Agent agent)
        {
            if (null == agent.LogicAgent.Property.Dummy)
            {
                return;
            }

            ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight = agent.LogicAgent.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
            //데이터 체그...
            if (0 == dummyFlyweight.ChitchatData.FlyweightList.Count || 0 == dummyFlyweight.ChitchatData.TotalFrequency)
            {
                return;
            }

            //토막말 후보 뽑기
            ClientLogic.Table.NFlyweight.NMessage.Chitchat.Flyweight usedFlyweight = null;
            // Weighted pick: the draw is reduced by each positive frequency until it falls below
            // one. With frequencies 3 and 5 the draw comes from Random.Range(0, 7), so 0 to 6, as
            // the int overload excludes its upper bound; a draw of 4 passes the first entry (4 >=
            // 3, leaving 1) and selects the second (1 < 5).
            int totalFrequency = UnityEngine.Random.Range(0, dummyFlyweight.ChitchatData.TotalFrequency - 1);
            foreach (ClientLogic.Table.NFlyweight.NMessage.Chitchat.Flyweight chatFlyweight in dummyFlyweight.ChitchatData.FlyweightList)
            {
                if(0 >= chatFlyweight.Frequency.Value)
                {
                    continue;
                }

                //토막말 결정...
                if (totalFrequency < chatFlyweight.Frequency.Value)
                {
                    usedFlyweight = chatFlyweight;
                    break;
                }

                totalFrequency -= chatFlyweight.Frequency.Value;
            }

            Trace.Assert(null != usedFlyweight);
            //토막말 시간 랜덤화
            ulong currentTick = (ulong)Swift.Infra.Clock.Ticker.TickCount;
            // The first line is due after a random part of its IntervalTime, which spreads agents
            // registered together over different ticks; agents landing on the same tick share one
            // bucket.
            currentTick += (ulong)UnityEngine.Random.Range(0, usedFlyweight.IntervalTime.Value);

            Dictionary<uint, ChatData> activeChatList = null;
            this.activeChatTree.TryGetValue(currentTick, out activeChatList);
            if(null == activeChatList)
            {
                activeChatList = new Dictionary<uint, ChatData>();
                this.activeChatTree.Add(currentTick, activeChatList);
            }

            ChatData data;
            data.agent = agent;
            data.flyweight = usedFlyweight;
            activeChatList.Add(agent.LogicAgent.Handle, data);

            RegistData registData = new RegistData();
            registData.agent = agent;
            registData.chatTick = currentTick;
            this.registTree.Add(agent.LogicAgent.Handle, registData);
        }

        /// <summary>
        /// Uses the same guards as Regist, so agents Regist skipped are skipped here; removes the
        /// registration and the scheduled chat, dropping the bucket once it is empty.
        /// </summary>
        public void Unregist(Agent agent)
        {
            if (null == agent.LogicAgent.Property.Dummy)
            {
                return;
            }

            ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight = agent.LogicAgent.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
            if (0 == dummyFlyweight.ChitchatData.FlyweightList.Count || 0 == dummyFlyweight.ChitchatData.TotalFrequency)
            {
                return;
            }

            RegistData registData = null;
            bool result = this.registTree.TryGetValue(agent.LogicAgent.Handle, out registData);
            if(false == result)
            {
                return;
            }
            this.registTree.Remove(agent.LogicAgent.Handle);

            Dictionary<uint, ChatData> activeChatList = null;
            if(false == this.activeChatTree.TryGetValue(registData.chatTick, out activeChatList))
            {
                return;
            }

            activeChatList.Remove(agent.LogicAgent.Handle);
            if(0 == activeChatList.Count)
            {
                this.activeChatTree.Remove(registData.chatTick);
            }
        }

        // 토막말 처리
        public void Update()
        {
            ulong currentTick = (ulong)Swift.Infra.Clock.Ticker.TickCount;
            if (currentTick < this.nextUpdate)
            {
                return;
            }

            // Throttle: at most one pass per 500 ticks of the Swift ticker.
            this.nextUpdate = currentTick + 500;
            // Buckets come in ascending tick order, so the walk stops at the first bucket still in
            // the future.
            foreach (KeyValuePair<ulong, Dictionary<uint, ChatData>> reserveData in this.activeChatTree)
            {
                if (currentTick < reserveData.Key)
                {
                    break;
                }

                this.removeList.Add(reserveData.Key);

                foreach (KeyValuePair<uint, ChatData> reservedChat in reserveData.Value)
                {
                    // An agent whose logic or game object is gone is skipped without being
                    // rescheduled, so it stops chatting.
                    if (null == reservedChat.Value.agent.LogicAgent || null == reservedChat.Value.agent.gameObject )
                    {
                        Debug.Log("NullReference Agent ChitChatManager");
                        continue;
                    }

                    // Rescheduling comes before the visibility checks, so inactive or hidden
                    // agents and agents showing a quest balloon still get their next line queued
                    // even though no bubble appears now.
                    this.ReserveChitchat(reservedChat.Value.agent, reservedChat.Value.flyweight);

                    if (false == reservedChat.Value.agent.gameObject.activeInHierarchy)
                    {
                        continue;
                    }

                    // 꺼져 있으면 말풍선 안뛰움
                    if (false == reservedChat.Value.agent.Resource.activeInHierarchy)
                    {
                        continue;
                    }

                    if(null != reservedChat.Value.agent.QuestBalloon)
                    {
                        if(true == reservedChat.Value.agent.QuestBalloon.gameObject.activeInHierarchy)
                        {
                            continue;
                        }
                    }

                    string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(reservedChat.Value.flyweight.Message.Value);
                    // ShowTime is divided by 1000 before being passed as the bubble duration, e.g.
                    // 3000 gives 3.
                    float showTime = reservedChat.Value.flyweight.ShowTime.Value / 1000;

                    NGameProcess.NField.NFunction.NChat.Chat.ShowBubble(reservedChat.Value.agent, message, showTime);
                }
                // Emptied here; the bucket itself is removed after the walk through removeList.
                reserveData.Value.Clear();
            }

            foreach (ulong tick in this.removeList)
            {
                this.activeChatTree.Remove(tick);
            }
            this.removeList.Clear();

            // Reservations enter the tree only now, after the walk, and registTree's chatTick
            // moves to the new tick so Unregist looks in the right bucket.
            foreach (ReserveData data in this.reserveList)
            {
                Dictionary<uint, ChatData> activeChatList = null;
                this.activeChatTree.TryGetValue(data.chatTick, out activeChatList);
                if (null == activeChatList)
                {
                    activeChatList = new Dictionary<uint, ChatData>();
                    this.activeChatTree.Add(data.chatTick, activeChatList);
                }

                ChatData chatData;
                chatData.agent = data.agent;
                chatData.flyweight = data.flyweight;
                activeChatList.Add(data.agent.LogicAgent.Handle, chatData);

                RegistData registData = null;
                this.registTree.TryGetValue(data.agent.LogicAgent.Handle, out registData);
                registData.chatTick = data.chatTick;
            }
            this.reserveList.Clear();
        }

        /// <summary>
        /// Picks the next line by weighted frequency while excluding prevFlyweight: its weight is
        /// taken out of the draw range and it is skipped in the walk. When nothing is chosen, for
        /// example when prevFlyweight is the only positive entry, the same line is reused. The
        /// result goes to reserveList because Update is still enumerating activeChatTree, due after
        /// the full IntervalTime without the random part Regist uses.
        /// </summary>
        private void ReserveChitchat(Agent agent, ClientLogic.Table.NFlyweight.NMessage.Chitchat.Flyweight prevFlyweight)
        {
            ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight = agent.LogicAgent.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;

            //토막말 후보 뽑기
            ClientLogic.Table.NFlyweight.NMessage.Chitchat.Flyweight nextFlyweight = null;
            int totalFrequency = UnityEngine.Random.Range(0, dummyFlyweight.ChitchatData.TotalFrequency - prevFlyweight.Frequency.Value - 1);
            foreach (ClientLogic.Table.NFlyweight.NMessage.Chitchat.Flyweight chatFlyweight in dummyFlyweight.ChitchatData.FlyweightList)
            {
                if (0 >= chatFlyweight.Frequency.Value || prevFlyweight == chatFlyweight)
                {
                    continue;
                }

                //토막말 결정...
                if (totalFrequency < chatFlyweight.Frequency.Value)
                {
                    nextFlyweight = chatFlyweight;
                    break;
                }

                totalFrequency -= chatFlyweight.Frequency.Value;
            }

            if(null == nextFlyweight)
            {
                nextFlyweight = prevFlyweight;
            }

            //토막말 예약
            ulong currentTick = (ulong)Swift.Infra.Clock.Ticker.TickCount + (ulong)nextFlyweight.IntervalTime.Value;
            ReserveData reserveData;
            reserveData.chatTick = currentTick;
            reserveData.agent = agent;
            reserveData.flyweight = nextFlyweight;
            this.reserveList.Add(reserveData);
        }

        //agent를 날려야 토막말이 재생 안되는데... 이펙트가 없으니.... 로그인 하자마자 없어져 버린다.
        public void Clear()
        {
            // Drops every registration and every scheduled or queued chat.
            this.registTree.Clear();
            this.activeChatTree.Clear();
            this.reserveList.Clear();
            this.removeList.Clear();
        }

        /// <summary>
        /// A class, so the instance fetched from registTree in Update is changed in place.
        /// </summary>
        private class RegistData
        {
            public ulong chatTick;
            public Agent agent;
        }

        private struct ChatData
        {
            public Agent agent;
            public ClientLogic.Table.NFlyweight.NMessage.Chitchat.Flyweight flyweight;
        }

        private struct ReserveData
        {
            public ulong chatTick;
            public Agent agent;
            public ClientLogic.Table.NFlyweight.NMessage.Chitchat.Flyweight flyweight;
        }
    }
}
