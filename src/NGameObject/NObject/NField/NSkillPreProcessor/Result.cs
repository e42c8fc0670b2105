/*
 * Holds the working state of one attack result during skill preprocessing: attacker, skill state,
 * result table entry and target. It also keeps lists of hit agents, contacts and suspects filled
 * by callers, plus hit counters. Contact sorts by tick and then agent handle. Suspect keeps a
 * doubly linked list of candidate agents. Its Data comparers order candidates by distance,
 * ascending or descending. Nodes are removed one at a time with Unlink, which counts each removal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BinaryHitOffsetElement = Logic.NTable.NSubFlyweight.Actor.BinaryFlyweight.BinaryHitOffsetElement;
using Logic.NFeature;
using Logic.NFeature.NResult;

namespace NGameObject.NObject.NField.NSkillPreProcessor
{
    public class Result
    {
        public IAgent attacker;
        public Skill.State skillState;
        public Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight flyweight;
        public Target target;

        public Result()
        {
            // The lists are created once here and their setters are private, so the references
            // stay fixed while their contents stay open to callers.
            HitAgentList = new List<AgentInfo>();
            ContactList = new List<Contact>();
            SuspectManager = new List<Suspect>();
        }
		
		// 取得した値
		public List<AgentInfo> HitAgentList { get; private set; }
		public List<Contact> ContactList { get; private set; }
		public List<Suspect> SuspectManager { get; private set; }
		
		// 使用した値.
		public int AttackHitCount { get; set; }
		public ulong LastAttackHitTick { get; set; }

        public class Hit
        {
            public ulong tick;
            public Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command flyweight;
			public Result result;
        }
		
        public class LimitedAttackShot
        {
            public ulong fromTick;
            public ulong endTick;
            public Result fromResult;
            public Target target;
            public Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight flyweight;
            public int limitHitCount;

            public int fromX;
            public int fromY;
            public int toX;
            public int toY;

            // effect系は、必要であれば参照
            public ushort shotEffect;
            public ushort resultEffect;

            // エフェクトハンドル等、必要であれば参照
            public uint markerHandle;
        }
        public class Contact
        {
            public ulong tick;
            public IAgent agent;
            public BinaryHitOffsetElement hitOffset;

            public class Comparer : IComparer<Contact>
            {
                /// <summary>
                /// Orders by tick ascending, then by agent handle ascending, so equal ticks still
                /// sort the same way every time. For example, tick 5 with handle 2 against tick 5
                /// with handle 7 gives -1. It returns 0 only when both tick and handle match.
                /// </summary>
                public int Compare(Contact left, Contact right)
                {
                    if (left.tick > right.tick) return 1;
                    if (left.tick < right.tick) return -1;

                    if (left.agent.Handle > right.agent.Handle) return 1;
                    if (left.agent.Handle < right.agent.Handle) return -1;

                    return 0;
                }
            }
		
        }
        // 当たり判定を取った相手の一覧
        public class AgentInfo
        {
            public AgentInfo(IAgent agent, BinaryHitOffsetElement hitOffset)
            {
                this.agent = agent;
                this.hitOffset = hitOffset;
            }
            public IAgent agent;
            public BinaryHitOffsetElement hitOffset;
        }
        // ターゲット外の攻撃判定(任意攻撃側のケア)
        public class Suspect
        {
            public Suspect(Vector3 position, bool direction)
            {
                this.position = position;
                this.direction = direction;
                // tail is left at its default of null, consistent with the empty head.
                head = null;
                popCount = 0;
            }

            public Vector3 position { get; private set; }
            public bool direction { get; private set; }
            public Node head { get; set; }
            public Node tail { get; set; }
            public int popCount { get; private set; }
			
            public class Data
            {
                public int distance;
                public IAgent agent;
                public BinaryHitOffsetElement hitOffset;

                public class Comparer : IComparer<Data>
                {
                    /// <summary>
                    /// Ascending by distance, with ties broken by ascending agent handle.
                    /// </summary>
                    public int Compare(Data left, Data right)
                    {
                        if (left.distance > right.distance)
                            return 1;
                        if (left.distance < right.distance)
                            return -1;

                        if (left.agent.Handle > right.agent.Handle)
                            return 1;
                        if (left.agent.Handle < right.agent.Handle)
                            return -1;

                        return 0;
                    }
                }
                
                public class RevertComparer : IComparer<Data>
                {
                    /// <summary>
                    /// Exact mirror of Comparer. For example, distance 3 against 8 gives 1, so the
                    /// farther candidate sorts first; equal distances put the higher handle first.
                    /// </summary>
                    public int Compare(Data left, Data right)
                    {
                        if (left.distance > right.distance)
                            return -1;
                        if (left.distance < right.distance)
                            return 1;

                        if (left.agent.Handle > right.agent.Handle)
                            return -1;
                        if (left.agent.Handle < right.agent.Handle)
                            return 1;

                        return 0;
                    }
                }
            }

            public class Node
            {
                public Node Prev;
                public Node Next;
                public Data data;
            }

            /// <summary>
            /// Appends in constant time. When head is null the new node becomes both head and tail.
            /// </summary>
            public void PutTail(Data data)
            {
                Node node = new Node();
                node.data = data;
                if (head == null)
                {
                    head = node;
                    tail = node;
                    return;
                }
                node.Prev = tail;
                tail.Next = node;
                tail = node;
            }

            /// <summary>
            /// For a list A-B-C, unlinking B links A to C, returns C so a loop can continue from
            /// it, and adds 1 to popCount. The removed node keeps its own Prev and Next, and the
            /// code does not check which list owns the node.
            /// </summary>
            public Node Unlink(Node node)
            {
                if (node.Prev != null)
                    node.Prev.Next = node.Next;
                if (node.Next != null)
                    node.Next.Prev = node.Prev;

                if (tail == node)
                    tail = node.Prev;
                if (head == node)
                    head = node.Next;

                ++popCount;

                return node.Next;
            }

            /// <summary>
            /// Drops both ends at once without visiting the nodes, and resets the removal count.
            /// </summary>
            public void Clear()
            {
                head = null;
                tail = null;
                popCount = 0;
            }
        }
    }
}
