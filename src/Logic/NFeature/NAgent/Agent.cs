/*
 * Defines the client-side agent kinds. Each one fills a shared Property bag from an AReader stream
 * when it is built, refreshes parts of that bag later through its action, shape and status hooks,
 * and can write itself to XML. Every constructor and hook reads its sections in a fixed order, and
 * that order must match the order in which the stream was written. Container keeps the live agents
 * keyed by handle, plus one separate slot for a temporary agent. Static holds the single shared
 * Container. Type supplies the byte codes that each agent's Type property returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Swift;
using Swift.Infra;
using Swift.Infra.IO;
using Logic.NFeature.NProperty;
using System.Xml;

namespace Logic.NFeature.NAgent
{
    /// <summary>
    /// Maps handles to agents. It also holds one temporary agent in a slot that lives outside the
    /// map, so that agent is not found by Search or First and is not counted in Count.
    /// </summary>
    internal class Container
    {
        /// <summary>
        /// Set only through CaptureTempAgent and emptied by ReleaseTempAgent or Clear. It is
        /// independent of the tree contents.
        /// </summary>
        IAgent tempAgent;

        Dictionary<UInt32, IAgent> tree = new Dictionary<UInt32, IAgent>();

        public Container() { }

        /// <summary>
        /// Returns the dictionary's struct enumerator so foreach over the container avoids boxing.
        /// Adding or removing agents while enumerating makes the enumerator throw
        /// InvalidOperationException.
        /// </summary>
        public Dictionary<UInt32, IAgent>.Enumerator GetEnumerator() { return tree.GetEnumerator(); }

        public int Count { get { return tree.Count; } }

        /// <summary>
        /// Empties both the temporary slot and the handle map, so nothing captured survives a
        /// clear.
        /// </summary>
        public void Clear()
        {
            tempAgent = null;
            tree.Clear();
        }

        /// <summary>
        /// Asserts that the slot is empty. Capturing twice without a ReleaseTempAgent in between
        /// trips the assertion before the second agent is stored.
        /// </summary>
        public void CaptureTempAgent(IAgent agent) { Trace.Assert(null == tempAgent); tempAgent = agent; }

        public IAgent GetTempAgent() { return tempAgent; }

        /// <summary>
        /// Hands the captured agent to the caller and empties the slot, so a second call returns
        /// null until something is captured again.
        /// </summary>
        public IAgent ReleaseTempAgent()
        {
            IAgent temp = tempAgent;
            tempAgent = null;
            return temp;
        }

        public void Insert(IAgent agent)
        {
            // Dictionary.Add throws ArgumentException if an agent with the same handle is already
            // stored. Remove the old handle first when replacing an agent.
            tree.Add(agent.Handle, agent);
        }

        public void Remove(UInt32 handle)
        {
            // Asserts that the handle was present. Removing an unknown or already removed handle
            // trips the assertion instead of being ignored.
            Trace.Assert(true == tree.Remove(handle));
        }

        /// <summary>
        /// Returns whichever entry the dictionary enumerates first. That order is not the order of
        /// the handles, so callers should not expect the smallest handle. It returns null when the
        /// map is empty.
        /// </summary>
        public IAgent First()
        {
            foreach (KeyValuePair<UInt32, IAgent> recur in tree)
            {
                return recur.Value;
            }

            return null;
        }

        /// <summary>
        /// Returns the agent stored under the handle, or null when the handle is unknown.
        /// </summary>
        public IAgent Search(UInt32 handle)
        {
            try
            {
                IAgent node;
                if (true == tree.TryGetValue(handle, out node))
                {
                    return node;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }
    }

    /// <summary>
    /// A user shown in the lobby. It is built only from view data and has no action, actor, buff or
    /// world parts, so all three update hooks are empty.
    /// </summary>
    public class LobbyUser : IAgent
    {
        UInt32 handle;
        Property property = new Property();
        public LobbyUser(UInt32 handle, AReader reader)
        {
            this.handle = handle;
            property.Player = new NProperty.Player();
            property.Suit = new NProperty.Suit();

            // Player is read before Suit, matching the stream order. Both must finish before the
            // stat calculation below, because that calculation reads the level, the job and the
            // equipped slots.
            property.Player.DeserializeView(reader);
            property.Suit.DeserializeView(reader);

            property.Battler = new NProperty.NBattler.Agent(false);
            // Collects one option set from the player's level plus the equip option of every item
            // in the suit's slots, so the stats below include both level and gear.
            NProperty.NBattler.Option option = new NProperty.NBattler.Option();
            option.Init();
            option.Append(Property.Player.Level.Option);
            foreach (KeyValuePair<UInt64, NProperty.Suit.Slot> kvp in Property.Suit.SlotTree)
            {
                option.Append(kvp.Value.Item.Base.Flyweight.Equip.Option);
            }
            // Each stat is the summed integer option multiplied by the job's matching rate. For
            // example, a summed StatAttack of 100 with a job StatAttackRate of 2 gives a
            // StatAttack of 200.
            property.Battler.Result.StatAttack = option.GetInteger(NTable.NSubFlyweight.Option.Type.EInteger.StatAttack);
            property.Battler.Result.StatAttack *= Property.Player.Job.StatAttackRate.Value;
            property.Battler.Result.StatDefense = option.GetInteger(NTable.NSubFlyweight.Option.Type.EInteger.StatDefense);
            property.Battler.Result.StatDefense *= Property.Player.Job.StatDefenseRate.Value;
            property.Battler.Result.StatHealth = option.GetInteger(NTable.NSubFlyweight.Option.Type.EInteger.StatHealth);
            property.Battler.Result.StatHealth *= Property.Player.Job.StatHealthRate.Value;
            property.Battler.Result.StatMana = option.GetInteger(NTable.NSubFlyweight.Option.Type.EInteger.StatMana);
            property.Battler.Result.StatMana *= Property.Player.Job.StatManaRate.Value;
            property.Battler.Result.StatCritical = option.GetInteger(NTable.NSubFlyweight.Option.Type.EInteger.StatCritical);
            property.Battler.Result.StatCritical *= Property.Player.Job.StatCriticalRate.Value;
        }

        public object Pair { get; set; }
        public byte Type { get { return NAgent.Type.LobbyUser; } }
        public UInt32 Handle { get { return handle; } }
        public Property Property { get { return property; } }
        /// <summary>
        /// Lobby users receive no action, shape or status updates, so these hooks leave the
        /// property untouched and consume nothing from the reader.
        /// </summary>
        public void DeserializeAction(AReader reader)
        {
        }
        public void DeserializeShape(AReader reader)
        {
        }
        public void DeserializeStatus(AReader reader)
        {
        }

        /// <summary>
        /// Action and Actor are never assigned in this class, so they are written only when set.
        /// </summary>
        public void Serialize(XmlWriter xmlWriter)
        {
            using (XmlFormatter formatter = new XmlFormatter(xmlWriter, this, "IAgent"))
            {
                // The handle is written first, then the optional action and actor parts, then the
                // player through the user variant of its serializer.
                formatter.Write("handle", handle);

                if (null != property.Action) property.Action.LastStock.Serialize(xmlWriter);
                if (null != property.Actor) property.Actor.Serialize(xmlWriter);
                property.Player.SerializeUser(xmlWriter);
            }
        }
    }


    /// <summary>
    /// A magic debris agent. When it is entered, it reads Dummy and then MagicDebris from the
    /// stream and takes its actor data from the dummy's servant entry.
    /// </summary>
    public class MagicDebris : IAgent
    {
        UInt32 handle;
        Property property = new Property();

        public MagicDebris(UInt32 handle, AReader reader)
        {
            this.handle = handle;
            property.Action = new NProperty.Action();
            property.Actor = new NProperty.Actor();
            property.BuffManager = new NProperty.BuffManager();
            property.World = new NProperty.World();
            property.Dummy = new NProperty.Dummy();
            property.MagicDebris = new NProperty.MagicDebris();

            property.Battler = new NProperty.NBattler.Agent(false);

            property.Dummy.DeserializeEnter(reader);
            // Dummy must be read first because the actor flyweight comes from the dummy's
            // flyweight. The servant entry is used here, as in Servant.
            property.Actor.Flyweight = property.Dummy.Flyweight.Servant.Actor;

            property.MagicDebris.DeserializeEnter(reader);
        }

        public object Pair { get; set; }
        public byte Type { get { return NAgent.Type.MagicDebris; } }
        public UInt32 Handle { get { return handle; } }
        public Property Property { get { return property; } }
        /// <summary>
        /// Action updates carry the action section followed by the actor section.
        /// </summary>
        public void DeserializeAction(AReader reader)
        {
            property.Action.DeserializeEnter(reader);
            property.Actor.DeserializeEnter(reader);
        }

        /// <summary>
        /// Re-reads the same two sections as the constructor, in the same order, so a shape packet
        /// has the same layout as the enter data.
        /// </summary>
        public void DeserializeShape(AReader reader)
        {
            property.Dummy.DeserializeEnter(reader);
            property.MagicDebris.DeserializeEnter(reader);
        }

        /// <summary>
        /// The status packet for debris holds only buff data. No battler section is read here.
        /// </summary>
        public void DeserializeStatus(AReader reader)
        {
            property.BuffManager.DeserializeEnter(reader);
        }

        /// <summary>
        /// Writes the handle, then the action's last stock, actor, dummy and debris sections, all
        /// inside one IAgent element.
        /// </summary>
        public void Serialize(XmlWriter xmlWriter)
        {
            using (XmlFormatter formatter = new XmlFormatter(xmlWriter, this, "IAgent"))
            {
                formatter.Write("handle", handle);

                property.Action.LastStock.Serialize(xmlWriter);
                property.Actor.Serialize(xmlWriter);
                property.Dummy.Serialize(xmlWriter);
                property.MagicDebris.Serialize(xmlWriter);
            }
        }
    }


    public class Monster : IAgent
    {
        UInt32 handle;
        Property property = new Property();

        /// <summary>
        /// The constructor reuses DeserializeShape, so the enter data for a monster has exactly the
        /// layout of a shape update: Dummy followed by Aggro.
        /// </summary>
        public Monster(UInt32 handle, AReader reader)
        {
            this.handle = handle;
            property.Action = new NProperty.Action();
            property.Actor = new NProperty.Actor();
            property.BuffManager = new NProperty.BuffManager();
            property.Dummy = new NProperty.Dummy();
            property.World = new NProperty.World();

            // Monster and User build their battler with true, and they are the only kinds here
            // whose status hook also reads battler data.
            property.Battler = new NProperty.NBattler.Agent(true);

            // Aggro must exist before DeserializeShape runs below, because that call reads into
            // it.
            Property.Aggro = new NProperty.Aggro();

            DeserializeShape(reader);
            // Set after the shape read, because the actor flyweight is taken from the monster
            // entry of the dummy flyweight that was just loaded.
            property.Actor.Flyweight = property.Dummy.Flyweight.Monster.Actor;
        }

        public object Pair { get; set; }
        public byte Type { get { return NAgent.Type.Monster; } }
        public UInt32 Handle { get { return handle; } }
        public Property Property { get { return property; } }
        public void DeserializeAction(AReader reader)
        {
            property.Action.DeserializeEnter(reader);
            property.Actor.DeserializeEnter(reader);
        }

        public void DeserializeShape(AReader reader)
        {
            property.Dummy.DeserializeEnter(reader);
            property.Aggro.DeserializeEnter(reader);
        }

        /// <summary>
        /// Buff data comes first and battler data second. This order must match the status packet.
        /// </summary>
        public void DeserializeStatus(AReader reader)
        {
            property.BuffManager.DeserializeEnter(reader);
            Property.Battler.DeserializeEnter(reader);
        }

        public void Serialize(XmlWriter xmlWriter)
        {
            using (XmlFormatter formatter = new XmlFormatter(xmlWriter, this, "IAgent"))
            {
                formatter.Write("handle", handle);

                property.Action.LastStock.Serialize(xmlWriter);
                property.Actor.Serialize(xmlWriter);
                property.Dummy.Serialize(xmlWriter);
            }
        }
    }

    /// <summary>
    /// A non-player character with only Action, Dummy and World. It has no actor, buffs or battler,
    /// so its action hook reads just the action section, and the shape and status hooks read
    /// nothing.
    /// </summary>
    public class NPC : IAgent
    {
        UInt32 handle;
        Property property = new Property();

        public NPC(UInt32 handle, AReader reader)
        {
            this.handle = handle;
            property.Action = new NProperty.Action();
            property.Dummy = new NProperty.Dummy();
            property.World = new NProperty.World();

            property.Dummy.DeserializeEnter(reader);
        }

        public object Pair { get; set; }
        public byte Type { get { return NAgent.Type.NPC; } }
        public UInt32 Handle { get { return handle; } }
        public Property Property { get { return property; } }
        /// <summary>
        /// Unlike the combat agents, no actor section follows the action section.
        /// </summary>
        public void DeserializeAction(AReader reader)
        {
            property.Action.DeserializeEnter(reader);
        }
        public void DeserializeShape(AReader reader)
        {
        }
        public void DeserializeStatus(AReader reader)
        {
        }

        public void Serialize(XmlWriter xmlWriter)
        {
            using (XmlFormatter formatter = new XmlFormatter(xmlWriter, this, "IAgent"))
            {
                formatter.Write("handle", handle);

                property.Action.LastStock.Serialize(xmlWriter);
                property.Dummy.Serialize(xmlWriter);
            }
        }
    }

    /// <summary>
    /// A pet. Its enter data is Dummy, PetMaster and PetSuit in that order, and its actor data
    /// comes from the dummy's pet entry.
    /// </summary>
    public class Pet : IAgent
    {
        UInt32 handle;
        Property property = new Property();

        public Pet(UInt32 handle, AReader reader)
        {
            this.handle = handle;
            property.Action = new NProperty.Action();
            property.Actor = new NProperty.Actor();
            property.BuffManager = new NProperty.BuffManager();
            property.Dummy = new NProperty.Dummy();
            property.World = new NProperty.World();
            property.PetMaster = new NProperty.PetMaster();
            property.PetSuit = new NProperty.PetSuit();

            property.Dummy.DeserializeEnter(reader);
            property.PetMaster.DeserializeEnter(reader);
            property.PetSuit.DeserializeEnter(reader);
            // Set after the dummy read so that the pet entry of the loaded flyweight is available.
            property.Actor.Flyweight = property.Dummy.Flyweight.Pet.Actor;

            // The battler is created only after all reads, so it takes nothing from the enter
            // data.
            property.Battler = new NProperty.NBattler.Agent(false);
        }

        public object Pair { get; set; }
        public byte Type { get { return NAgent.Type.Pet; } }
        public UInt32 Handle { get { return handle; } }
        public Property Property { get { return property; } }
        public void DeserializeAction(AReader reader)
        {
            property.Action.DeserializeEnter(reader);
            property.Actor.DeserializeEnter(reader);
        }

        /// <summary>
        /// Re-reads the three enter sections in the same order, so shape packets share the enter
        /// layout.
        /// </summary>
        public void DeserializeShape(AReader reader)
        {
            property.Dummy.DeserializeEnter(reader);
            property.PetMaster.DeserializeEnter(reader);
            property.PetSuit.DeserializeEnter(reader);
        }

        public void DeserializeStatus(AReader reader)
        {
            property.BuffManager.DeserializeEnter(reader);
        }

        public void Serialize(XmlWriter xmlWriter)
        {
            using (XmlFormatter formatter = new XmlFormatter(xmlWriter, this, "IAgent"))
            {
                formatter.Write("handle", handle);

                property.Action.LastStock.Serialize(xmlWriter);
                property.Actor.Serialize(xmlWriter);
                property.Dummy.Serialize(xmlWriter);
            }
        }
    }

    /// <summary>
    /// A bag of optional components. Each agent kind assigns only the members it uses and leaves
    /// the rest null, so code that handles mixed agent kinds must check a member before using it.
    /// </summary>
    public class Property
    {
        public Property()
        {
        }

        public NProperty.Action Action { get; set; }
        public NProperty.Actor Actor { get; set; }
        public NProperty.BuffManager BuffManager { get; set; }
        public NProperty.Control Control { get; set; }
        public NProperty.Coupon Coupon { get; set; }
        public NProperty.Dummy Dummy { get; set; }
        public NProperty.Duty Duty { get; set; }
        public NProperty.Player Player { get; set; }
        public NProperty.Suit Suit { get; set; }
        public NProperty.NBattler.IBattler Battler { get; set; }
        public NProperty.Quest Quest { get; set; }
        public NProperty.Stuff Stuff { get; set; }
        public NProperty.World World { get; set; }
        public NProperty.PetManager PetManager { get; set; }
        public NProperty.PetMaster PetMaster { get; set; }
        public NProperty.PetSuit PetSuit { get; set; }
        public NProperty.Guilder Guilder { get; set; }
        public NProperty.Elite Elite { get; set; }
        public NProperty.TimeRecord TimeRecord { get; set; }
        public NProperty.MiniDungeon MiniDungeon { get; set; }
        public NProperty.Aggro Aggro { get; set; }
        public NProperty.ServantMaster ServantMaster { get; set; }
        public NProperty.HotTime HotTime { get; set; }
        public NProperty.TotemMaster TotemMaster { get; set; }
        public NProperty.MagicDebris MagicDebris { get; set; }
        public NProperty.MagicDebrisManager MagicDebrisManager { get; set; }
    }

    /// <summary>
    /// A servant. Its enter data is Dummy followed by ServantMaster, and its actor data comes from
    /// the dummy's servant entry.
    /// </summary>
    public class Servant : IAgent
    {
        UInt32 handle;
        Property property = new Property();

        public Servant(UInt32 handle, AReader reader)
        {
            this.handle = handle;
            property.Action = new NProperty.Action();
            property.Actor = new NProperty.Actor();
            property.BuffManager = new NProperty.BuffManager();
            property.Dummy = new NProperty.Dummy();
            property.World = new NProperty.World();

            property.Dummy.DeserializeEnter(reader);
            property.Actor.Flyweight = property.Dummy.Flyweight.Servant.Actor;
            property.Battler = new NProperty.NBattler.Agent(false);

            // ServantMaster is created and read after the dummy section, matching the stream order
            // that DeserializeShape also follows.
            property.ServantMaster = new NProperty.ServantMaster();
            property.ServantMaster.DeserializeEnter(reader);
        }

        public object Pair { get; set; }
        public byte Type { get { return NAgent.Type.Servant; } }
        public UInt32 Handle { get { return handle; } }
        public Property Property { get { return property; } }
        public void DeserializeAction(AReader reader)
        {
            property.Action.DeserializeEnter(reader);
            property.Actor.DeserializeEnter(reader);
        }

        public void DeserializeShape(AReader reader)
        {
            property.Dummy.DeserializeEnter(reader);
            property.ServantMaster.DeserializeEnter(reader);
        }

        public void DeserializeStatus(AReader reader)
        {
            property.BuffManager.DeserializeEnter(reader);
        }

        public void Serialize(XmlWriter xmlWriter)
        {
            using (XmlFormatter formatter = new XmlFormatter(xmlWriter, this, "IAgent"))
            {
                formatter.Write("handle", handle);

                property.Action.LastStock.Serialize(xmlWriter);
                property.Actor.Serialize(xmlWriter);
                property.Dummy.Serialize(xmlWriter);
            }
        }
    }

    /// <summary>
    /// Holds the one Container that the program shares. It is created when the class is first used.
    /// </summary>
    static class Static
    {
        /// <summary>
        /// Shared by every caller. Agents inserted anywhere are visible to all code that reads
        /// Static.Container.
        /// </summary>
        static Container container = new Container();
        public static Container Container { get { return container; } }
    }


    /// <summary>
    /// A stuff agent with Action, Dummy, Stuff and World. It reads Dummy and then Stuff when
    /// entered, and it has no shape or status updates.
    /// </summary>
    public class Stuff : IAgent
    {
        UInt32 handle;
        Property property = new Property();

        public Stuff(UInt32 handle, AReader reader)
        {
            this.handle = handle;
            property.Action = new NProperty.Action();
            property.Dummy = new NProperty.Dummy();
            property.Stuff = new NProperty.Stuff();
            property.World = new NProperty.World();

            property.Dummy.DeserializeEnter(reader);
            property.Stuff.DeserializeEnter(reader);
        }

        public object Pair { get; set; }
        public byte Type { get { return NAgent.Type.Stuff; } }
        public UInt32 Handle { get { return handle; } }
        public Property Property { get { return property; } }
        /// <summary>
        /// Only the action section is read. There is no actor section for stuff.
        /// </summary>
        public void DeserializeAction(AReader reader)
        {
            property.Action.DeserializeEnter(reader);
        }

        public void DeserializeShape(AReader reader)
        {
        }

        public void DeserializeStatus(AReader reader)
        {
        }

        /// <summary>
        /// Writes the handle, then the action's last stock, the dummy and the stuff sections.
        /// </summary>
        public void Serialize(XmlWriter xmlWriter)
        {
            using (XmlFormatter formatter = new XmlFormatter(xmlWriter, this, "IAgent"))
            {
                formatter.Write("handle", handle);

                property.Action.LastStock.Serialize(xmlWriter);
                property.Dummy.Serialize(xmlWriter);
                property.Stuff.Serialize(xmlWriter);
            }
        }

    }

    /// <summary>
    /// A totem. Its enter data is Dummy, TotemMaster and then a UInt32 warp agent handle, and its
    /// actor data comes from the dummy's totem entry.
    /// </summary>
    public class Totem : IAgent
    {
        UInt32 handle;
        /// <summary>
        /// Read once from the enter data and exposed through WarpAgentHandle. It is never read
        /// again afterwards.
        /// </summary>
        UInt32 warpAgentHandle;
        Property property = new Property();

        public Totem(UInt32 handle, AReader reader)
        {
            this.handle = handle;
            property.Action = new NProperty.Action();
            property.Actor = new NProperty.Actor();
            property.BuffManager = new NProperty.BuffManager();
            property.Dummy = new NProperty.Dummy();
            property.World = new NProperty.World();
            property.TotemMaster = new NProperty.TotemMaster();

            property.Dummy.DeserializeEnter(reader);
            property.TotemMaster.DeserializeEnter(reader);

            // Read after TotemMaster because it follows that section in the stream. Only this
            // final read is asserted.
            bool read = reader.Read(out warpAgentHandle); Trace.Assert(true == read);

            // Needs the dummy flyweight loaded above, since the actor data comes from its totem
            // entry.
            property.Actor.Flyweight = property.Dummy.Flyweight.Totem.Actor;
            property.Battler = new NProperty.NBattler.Agent(false);
        }

        public object Pair { get; set; }
        public byte Type { get { return NAgent.Type.Totem; } }
        public UInt32 Handle { get { return handle; } }
        public Property Property { get { return property; } }
        public UInt32 WarpAgentHandle { get { return warpAgentHandle; } }

        public void DeserializeAction(AReader reader)
        {
            property.Action.DeserializeEnter(reader);
            property.Actor.DeserializeEnter(reader);
        }

        /// <summary>
        /// Totems take no shape updates, so their dummy and totem data stay as they were read at
        /// entry.
        /// </summary>
        public void DeserializeShape(AReader reader)
        {

        }

        public void DeserializeStatus(AReader reader)
        {
            property.BuffManager.DeserializeEnter(reader);
        }

        public void Serialize(XmlWriter xmlWriter)
        {
            using (XmlFormatter formatter = new XmlFormatter(xmlWriter, this, "IAgent"))
            {
                formatter.Write("handle", handle);

                property.Action.LastStock.Serialize(xmlWriter);
                property.Actor.Serialize(xmlWriter);
                property.Dummy.Serialize(xmlWriter);

                // The warp handle is written after the property sections, as an extra field inside
                // the same element.
                formatter.Write("warpAgent", warpAgentHandle);
            }
        }
    }

    /// <summary>
    /// Byte codes identifying agent kinds. Each agent class returns one of these from its Type
    /// property.
    /// </summary>
    public class Type
    {
        public const byte User = 0x00;
        public const byte Monster = 0x01;
        public const byte Stuff = 0x02;
        public const byte NPC = 0x03;
        public const byte Pet = 0x04;
        public const byte Totem = 0x05;
        public const byte Servant = 0x06;
        public const byte LobbyUser = 0x07;
        public const byte MagicDebris = 0x08;
        /// <summary>
        /// Command agents drive others on the server and have no shape here: EnterShape builds no
        /// agent for them, and the field updater skips them.
        /// </summary>
        public const byte Command = 0x09;
        /// <summary>
        /// No agent class in this file returns this code.
        /// </summary>
        public const byte CommandAgent = 0x0A;
    }


    /// <summary>
    /// A full player agent in the world. It has two constructors, one reading the enter data and
    /// one creating only Player and Battler.
    /// </summary>
    public class User : IAgent
    {
        UInt32 handle;
        Property property = new Property();

        public User(UInt32 handle, AReader reader)
        {
            this.handle = handle;
            property.Action = new NProperty.Action();
            property.Actor = new NProperty.Actor();
            property.BuffManager = new NProperty.BuffManager();
            property.Player = new NProperty.Player();
            property.Suit = new NProperty.Suit();
            property.World = new NProperty.World();
            property.PetManager = new NProperty.PetManager();
            property.Control = new NProperty.Control();
            // Player is read before Suit to match the stream. The actor flyweight below depends on
            // the player's job that was just read.
            property.Player.DeserializeEnter(reader);
            property.Suit.DeserializeEnter(reader);
            property.Actor.Flyweight = property.Player.Job.Actor.Binary;

            property.Battler = new NProperty.NBattler.Agent(true);

            property.Quest = new NProperty.Quest();

            property.Guilder = new NProperty.Guilder();

            property.Elite = new NProperty.Elite();

            // Copies the level index into the battler once, at entry. DeserializeShape later
            // re-reads Player but does not touch Battler.Level.
            property.Battler.Level = Property.Player.Level.Level.Index.Value;
        }

        /// <summary>
        /// Sets only Player and Battler. Action, Actor, Suit, Control and BuffManager stay null,
        /// while the update hooks and Serialize use those members.
        /// </summary>
        public User(UInt32 handle)
        {
            this.handle = handle;
            property.Player = new NProperty.Player();
            property.Battler = new NProperty.NBattler.Agent(true);
        }

        public object Pair { get; set; }
        public byte Type { get { return NAgent.Type.User; } }
        public UInt32 Handle { get { return handle; } }
        public Property Property { get { return property; } }
        public void DeserializeAction(AReader reader)
        {
            property.Action.DeserializeEnter(reader);
            property.Actor.DeserializeEnter(reader);
        }
        public void DeserializeShape(AReader reader)
        {
            property.Player.DeserializeEnter(reader);
            property.Suit.DeserializeEnter(reader);
        }
        /// <summary>
        /// Status order is Control, then BuffManager, then battler data. A reader positioned
        /// differently would misread every later section.
        /// </summary>
        public void DeserializeStatus(AReader reader)
        {
            property.Control.DeserializeEnter(reader);
            property.BuffManager.DeserializeEnter(reader);
            Property.Battler.DeserializeEnter(reader);
        }

        public void Serialize(XmlWriter xmlWriter)
        {
            using (XmlFormatter formatter = new XmlFormatter(xmlWriter, this, "IAgent"))
            {
                formatter.Write("handle", handle);

                property.Action.LastStock.Serialize(xmlWriter);
                property.Actor.Serialize(xmlWriter);
                // Uses the player's agent serializer, where LobbyUser uses SerializeUser.
                property.Player.SerializeAgent(xmlWriter);
            }
        }
    }
}
