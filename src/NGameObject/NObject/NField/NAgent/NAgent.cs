// .NET
using System;
using System.Collections.Generic;
using System.Linq;

// UnityEngine
using UnityEngine;

// Logic
using Logic.NConfig;
using Logic.NFeature;
using Logic.NFeature.NProperty;
using Logic.NFeature.NProperty.NAction;
using Logic.NFeature.NProperty.NAction.NBase;
using Logic.NFeature.NProperty.NAction.NExtra;
using Logic.NFeature.NProperty.NAction.NJump;
using Logic.NTable;
using Logic.NTable.NFlyweight.NDummy;
using BuffFlyweight = Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight;

// Client

// NBase
using NBase.NObject;
using NBase.NObject.NFlyweight;
using NBase.NProcess;

// NGameObject
using NGameObject.NObject.NCreature;
using NGameObject.NObject.NField;

namespace NGameObject.NObject.NField.NAgent
{
    /// <summary>
    /// Pooled per-agent action state. It holds the physics walker and a TStock with the current
    /// base, extra, jump and terrain actions. Create takes an instance from SimplePool and binds it
    /// to an agent, and Dispose returns the walker, the stock and the Action itself to their pools.
    /// </summary>
    public class Action
    {
        /// <summary>
        /// One slot per kind of action. Each setter calls Destroy on the action it replaces, so
        /// assigning a new action or null ends the old one.
        /// </summary>
        public class TStock
        {
            private IBase _base;
            private IExtra _extra;
            private IJump _jump;
            private Logic.NFeature.NProperty.NAction.Terrain _terrain;

            /// <summary>
            /// The updaters are plain fields. Dispose clears them but never destroys them.
            /// </summary>
            public IUpdater BaseUpdater;
            public IUpdater ExtraUpdater;
            public IUpdater JumpUpdater;

            public IBase Base
            {
                get
                {
                    return _base;
                }
                set
                {
                    if (null != _base)
                    {
                        _base.Destroy();
                    }

                    _base = value;
                }
            }

            public IExtra Extra
            {
                get
                {
                    return _extra;
                }
                set
                {
                    if (null != _extra)
                    {
                        _extra.Destroy();
                    }

                    _extra = value;
                }
            }

            public IJump Jump
            {
                get
                {
                    return _jump;
                }
                set
                {
                    if (null != _jump)
                    {
                        _jump.Destroy();
                    }

                    _jump = value;
                }
            }

            public Logic.NFeature.NProperty.NAction.Terrain Terrain
            {
                get
                {
                    return _terrain;
                }
                set
                {
                    if (null != _terrain)
                    {
                        _terrain.Destroy();
                    }

                    _terrain = value;
                }
            }

            public static TStock Capture()
            {
                // The instance comes from SimplePool as it is. Stocks released through Dispose
                // come back with every slot and updater cleared.
                TStock stock = SimplePool<TStock>.Capture();

                return stock;
            }

            /// <summary>
            /// Setting each slot to null goes through its setter and so destroys the held action.
            /// After the stock is released to the pool it must not be used again.
            /// </summary>
            public void Dispose()
            {
                if(null != Base)
                {
                    Base = null;
                }

                if(null != Extra)
                {
                    Extra = null;
                }
                
                if(null != Jump)
                {
                    Jump = null;
                }

                if(null != Terrain)
                {
                    Terrain = null;
                }

                BaseUpdater = null;
                ExtraUpdater = null;
                JumpUpdater = null;

                SimplePool<TStock>.Release(this);
            }
        }
 
        private Agent agent;
        /// <summary>
        /// Reset to 0 by Dispose.
        /// </summary>
        public int InterpolateDiffY { get; set; }
        public TStock Stock { get; set; }
        public NPhysics.NMatrix.Walker Walker { get; set; }
        private ulong lastUpdateTick;
        /// <summary>
        /// Backed by lastUpdateTick; Dispose resets it to 0.
        /// </summary>
        public ulong LastUpdateTick { get { return lastUpdateTick; } set { lastUpdateTick = value; } }
        public ulong ChangeTargetTick { get; set; }
        public bool ChangeTargetDirection { get; set; }
        public bool IsOnDownTerrain { get; set; }
        public bool IsEnter { get; set; }

