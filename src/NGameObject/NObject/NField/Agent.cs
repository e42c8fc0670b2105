using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NObject.NField
{
    /// <summary>
    /// Client side of one actor in the field (user, monster, npc, pet, ...). It is paired with its
    /// logic agent, lives on the game object its AgentObject made, and holds the model, action and
    /// hud pieces the field code hangs on it.
    /// </summary>
    public partial class Agent
    {
        /// <summary>
        /// Death presentation state of a user agent while it lies in the tomb state.
        /// </summary>
        public class TDeadEffect
        {
            public ulong DeadActionTick;
            public ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight WorldFlyweight;
            public Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight DeadWorld;
            public int FromTick;
            public bool ShowRevivePopup;
            public NObject.Creature GhostCreature;
            public NEffect.NormalRoot TombEffect;
            public NEffect.NormalRoot GhostEffect;
        }

        /// <summary>
        /// Where the two ends of an anchor (chain) effect were first drawn.
        /// </summary>
        public class TAnchorEffect
        {
            public class TInfo
            {
                public Vector3 Position;
                public float Width;
            }

            public TInfo AnchorInfo;
            public TInfo AnchorRootInfo;
        }

        /// <summary>
        /// The trampoline the agent stands on, taken when it lands.
        /// </summary>
        public class TTrampoline
        {
            public Logic.NTable.NFlyweight.NWorld.Trampoline.Flyweight Flyweight;
            public bool EnterDirection;
            public int EnterDirectionSpeed;
        }

        /// <summary>
        /// Pick-up state of a dropped stuff agent; the pick-up is handled once.
        /// </summary>
        public class TStuff
        {
            public bool Pickup;
        }

        public AgentObject LogicObject { get; private set; }
        public Logic.NFeature.IAgent LogicAgent { get; set; }

        public GameObject gameObject
        {
            get { return null == LogicObject ? null : LogicObject.GameObject; }
        }

        public Transform transform
        {
            get { return null == gameObject ? null : gameObject.transform; }
        }

        // Model node under the agent's game object; the creature and effects hang on it.
        public GameObject Resource { get; set; }
        public GameObject EffectRoot { get; set; }
        public Vector3 EffectRootOriLocalPos { get; set; }

        public NObject.Creature Creature { get; set; }
        public NAgent.Action ActionNew { get; set; }
        public NAgent.Position Position { get; private set; }
        public NAgent.Invincible Invincible { get; private set; }
        public NAgent.BuffManager BuffManager { get; private set; }
        public NAgent.SkillAim SkillAim { get; private set; }
        public NAgent.Pet Pet { get; private set; }
        public NAgent.BaseServant BaseServant { get; private set; }
        public NAgent.AnnounceFont AnnounceFont { get; private set; }
        public NAgent.MasterCopy MasterCopy { get; set; }
        public SkillManager SkillManager { get; private set; }
        public TStuff Stuff { get; private set; }

        public TDeadEffect DeadEffect { get; set; }
        public TAnchorEffect AnchorEffect { get; set; }
        public TTrampoline trampoline { get; set; }
        public SimpleTeleport warpgate { get; set; }
        public ClientLogic.Table.NFlyweight.NBattle.NSkill.BinaryActive.StateElement SkillState { get; set; }
        public ClientLogic.Table.NFlyweight.NCharacter.LevelCap.Flyweight LevelCap { get; set; }
        public Dictionary<uint, Agent> dicCollidedAgent = new Dictionary<uint, Agent>();

        // Hud pieces; each is made by the code that shows it.
        public NHud.NameTag[] NameTags = new NHud.NameTag[NameTagCategory.Count];
        public NHud.QuestBalloon QuestBalloon { get; set; }
        public NHud.HPBar HPBar { get; set; }
        public NHud.ChatBalloonNew ChatBalloonNew { get; set; }
        public NHud.NPCTimer NPCTimer { get; set; }
        public NHud.FeverBuffMark FeverBuffMark { get; set; }
        public NHud.DarknessBuff DarknessBuff { get; set; }
        public NHud.AggroMark AggroMark { get; set; }
        public NHud.GuildMark GuildMark { get; set; }
        public NHud.AutoHuntMark AutoHuntMark { get; private set; }
        public NAgent.CharacterEffect RingEffect { get; set; }
        public NBase.NObject.Resource.GameObject LevelUp { get; set; }
        public UIBase.NHud.BuffDeck BuffDeck { get; set; }
        public UIBase.NHud.CombatStatus CombatStatus { get; set; }
        public UIBase.NHud.EmotionIcon EmotionIcon { get; set; }
        public UIBase.NHud.NavigationArrow.LogicObject NavigationArrow { get; set; }

        public bool IsFirstAggro { get; set; }
        // A new agent draws its quest marks on its first update.
        public bool RefreshQuest { get; set; } = true;

        /// <summary>
        /// Set once the server has taken the agent out of the field.
        /// </summary>
        public bool Leave { get; private set; }

        /// <summary>
        /// True once the agent has left or its state holds it; its action and quest work is then
        /// skipped.
        /// </summary>
        public bool IsPending
        {
            get { return Leave || (null != LogicObject.State && LogicObject.State.IsPending); }
        }

        public bool IsRide
        {
            get { return ActionNew.IsRide; }
        }

        public bool IsRegen
        {
            get { return ActionNew.IsRegen; }
        }

        /// <summary>
        /// Called by AgentObject once its game object exists.
        /// </summary>
        public void Initialize(AgentObject logicObject)
        {
            LogicObject = logicObject;

            Resource = new GameObject("Resource");
            Resource.transform.parent = gameObject.transform;
            Resource.transform.localPosition = Vector3.zero;
            Resource.layer = gameObject.layer;

            EffectRoot = new GameObject("EffectRoot");
            EffectRoot.transform.parent = Resource.transform;
            EffectRoot.transform.localPosition = Vector3.zero;
            EffectRootOriLocalPos = EffectRoot.transform.localPosition;

            ActionNew = NAgent.Action.Create(this);
            Position = new NAgent.Position();
            Invincible = new NAgent.Invincible();
            BuffManager = new NAgent.BuffManager();
            SkillAim = new NAgent.SkillAim();
            Pet = new NAgent.Pet();
            BaseServant = new NAgent.BaseServant();
            AnnounceFont = new NAgent.AnnounceFont(0.5f);
            SkillManager = new SkillManager();
            Stuff = new TStuff();
            AutoHuntMark = new NHud.AutoHuntMark();

            IsFirstAggro = true;
        }

        /// <summary>
        /// The server removed the agent: its state gets OnLeave, and when that ends the state the
        /// game object goes, as the agent component does for an ended state.
        /// </summary>
        public void OnLeave()
        {
            Leave = true;

            AgentObject.IState state = LogicObject.State;
            if (null == state)
                return;

            AgentObject.IState next = state.OnLeave(this);
            if (next == state)
                return;

            state.OnExit(this);
            LogicObject.Context = null;
            LogicObject.State = next;

            if (null == next)
            {
                Object.Destroy(LogicObject.GameObject);
                return;
            }

            next.OnEntry(this);
        }

        /// <summary>
        /// Releases what the agent holds once its game object is destroyed.
        /// </summary>
        public void ClearResource()
        {
            for (int i = 0; i < NameTags.Length; ++i)
            {
                if (null == NameTags[i])
                    continue;

                NameTags[i].Terminate();
                NameTags[i] = null;
            }

            if (null != GuildMark)
            {
                GuildMark.Terminate();
                GuildMark = null;
            }

            NHud.FeverBuffMark.Destroy(this);
            NHud.DarknessBuff.Destroy(this);

            if (null != ActionNew)
            {
                ActionNew.Dispose();
                ActionNew = null;
            }

            // A layer taken from a queue goes back to it for the next agent.
            NAgent.Position position = Position;
            ActorLayer.Data layer = null == position ? null : position.ReleaseLayer();
            if (null != layer && null != layer.Queue)
                layer.Queue.Enqueue(layer);
        }
    }
}
