/*
 * Describes where and whom an attack hits: integer positions, agents each with an optional hit
 * offset, a front width and a vertical up/down setting, plus where the attacker stands. The two
 * lists are borrowed lazily from a shared pool on first access and handed back by Dispose.
 * Serialize and Deserialize share one binary layout: position count and pairs, agent count and
 * handles with offset bytes, front width, then the vertical flags.
 */
using NBase.NObject;
using Swift.Infra;
using Swift.Infra.IO;
using System.Collections.Generic;
using UnityEngine;
using Key = Logic.NTable.NSubFlyweight.Actor.BinaryFlyweight.BinaryHitOffsetElement;

namespace Logic.NFeature.NResult
{
    public struct Target
    {
        public struct Position
        {
            public int X;
            public int Y;

            public Position(int x, int y) { this.X = x; this.Y = y; }
            /// <summary>
            /// Float coordinates are truncated toward zero, so (2.9, -1.7) becomes (2, -1).
            /// </summary>
            public Position(float x, float y) { this.X = (int)x; this.Y = (int)y; }
        }

        public struct AgentInfo
        {
            public IAgent agent;
            public Key hitOffset;

            public AgentInfo(IAgent agent, Key hitOffset) { this.agent = agent; this.hitOffset = hitOffset; }
        }

        public struct TVertical
        {
            public bool use;
            public bool up;
            public TVertical(bool use, bool up) { this.use = use; this.up = up; }
        }

        public Vector3 AttackerPosition;
        public bool AttackerDirection;
        public float AttackAnimAngle;

        private List<Position> positionList;

        /// <summary>
        /// Because Target is a struct, the lazily captured list is stored in whichever copy the
        /// getter runs on. Touching the property on a temporary copy captures a pooled list the
        /// original never sees.
        /// </summary>
        public List<Position> PositionList { get { if (null == positionList) positionList = NBase.NObject.SimplePool<List<Position>>.Capture(); return positionList; } }

        private List<AgentInfo> agentList;

        public List<AgentInfo> AgentList { get { if (null == agentList) agentList = NBase.NObject.SimplePool<List<AgentInfo>>.Capture(); return agentList; } }

        private int frontMaxWidth;

        public int FrontMaxWidth { get { return frontMaxWidth; } set { frontMaxWidth = value; } }

        private TVertical vertical;

        public TVertical Vertical { get { return vertical; } set { vertical = value; } }

        public NTable.NFlyweight.NBattle.Target.Flyweight Flyweight { get; set; }

        /// <summary>
        /// Clears each list before returning it to the pool, then nulls the field so the next
        /// access captures a fresh one. Calling Dispose on a copy releases lists that other copies
        /// still reference.
        /// </summary>
        public void Dispose()
        {
            Flyweight = null;

            if (null != agentList) { agentList.Clear(); NBase.NObject.SimplePool<List<AgentInfo>>.Release(agentList); agentList = null; }

            if (null != positionList) { positionList.Clear(); NBase.NObject.SimplePool<List<Position>>.Release(positionList); positionList = null; }
        }

        public void Serialize(AWriter writer)
        {
            {
                // Counts are sent as a single byte, so each list must hold at most 255 entries for
                // the count to match the elements written after it.
                byte countOfPosition = (byte)PositionList.Count; writer.Write(countOfPosition);

                foreach (Position element in PositionList)
                {
                    writer.Write(element.X);
                    writer.Write(element.Y);
                }
            }

            {
                byte countOfAgent = (byte)AgentList.Count; writer.Write(countOfAgent);

                foreach (AgentInfo element in AgentList)
                {
                    uint agentHandle = element.agent.Handle; writer.Write(agentHandle);
                    // The offset byte follows the handle only when this agent carries a hit
                    // offset.
                    if (element.hitOffset != null)
                    {
                        byte index = element.hitOffset.offset; writer.Write(index);
                    }
                }
            }

            {
                int FrontMaxWidth = frontMaxWidth; writer.Write(FrontMaxWidth);
            }

            {
                bool use = vertical.use; writer.Write(use);
                if (use)
                {
                    bool up = vertical.up; writer.Write(up);
                }
            }
        }

        /// <summary>
        /// Elements are appended to whatever the lists already hold, so a reused Target needs
        /// Dispose first to start empty.
        /// </summary>
        public void Deserialize(AReader reader)
        {
            {
                byte countOfPosition; Trace.Assert(reader.Read(out countOfPosition));

                for (byte indexOfPosition = 0; indexOfPosition < countOfPosition; indexOfPosition++)
                {
                    Position element = new Position();

                    Trace.Assert(reader.Read(out element.X));
                    Trace.Assert(reader.Read(out element.Y));

                    PositionList.Add(element);
                }
            }

            {
                byte countOfAgent; Trace.Assert(reader.Read(out countOfAgent));

                for (byte indexOfAgent = 0; indexOfAgent < countOfAgent; indexOfAgent++)
                {
                    uint agentHandle; Trace.Assert(reader.Read(out agentHandle));

                    AgentInfo element = new AgentInfo();

                    // The local user is matched by handle first; every other handle is looked up
                    // in the agent container.
                    if (agentHandle == Logic.Static.Entity.User.Handle) { element.agent = Logic.Static.Entity.User; }
                    else element.agent = NFeature.NAgent.Static.Container.Search(agentHandle);

                    // An agent that cannot be resolved is dropped and no entry is added for it.
                    if (null == element.agent) continue;

                    // The offset byte is read only when the resolved agent's actor table lists hit
                    // offsets. An index at or past that count drops the agent, and a key is
                    // matched by its offset value, not by its list position.
                    if (0 < element.agent.Property.Actor.Flyweight.HitOffset.Count)
                    {
                        byte index; Trace.Assert(reader.Read(out index));

                        if (index >= element.agent.Property.Actor.Flyweight.HitOffset.Count) continue;

                        foreach (Key key in element.agent.Property.Actor.Flyweight.HitOffset) { if (key.offset == index) { element.hitOffset = key; break; } }
                    }

                    AgentList.Add(element);
                }
            }

            {
                int FrontMaxWidth; Trace.Assert(reader.Read(out FrontMaxWidth)); this.frontMaxWidth = FrontMaxWidth;
            }                
            {
                bool upEnable;
                reader.Read(out upEnable);

                // When the use flag is false, the up flag is not read and vertical keeps whatever
                // values it had before.
                if (upEnable)
                {
                    vertical.use = upEnable;

                    bool up;
                    reader.Read(out up);
                    vertical.up = up;
                }
            }
        }
    }
}