        // 사망
        public bool IsDead
        {
            // Extra type 2 marks death, the same check DeadTick uses before it casts to Dead.
            get 
            {
                if (null == Stock.Extra)
                    return false;

                if (2 == Stock.Extra.Type)
                    return true;

                return false;
            }
        }

        // 리젠
        public bool IsRegen
        {
            // Base type 1 is treated as Stand. The agent counts as regenerating only while that
            // stand uses the configured Regen motion.
            get
            {
                if (null == Stock.Base)
                    return false;

                if (1 != Stock.Base.Type)
                    return false;  

                Stand stand = Stock.Base as Stand;
                if (Logic.NConfig.Static.StandAction.Regen != stand.MotionIndex)
                    return false;

                return true;
            }
        }

        // 체력을 모두 소진하여 사망한 시간
        public ulong DeadTick
        {
            // Gives the Dead action's FromTick, or 0 when the agent isn't dead.
            get
            {
                if (null != Stock.Extra && 2 == Stock.Extra.Type)
                {
                    Dead dead = Stock.Extra as Dead;
                    return dead.FromTick;
                }

                return 0L;
            }
        }

        /// <summary>
        /// An empty base slot reports 1, the same value a type 1 action would report. JumpType and
        /// ExtraType do the same.
        /// </summary>
        public byte BaseType
        {
            get
            {
                if (null == Stock.Base)
                    return 1;

                return Stock.Base.Type;
            }
        }

        public byte JumpType
        {
            get
            {
                if (null == Stock.Jump)
                    return 1;

                return Stock.Jump.Type;
            }
        }

        public byte ExtraType
        {
            get
            {
                if (null == Stock.Extra)
                    return 1;

                return Stock.Extra.Type;
            }
        }

        public bool BaseDirection
        {
            get 
            {
                if (null == Stock.Base)
                    return false;

                return Stock.Base.Direction;
            }
        }

        /// <summary>
        /// A dummy's LockRotation, when set, overrides the base action's look direction. The
        /// monster check comes first, then the NPC check. An empty base slot always gives false,
        /// before any LockRotation is checked.
        /// </summary>
        public bool LookDirection
        {
            get 
            {
                if (null == Stock.Base)
                    return false;

                if (null != agent.LogicAgent.Property.Dummy)
                {
                    if (agent.LogicAgent.Property.Dummy.Flyweight.Type is NGameProcess.NField.NFunction.NStrategy.NDummyType.Monster
                        && false == agent.LogicAgent.Property.Dummy.Flyweight.Monster.LockRotation.Null)
                    {
                        return agent.LogicAgent.Property.Dummy.Flyweight.Monster.LockRotation.Direction;
                    }

                    if (agent.LogicAgent.Property.Dummy.Flyweight.Type is NGameProcess.NField.NFunction.NStrategy.NDummyType.NPC
                        && false == agent.LogicAgent.Property.Dummy.Flyweight.Npc.LockRotation.Null)
                    {
                        return agent.LogicAgent.Property.Dummy.Flyweight.Npc.LockRotation.Direction;
                    }
                }

                return Stock.Base.LookDirection;
            }
        }

        /// <summary>
        /// Extra type 4 marks riding. IsFly uses the same value 4 for the jump slot.
        /// </summary>
        public bool IsRide
        {
            get
            {
                if (null == Stock.Extra
                    || Stock.Extra.Type != 4)
                    return false;

                return true;
            }
        }

        public bool IsFly
        {
            get
            {
                if (null == Stock.Jump
                    || Stock.Jump.Type != 4)
                    return false;

                return true;
            }
        }

		public bool IsJumping
		{
			get
			{
                if (null == Stock.Jump)
                    return false;

                return Stock.Jump.IsJumping;
			}
		}

        public Action()
        {
        }

        /// <summary>
        /// Takes an Action from the pool and runs Init, so the walker and the stock exist before
        /// any property reads Stock.
        /// </summary>
        public static Action Create(Agent agent)
        {
            Action action = SimplePool<Action>.Capture();
            action.Init(agent);
            return action;
        }

        /// <summary>
        /// The walker and the stock go back to their own pools before the fields are reset and the
        /// Action is released. Calling Dispose again would find Walker and Stock null.
        /// </summary>
        public void Dispose()
        {
            // 물리 충돌 처리
            Walker.Dispose();
            Walker = null;

            // 액션 처리 리소스 해제
            Stock.Dispose();
            Stock = null;

            agent = null;

            InterpolateDiffY = 0;

            IsEnter = false;

            lastUpdateTick = 0L;
            LastUpdateTick = 0L;

            ChangeTargetTick = 0L;
            ChangeTargetDirection = false;

            IsOnDownTerrain = false;
            
            SimplePool<Action>.Release(this);
        }

        public void Init(Agent agent)
        {
            // Init must run before any property or Set method, since they all read Stock.
            this.agent = agent;

            // 물리 충돌 처리
            Walker = NPhysics.NMatrix.Walker.Capture();

            // 액션 처리 리소스 생성
            Stock = TStock.Capture();

            IsEnter = false;
        }

        // base
        public void SetBase(Logic.NFeature.NProperty.NAction.IBase stock, IUpdater updater)
        {
            // Assigning through Stock.Base destroys the previous base action. The updater is just
            // replaced.
            Stock.Base = stock;
            Stock.BaseUpdater = updater;
        }

        // extra
        public void SetExtra(Logic.NFeature.NProperty.NAction.IExtra stock, IUpdater updater)
        {
            // Same as SetBase, for the extra slot.
            Stock.Extra = stock;
            Stock.ExtraUpdater = updater;
        }

        // jump
        public void SetJump(Logic.NFeature.NProperty.NAction.IJump stock, IUpdater updater)
        {
            // Same as SetBase, for the jump slot.
            Stock.Jump = stock;
            Stock.JumpUpdater = updater;
        }
    }
    
    /// <summary>
    /// Remembers the last announce font and the real time it was captured, so a new announcement
    /// can tell whether it falls within the stacking window.
    /// </summary>
    public class AnnounceFont
    {
        private NAnnounceFontManager.AnnounceFont lastFont;
        public NAnnounceFontManager.AnnounceFont LastFont { get { return lastFont; } }
        private float lastTime;
        private float stackTime;

        /// <summary>
        /// 갱신되는 시간을 말한다.
        /// </summary>
        /// <param name="stackTime">초 단위</param>
        public AnnounceFont(float stackTime)
        {
            this.stackTime = stackTime;
        }

        /// <summary>
        /// True while a font has been captured and no more than stackTime seconds have passed. With
        /// stackTime 0.5 and a capture at 10.0, the result is true at 10.4 and at exactly 10.5, and
        /// false at 10.6.
        /// </summary>
        public bool IsStackPosition()
        {
            if (null == lastFont)
                return false;

            if (Time.realtimeSinceStartup - lastTime > stackTime)
                return false;

            return true;
        }

        public void Capture(NAnnounceFontManager.AnnounceFont font)
        {
            lastFont = font;
            lastTime = Time.realtimeSinceStartup;
        }
    }

    public class BaseServant
    {
        public bool ResetPosition { get; set; }
        public Agent ServantAgent { get; private set; }
        public Agent MasterAgent { get; private set; }
        public float UpdateAccum { get; set; }
        public float DelaySec { get; set; }
        public Vector3 MasterBaseOffset { get; set; }

        public BaseServant()
        {

        }

        /// <summary>
        /// Binds the master and servant and zeroes both timers and the offset. ResetPosition is set
        /// so the servant's position is treated as needing a reset.
        /// </summary>
        public void Reset(Agent masterAgent, Agent servantAgent)
        {
            MasterAgent = masterAgent;
            ServantAgent = servantAgent;

            UpdateAccum = 0.0f;
            DelaySec = 0.0f;

            ResetPosition = true;

            MasterBaseOffset = Vector3.zero;
        }

        /// <summary>
        /// Does nothing without a servant, without a dummy row, without a servant row, or when the
        /// row has no motion name for this index. Otherwise the first sprite object that has an
        /// animation of that name makes the actor use it as its quest animation and marks the
        /// creature's node as changed.
        /// </summary>
        public void ChangeMotion(int index)
        {
            if (null == ServantAgent) 
                return;

            Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight flyweight = ServantAgent.LogicAgent.Property.Dummy.Flyweight;
            if (null == flyweight)
                return;

            if (flyweight.Servant.Null)
                return;

            string motionName = flyweight.Servant.GetChangeMotionName(index);
            if (null != motionName)
            {
                foreach (Creature.Animation.Sort.SpritePair pair in ServantAgent.Creature.SortAction.SpriteObjectList)
                {
                    if (null != pair.Object.GetAnim(motionName))
                    {
                        NGameObject.NObject.NCreature.Actor.Field actor = ServantAgent.Creature.Actor as NGameObject.NObject.NCreature.Actor.Field;
                        actor.QuestChangeAnimation = motionName;
                        ServantAgent.Creature.NodeChanged = true;
                        break;
                    }
                }
            }
        }
    }

    public class BuffDelegate
    {
        /// <summary>
        /// Buff row, then buff handle, then that buff's sprite.
        /// </summary>
        private Dictionary<BuffFlyweight, Dictionary<uint, EzPackedSprite>> tree = new Dictionary<BuffFlyweight, Dictionary<uint, EzPackedSprite>>();
        public BuffDelegate() { }

        /// <summary>
        /// Sprites are grouped by buff row and only the first registered sprite of a row stays
        /// visible. For a row's first handle Count is 1 and the sprite is left shown; a second
        /// handle makes Count 2 and its sprite is hidden. Dictionary.Add throws if the same handle
        /// is registered twice for one row.
        /// </summary>
        public void Regist(uint buffHandle, BuffFlyweight buffFlyweight, EzPackedSprite buffSprite)
        {
            Dictionary<uint, EzPackedSprite> dictionary = null;
            if (false == tree.TryGetValue(buffFlyweight, out dictionary))
            {
                dictionary = new Dictionary<uint, EzPackedSprite>();
                tree.Add(buffFlyweight, dictionary);
            }

            dictionary.Add(buffHandle, buffSprite);

            if (1 < dictionary.Count)
            {
                buffSprite.Hide(true);
            }
        }

        /// <summary>
        /// A row that was never registered is ignored, and removing a handle that isn't in the row
        /// changes nothing.
        /// </summary>
        public void Unregist(uint buffHandle, BuffFlyweight buffFlyweight)
        {
            Dictionary<uint, EzPackedSprite> dictionary = null;
            if (false == tree.TryGetValue(buffFlyweight, out dictionary))
            {
                return;
            }

            dictionary.Remove(buffHandle);

            // When a row's last handle goes, the row is removed. Otherwise, if no remaining sprite
            // is visible, the first remaining sprite is unhidden. Dictionary order is not
            // guaranteed, but exactly one sprite is visible either way.
            if (0 == dictionary.Count)
            {
                tree.Remove(buffFlyweight);
            }
            else
            {
                KeyValuePair<uint, EzPackedSprite> pair = dictionary.First();
                if (dictionary.Values.All(s => s.IsHidden()))
                    pair.Value.Hide(false);
            }
        }
    }
}
