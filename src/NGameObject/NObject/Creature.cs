/*
 * Builds and drives a character's layered sprite rig. A tree of GameObjects mirrors the character
 * setting's group hierarchy, and each setting node gets one sprite resource, loaded asynchronously
 * and parented under its node's group. Each node's sprite record is kept both in the creature-wide
 * sprite tree and in one of six Sort buckets chosen from the node's Ani name. Each Sort flattens
 * its sprites into a list that the alpha and color passes walk. PendingCount counts loads in
 * flight: the root object is hidden when the first load starts and shown again by tryPlay once the
 * count is back to zero, and alpha or color changes made in between are only flagged. Groups must
 * be built before loads finish, and loads that finish after the creature's object is gone go to a
 * shared Releaser that unloads them on a later frame.
 */
using System.Collections.Generic;

namespace NGameObject.NObject
{
    public class Creature : NBase.ALogicObject
    {
        /// <summary>
        /// Number of SetResource loads not yet answered by LoadSuccess or LoadFailure.
        /// ClearResource, and a repeated SetResource on a still-pending node, subtract the old load
        /// first. Zero means no load is in flight and tryPlay may show the rig.
        /// </summary>
        public int PendingCount { get; set; }
        /// <summary>
        /// Filled by LoadSuccess from the skin body node's sprite. The three below come from the
        /// right arm, weapon and skin head nodes in the same way. Each stays null until that node's
        /// sprite, with an EzPackedSprite, has loaded.
        /// </summary>
        public ClientLogic.Sprite.SpritePoint RootSpritePoint { get; set; }
        public ClientLogic.Sprite.SpritePoint RightArmSpritePoint { get; set; }
        public ClientLogic.Sprite.SpritePoint WeaponSpritePoint { get; set; }
        public ClientLogic.Sprite.SpritePoint HeadSpritePoint { get; set; }
        /// <summary>
        /// Set only by BuildDummyGroup; null for a creature built with BuildPlayerGroup alone.
        /// </summary>
        public ClientLogic.NXml.NCharacter.CharacterSetting.Node DummyNode { get { return dummyNode; } }
        public ClientLogic.NXml.NCharacter.CharacterSetting.Node DummyEquipNode { get { return dummyEquipNode; } }
        public Creature.Group RootGroup { get { return rootGroup; } }
        public Creature.Group HeadGroup { get { return headGroup; } }
        /// <summary>
        /// Unity layer given to every loaded sprite object and, for prefabs without a root
        /// EzPackedSprite, to all their descendants.
        /// </summary>
        private int layer;
        /// <summary>
        /// When non-null, the creature is drawn inside UI. LoadSuccess then ties each sprite's
        /// render queue to this widget and clips the sprite to the enclosing panel.
        /// </summary>
        private UIWidget targetWidget;

        /// <summary>
        /// Setting group created by BuildDummyGroup as the parent of both dummy nodes. Its presence
        /// also enables the 60% shrink of wide UI sprites in LoadSuccess.
        /// </summary>
        private ClientLogic.NXml.NCharacter.CharacterSetting.Group dummyGroup;
        private ClientLogic.NXml.NCharacter.CharacterSetting.Node dummyNode;
        private ClientLogic.NXml.NCharacter.CharacterSetting.Node dummyEquipNode;

        /// <summary>
        /// Group built for the setting's Root. SetRootOffset does nothing and GetRootOffset returns
        /// zero while it is null, as after Clear.
        /// </summary>
        private Creature.Group rootGroup;
        private Creature.Group headGroup;

        public Creature.EDeadState DeadState;

        public bool NodeChanged { get; set; }

        /// <summary>
        /// Lets a load that completes after its creature has lost its GameObject still be unloaded:
        /// the resource is parked under a holder object and unloaded by a per-frame component.
        /// </summary>
        class Releaser
        {
            UnityEngine.GameObject gameObject;
            Queue<NBase.NObject.Resource.GameObject> queue = new Queue<NBase.NObject.Resource.GameObject>();
            public Releaser()
            {
                gameObject = new UnityEngine.GameObject("Releaser");
                // Parked resources hang under this holder, which itself sits under the Main
                // singleton's object.
                gameObject.transform.parent = Common.SingletonMonoBehaviour<NHandler.Main>.Instance.gameObject.transform;
                var component = gameObject.AddComponent<Component>();
                component.releaser = this;
            }

            public void Insert(NBase.NObject.Resource.GameObject resource)
            {
                // A failed load can arrive with no Value; it is still queued so Unload runs for
                // it.
                if (null != resource.Value)
                {
                    resource.Value.transform.parent = gameObject.transform;
                }
                queue.Enqueue(resource);
            }

            class Component : UnityEngine.MonoBehaviour
            {
                public Creature.Releaser releaser { get; set; }
                /// <summary>
                /// Drains the whole queue on every frame, so each inserted resource is unloaded by
                /// the first Update that runs after Insert.
                /// </summary>
                void Update()
                {
                    while (0 < releaser.queue.Count)
                    {
                        var resource = releaser.queue.Dequeue();
                        NBase.NProcess.NPerform.Resource.Unload(resource);
                    }
                }
            }
        }

        /// <summary>
        /// Shared by every Creature and created lazily on the first late load, so no holder object
        /// exists until one is needed.
        /// </summary>
        static Releaser releaser = null;
        static Releaser GetReleaser()
        {
            if (null == releaser)
            {
                releaser = new Releaser();
            }
            return releaser;
        }

        public Creature.TDrawData DrawData { get; private set; }

        /// <summary>
        /// Plain state holder with no logic. The constructor sets Open to false and AnimationName
        /// to empty; every other string starts null and numbers start at zero.
        /// </summary>
        public class TMemento
        {
            public bool Open { get; set; }
            public bool Direction { get; set; }
            public byte BaseType { get; set; }
            public byte ExtraType { get; set; }
            public byte JumpType { get; set; }
            public int VerticalSpeed { get; set; }
            public int VerticalHoldFrame { get; set; }
            public ClientLogic.Table.NFlyweight.NVehicle.Vehicle.BinaryFlyweight Vehicle { get; set; }
            public ClientLogic.NXml.NCharacter.NSetting.NData.Sort SortLayer { get; set; }
            public ushort StandMotionIndex { get; set; }
            public Creature.EDeadState DeadState { get; set; }
            public TMemento()
            {
                Open = false;
                AnimationName = string.Empty;
            }
            public string AnimationName { get; set; }
            public string AnimName { get; set; }
            public int AnimFrame { get; set; }
            public string VehicleAnimName { get; set; }
            public int VehicleAnimFrame { get; set; }
            public bool BuffChanged { get; set; }
            public ClientLogic.Table.NFlyweight.NBattle.NSkill.BinaryActive.StateElement SkillState { get; set; }
        }
        /// <summary>
        /// Six buckets that split this creature's sprites by node Ani name (see GetSort). All six
        /// are created by the three-argument constructor and stay null with the parameterless one.
        /// </summary>
        public Creature.Animation.Sort SortAction { get; private set; }
        public Creature.Animation.Sort SortFront { get; private set; }
        public Creature.Animation.Sort SortFace { get; private set; }
        public Creature.Animation.Sort SortDefault { get; private set; }
        public Creature.Animation.Sort SortVehicle { get; private set; }
        public Creature.Animation.Sort SortPetEquip { get; private set; }


        /// <summary>
        /// Holds one Sprite per setting node. The same Sprite object is also stored in the Sort
        /// picked by its node's Ani, so both maps must be changed together.
        /// </summary>
        private Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Node, Sprite> spriteTree =
            new Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Node, Sprite>();
        public Creature.TMemento Memento { get; private set; }

        /// <summary>
        /// Per-node load record. Pending is true from SetResource until LoadSuccess or LoadFailure,
        /// and Resource holds the handle returned by the async load.
        /// </summary>
        public class Sprite
        {
            public bool Pending { get; set; }
            public NBase.NObject.Resource.GameObject Resource { get; set; }
            public ClientLogic.NXml.NCharacter.CharacterSetting.Node Node { get; set; }
            public ClientLogic.Table.NFlyweight.NItemLayer.ImgData.BinaryFlyweight ImgData { get; set; }
            public string LastAnim { get; set; }
            public int LastFrame { get; set; }
            public EzSpriteRoot.WINDING_ORDER LastWinding { get; set; }
        }

        /// <summary>
        /// Runtime counterpart of a setting group. Object is the GameObject that node sprites are
        /// parented to, and FrameQueue exposes frames carrying an end tick, location, rotation,
        /// loop flag and frame data.
        /// </summary>
        public class Group
        {
            public Group() {}
            public UnityEngine.GameObject Object { get; set; }
            private Queue<Creature.Group.Frame> frameQueue = new Queue<Creature.Group.Frame>();
            public Queue<Creature.Group.Frame> FrameQueue { get { return frameQueue; } }
            public struct Frame
            {
                public int endTick;
                public UnityEngine.Vector2 location;
                public float rotation;
                public bool loop;
                public ClientLogic.NXml.NCharacter.NAnimation.NData.Frame flyweight;
            }
        }

        /// <summary>
        /// Maps each built setting group, the dummy group included, to its runtime Group.
        /// LoadSuccess indexes it with a node's Parent, so that lookup throws if the node's group
        /// was never built.
        /// </summary>
        private Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Group, Creature.Group> groupTree =
            new Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Group, Creature.Group>();
        public Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Group, Creature.Group> GroupTree { get { return groupTree; } }

        public class Animation
        {
            public Animation(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }

            /// <summary>
            /// Two-level lookup from Action to weapon type to Animation, filled once from the PC
            /// XML data by Open.
            /// </summary>
            public class Container
            {
                public Container() { }

                /// <summary>
                /// Returns null when the action has no entry, or when it has no animation for this
                /// weapon type; no other weapon type is tried as a fallback.
                /// </summary>
                public Animation Search(Action action, ClientLogic.NXml.PC.WeaponType weaponType)
                {
                    Dictionary<ClientLogic.NXml.PC.WeaponType, Animation> weaponTree = null;
                    var isFind = tree.TryGetValue((int)action, out weaponTree);
                    if (false == isFind) { return null; }

                    Animation result = null;
                    weaponTree.TryGetValue(weaponType, out result);

                    return result;
                }

                private Dictionary<int, Dictionary<ClientLogic.NXml.PC.WeaponType, Animation>> tree =
                    new Dictionary<int, Dictionary<ClientLogic.NXml.PC.WeaponType, Animation>>();

                Animation animationFront = null;
                Animation animationBack = null;

                public void Open()
                {
                    // Once any action is registered, later calls return here without rebuilding,
                    // which makes Open safe to call repeatedly.
                    if (0 < tree.Count) { return; }

                    Swift.Infra.Trace.Assert(null == animationFront);
                    Swift.Infra.Trace.Assert(null == animationBack);

                    // Resolves each job's weapon type value to its WeaponType object before
                    // animations are mapped.
                    foreach (Swift.Infra.NFlyweight.AFlyweight flyweight in Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container)
                    {
                        var job = flyweight as Logic.NTable.NFlyweight.NCharacter.Job.Flyweight;
                        job.WeaponTypeObject = ClientLogic.NXml.XmlData.PC.WeaponTypeTree[job.WeaponType.Value];
                    }

                    foreach (var node in ClientLogic.NXml.XmlData.PC.NodeList)
                    {
                        var action = getAction(node.name);
                        Dictionary<ClientLogic.NXml.PC.WeaponType, Animation> weaponTypeTree = null;
                        var isFind = tree.TryGetValue((int)action, out weaponTypeTree);
                        if (false == isFind)
                        {
                            weaponTypeTree = new Dictionary<ClientLogic.NXml.PC.WeaponType, Animation>();
                            tree.Add((int)action, weaponTypeTree);
                        }

                        // Each XML node gets one Animation object; a node without weaponType
                        // registers that same object for every known weapon type. Dictionary.Add
                        // throws on a repeated key, so Open stops with an exception on two nodes
                        // for the same action and weapon type, or a generic and a specific node
                        // for one action.
                        var animation = new Animation(node.aniName);
                        if (null == node.weaponType)
                        {
                            foreach (var pair in ClientLogic.NXml.XmlData.PC.WeaponTypeTree)
                            {
                                weaponTypeTree.Add(pair.Value, animation);
                            }
                        }
                        else
                        {
                            weaponTypeTree.Add(node.weaponType, animation);
                        }
                    }

                    // Skill actions are resolved through the same name mapping, so their names
                    // must be among the thirteen action names too.
                    foreach (var pair in ClientLogic.NXml.XmlData.PC.SkillActionTree)
                    {
                        pair.Value.Action = getAction(pair.Value.ActionName);
                    }
                }

                /// <summary>
                /// Maps an XML action name to the Action enum by exact, case-sensitive match. An
                /// unknown name is reported through Trace.Fail and then falls back to Stand; for
                /// example "stand" in lower case is reported, then becomes Stand.
                /// </summary>
                Action getAction(string name)
                {
                    switch (name)
                    {
                        case "Stand": return Action.Stand;
                        case "Walk": return Action.Walk;
                        case "Jump": return Action.Jump;
                        case "Fly": return Action.Fly;
                        case "Ladder": return Action.Ladder;
                        case "Rope": return Action.Rope;
                        case "Alert": return Action.Alert;
                        case "Dead": return Action.Dead;
                        case "Sit": return Action.Sit;
                        case "StabT1": return Action.StabT1;
                        case "SwingP1": return Action.SwingP1;
                        case "StabT2": return Action.StabT2;
                        case "SwingPF": return Action.SwingPF;
                    }
                    Swift.Infra.Trace.Fail("Wrong Action : " + name);
                    return Action.Stand;
                }
            }

            /// <summary>
            /// A bucket of sprites that share one Ani name, plus a flattened list of their
            /// EzAutoSpriteBase components for the alpha and color passes.
            /// </summary>
            public class Sort
            {
                public Sort(string name)
                {
                    // Starts out changed so the first Update builds the list.
                    Changed = true;
                    Name = name;
                    SpriteObjectList = new List<Creature.Animation.Sort.SpritePair>();
                    SpriteTree = new Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Node, Sprite>();
                }

                public bool Changed { get; set; }
                public string Name { get; private set; }
                public Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Node, Sprite> SpriteTree { get; private set; }
                public List<Creature.Animation.Sort.SpritePair> SpriteObjectList { get; private set; }

                public struct SpritePair
                {
                    public Sprite Info;
                    public EzAutoSpriteBase Object;
                }

                /// <summary>
                /// Rebuilds SpriteObjectList from SpriteTree when Changed is set; the constructor
                /// and both load callbacks set it. Sprites without a loaded object are skipped. A
                /// root EzAutoSpriteBase gives one pair; otherwise every such component in the
                /// children, inactive ones included, gets its own pair sharing one Sprite. Example:
                /// a prefab with no root component and three child sprites adds three pairs.
                /// </summary>
                public void Update()
                {
                    if (false == Changed) { return; }

                    SpriteObjectList.Clear();
                    foreach (var pair in SpriteTree)
                    {
                        if (null == pair.Value.Resource.Value) { continue; }

                        var component = pair.Value.Resource.Value.GetComponent<EzAutoSpriteBase>();
                        if (null != component)
                        {
                            SpriteObjectList.Add(new SpritePair(){ Info = pair.Value, Object = component });
                        }
                        else
                        {
                            var componentList = pair.Value.Resource.Value.GetComponentsInChildren<EzAutoSpriteBase>(true);
                            foreach (var cpt in componentList)
                            {
                                SpriteObjectList.Add(new SpritePair() { Info = pair.Value, Object = cpt });
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Values follow declaration order from Stand = 0, and Container keys its tree by this
            /// int value.
            /// </summary>
            public enum Action : int
            {
                Stand,
                Walk,
                Jump,
                Fly,
                Ladder,
                Rope,
                Alert,
                Dead,
                Sit,
                StabT1,
                SwingP1,
                StabT2,
                SwingPF,
            }

            public struct Frame
            {
                public int endTick;
                public bool loop;
                public ClientLogic.NXml.NCharacter.NAnimation.NData.Frame flyweight;
            }
        }

        /// <summary>
        /// Queue of timed animation frames exposed to callers; each entry carries its end tick,
        /// loop flag and frame data.
        /// </summary>
        private Queue<Creature.Animation.Frame> animationFrameQueue = new Queue<Animation.Frame>();
        public Queue<Creature.Animation.Frame> AnimationFrameQueue { get { return animationFrameQueue; } }

        public bool VerticalAnimation { get; set; }

        public bool DefaultAniBlank { get; set; }

        /// <summary>
        /// Reserve only stores the new facial flyweight and marks it changed; LastChangeTick and
        /// StandElapseTime are left for callers to manage.
        /// </summary>
        public class TFace
        {
            public TFace() { }
            public bool Changed { get; set; }
            public int LastChangeTick { get; set; }
            public ClientLogic.Table.NFlyweight.NCharacter.Facial.Flyweight Flyweight { get; set; }
            public float StandElapseTime { get; set; }
            public void Reserve(ClientLogic.Table.NFlyweight.NCharacter.Facial.Flyweight flyweight)
            {
                this.Changed = true;
                this.Flyweight = flyweight;
            }
        }
        public Creature.TFace Face { get; private set; }

        /// <summary>
        /// Describes what a player creature wears. Flyweights names the job, body parts, colors,
        /// suit items and vehicle, and NodeTree maps each setting node to the asset chosen for it.
        /// </summary>
        public class TDrawData
        {
            public class TFlyweights
            {
                public Logic.NTable.NFlyweight.NCharacter.Job.Flyweight Job;
                public Logic.NTable.NFlyweight.NStatic.Gender.Flyweight Gender;

                public Logic.NTable.NFlyweight.NCustomize.Body.BinaryFlyweight Body;
                public Logic.NTable.NFlyweight.NCustomize.Ear.BinaryFlyweight Ear;
                public Logic.NTable.NFlyweight.NCustomize.Face.BinaryFlyweight Face;
                public Logic.NTable.NFlyweight.NCustomize.LensColor.Flyweight LensColor;

                public Logic.NTable.NFlyweight.NCustomize.Hair.BinaryFlyweight Hair;
                public Logic.NTable.NFlyweight.NCustomize.HairColor.Flyweight HairColor;

                public List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> suitItemList;

                public ClientLogic.Table.NFlyweight.NVehicle.Vehicle.BinaryFlyweight Vehicle;
            }
            public TDrawData()
            {
                // Every node of the character setting is pre-seeded with a null asset, so each
                // node already has a key. Add throws if the setting lists one node twice.
                NodeTree = new Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Node, NBase.NObject.NFlyweight.Asset>();
                foreach (var pair in ClientLogic.NXml.XmlData.CharacterSetting.NodeTree)
                {
                    NodeTree.Add(pair.Value, null);
                }
            }
            public TDrawData.TFlyweights Flyweights { get; set; }
            public Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Node, NBase.NObject.NFlyweight.Asset> NodeTree { get; set; }
        }

        /// <summary>
        /// Pet equipment state. LoadSuccess reads EquipCode.Code to pick which child of the dummy
        /// equip prefab to show.
        /// </summary>
        public class TPetEquip
        {
            public TPetEquip() { }
            public Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight EquipCode { get; set; }
            public EzUVAnimation CurAnim { get; set; }
            public int Frame { get; set; }
            public EzSpriteRoot.WINDING_ORDER Winding { get; set; }
        }
        public Creature.TPetEquip PetEquip { get; set; }

        public class TRegenInfo
        {
            public int VisibleTimeLength;
            public string AnimName;
            public int AnimLength;
            public int FromTick;
            public int EndTick;
            public ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight Effect;
        }
        public Creature.TRegenInfo RegenInfo { get; set; }

        /// <summary>
        /// Ordered None, Dead, Corpse. DeadInfo and CorpseInfo hold an animation name, length,
        /// accumulated time and zombie time for the last two states.
        /// </summary>
        public enum EDeadState
        {
            None, Dead, Corpse
        }

        public class TDeadInfo
        {
            public string AnimName;
            public int AnimLength;
            public float Accum;
            public int ZombieTimeLength;
        }

        public Creature.TDeadInfo DeadInfo { get; set; }
        public Creature.TCorpseInfo CorpseInfo { get; set; }

        public class TCorpseInfo
        {
            public string AnimName;
            public int AnimLength;
            public float Accum;
            public int ZombieTimeLength;
        }

        /// <summary>
        /// State the creature reads from its owner. In this class only Direction is read, for
        /// sprite winding, and UpdateUIDummyAnimation tests the actor's concrete type.
        /// </summary>
        public interface IActor
        {
            bool Direction { get; }
            byte ActionBase { get; }
            byte ActionJump { get; }
            byte ActionExtra { get; }
            int VerticalSpeed { get; }
            ushort TerrainIndex { get; }
            ClientLogic.NXml.PC.WeaponType WeaponType { get; }
            ClientLogic.Table.NFlyweight.NVehicle.Vehicle.BinaryFlyweight Vehicle { get; }
            ushort StandMotionIndex { get; }
            bool IsEnter { get; }
            bool CheckOption(Logic.NTable.NSubFlyweight.Option.Type.EBoolean option);
            ClientLogic.Table.NFlyweight.NBattle.NSkill.BinaryActive.StateElement SkillState { get; }
            string QuestChangeAnimation { get; }
        }

        public Creature.IActor Actor { get; private set; }

        /// <summary>
        /// Bundles three Sort references: one for land actions, one for vertical actions and one
        /// for the front layer.
        /// </summary>
        public struct TSortProperty
        {
            public Creature.Animation.Sort LandAction;
            public Creature.Animation.Sort VerticalAction;
            public Creature.Animation.Sort Front;
        }

        /// <summary>
        /// Leaves Actor, Memento, Face and every Sort null. SetResource, ClearResource and the
        /// alpha and color passes therefore need the three-argument constructor.
        /// </summary>
        public Creature() { NodeChanged = false; }
        public Creature(Creature.IActor actor, int layer, UIWidget targetWidget)
        {
            NodeChanged = false;

            this.Actor = actor;
            this.Memento = new Creature.TMemento();

            // Each Sort's name matches the Ani string that GetSort routes to it; SortDefault
            // collects every other name.
            SortAction = new Creature.Animation.Sort("Action");
            SortFront = new Creature.Animation.Sort("Front");
            SortFace = new Creature.Animation.Sort("Face");
            SortDefault = new Creature.Animation.Sort("Default");
            SortVehicle = new Creature.Animation.Sort("Vehicle");
            SortPetEquip = new Creature.Animation.Sort("PetEquip");

            this.layer = layer;
            this.targetWidget = targetWidget;

            Face = new Creature.TFace();

            DefaultAniBlank = false;
        }
        /// <summary>
        /// Builds the player rig under the creature's GameObject: the Root hierarchy first, then
        /// the Vehicle hierarchy as a sibling, then fresh DrawData. Calling it twice without Clear
        /// throws, because buildGroup adds each setting group to groupTree with Dictionary.Add.
        /// </summary>
        public void BuildPlayerGroup()
        {
            rootGroup = buildGroup(
                 GameObject,
                 ClientLogic.NXml.XmlData.CharacterSetting.Root
            );

            // Head is the first group in groupTree whose GameObject is named "Head". If none
            // matches, headGroup stays null and GetHeadOffset returns zero.
            foreach (var pair in groupTree)
            {
                var group = pair.Value;
                if ("Head" == group.Object.name)
                {
                    this.headGroup = group;
                    break;
                }
            }

            buildGroup(
                 GameObject,
                 ClientLogic.NXml.XmlData.CharacterSetting.Vehicle
            );

            // Created only after the groups. Once DrawData exists, LoadSuccess filters multi-part
            // prefabs by the job's weapon code, so Flyweights.Job must be filled in before any
            // such load completes.
            this.DrawData = new Creature.TDrawData();
        }
        /// <summary>
        /// Adds a "Dummy" child at the creature's origin, keyed by a new empty setting group, and
        /// two nodes parented to it. dummyEquipNode's Ani of "PetEquip" routes its sprite into
        /// SortPetEquip.
        /// </summary>
        public void BuildDummyGroup()
        {
            var dummy = new Creature.Group();
            dummy.Object = new UnityEngine.GameObject("Dummy");
            dummy.Object.transform.parent = GameObject.transform;
            dummy.Object.transform.localScale = UnityEngine.Vector3.one;
            dummy.Object.transform.localPosition = UnityEngine.Vector3.zero;

            this.dummyGroup = new ClientLogic.NXml.NCharacter.CharacterSetting.Group();
            groupTree.Add(dummyGroup, dummy);

            dummyNode = new ClientLogic.NXml.NCharacter.CharacterSetting.Node();
            dummyNode.Parent = dummyGroup;

            dummyEquipNode = new ClientLogic.NXml.NCharacter.CharacterSetting.Node();
            dummyEquipNode.Ani = "PetEquip";
            dummyEquipNode.Parent = dummyGroup;
        }

        /// <summary>
        /// Works depth-first: creates this setting group's GameObject at its LocationPosition under
        /// parent, registers it, then recurses into each child group. Only the top group is
        /// returned.
        /// </summary>
        Creature.Group buildGroup(UnityEngine.GameObject parent, ClientLogic.NXml.NCharacter.CharacterSetting.Group groupFlyweight)
        {
            var group = new Creature.Group();
            group.Object = new UnityEngine.GameObject(groupFlyweight.Name);
            group.Object.transform.parent = parent.transform;
            group.Object.transform.localScale = UnityEngine.Vector3.one;
            group.Object.transform.localPosition = groupFlyweight.LocationPosition;

            groupTree.Add(groupFlyweight, group);
            foreach (var groupChild in groupFlyweight.ChildGroup)
            {
                buildGroup(group.Object, groupChild);
            }

            return group;
        }
        /// <summary>
        /// Unloads every sprite resource and forgets all sprites and groups, so a Build method can
        /// run again on a clean groupTree.
        /// </summary>
        public void Clear()
        {
            foreach(var sprite in spriteTree)
            {
                NBase.NProcess.NPerform.Resource.Unload(sprite.Value.Resource);
            }
            spriteTree.Clear();
            groupTree.Clear();
            rootGroup = null;

            DefaultAniBlank = false;
        }
        /// <summary>
        /// Routes a node's Ani name to its bucket. Null goes to SortAction, the five known names to
        /// their own Sort, and any other string to SortDefault; for example "Face" gives SortFace
        /// and "Body" gives SortDefault.
        /// </summary>
        Creature.Animation.Sort GetSort(string name)
        {
            if (null == name) { return SortAction; }
            switch (name)
            {
                case "Action": return SortAction;
                case "Front": return SortFront;
                case "Face": return SortFace;
                case "Vehicle": return SortVehicle;
                case "PetEquip": return SortPetEquip;
            }
            return SortDefault;
        }

        /// <summary>
        /// Returns null for an unknown node, a node whose load is still pending, or one without a
        /// resource handle. After LoadFailure the record has Pending false and is returned as well.
        /// </summary>
        public Sprite GetNode(ClientLogic.NXml.NCharacter.CharacterSetting.Node node)
        {
            Sprite info = null;
            spriteTree.TryGetValue(node, out info);
            if (null == info || info.Pending || null == info.Resource) { return null; }
            return info;
        }
        /// <summary>
        /// Null before BuildDummyGroup; otherwise the same rules as GetNode.
        /// </summary>
        public Sprite GetDummyNode()
        {
            if (null == dummyNode) { return null; }
            return GetNode(dummyNode);
        }

        /// <summary>
        /// Moves the whole Root hierarchy, and with it every sprite attached below it; does nothing
        /// before BuildPlayerGroup or after Clear.
        /// </summary>
        public void SetRootOffset(UnityEngine.Vector3 offset)
        {
            if (null == rootGroup) { return; }
            rootGroup.Object.transform.localPosition = offset;
        }

        public UnityEngine.Vector3 GetRootOffset()
        {
            if (null == rootGroup) { return UnityEngine.Vector3.zero; }
            return rootGroup.Object.transform.localPosition;
        }

        public UnityEngine.Vector3 GetHeadOffset()
        {
            if (null == headGroup) { return UnityEngine.Vector3.zero; }
            return headGroup.Object.transform.localPosition;
        }

        /// <summary>
        /// Starts loading an asset, with a second SD asset, for a node and replaces whatever the
        /// node held. An existing record is reused: its pending load is subtracted, it leaves its
        /// Sort, its old resource is unloaded, and it rejoins the Sort for the same node. The
        /// record itself is passed to the loader as the pair that the callbacks read back.
        /// </summary>
        public void SetResource(NBase.NObject.NFlyweight.Asset assetFlyweight, NBase.NObject.NFlyweight.Asset assetFlyweightSD, ClientLogic.NXml.NCharacter.CharacterSetting.Node node, uint priority, ClientLogic.Table.NFlyweight.NItemLayer.ImgData.BinaryFlyweight imgData = null)
        {
            Sprite info = null;
            var found = spriteTree.TryGetValue(node, out info);
            if (true == found)
            {
                // Undoes the count of a load being replaced, so the increment below keeps one
                // count per node.
                if (true == info.Pending)
                {
                    PendingCount--;
                }

                var srt = GetSort(info.Node.Ani);
                srt.SpriteTree.Remove(info.Node);

                NBase.NProcess.NPerform.Resource.Unload(info.Resource);
                info.Pending = true;
                info.Resource = null;
                info.Node = node;
                info.ImgData = imgData;

                srt = GetSort(info.Node.Ani);
                srt.SpriteTree.Add(info.Node, info);
            }
            else
            {
                info = new Sprite();
                info.Pending = true;
                spriteTree.Add(node, info);
                info.Node = node;
                info.ImgData = imgData;

                var srt = GetSort(info.Node.Ani);
                srt.SpriteTree.Add(info.Node, info);
            }

            // Hides the whole creature when the first load of a batch starts; tryPlay shows it
            // again once every load is answered. Example: two calls take the count 0 to 1 (hiding)
            // to 2, and the second answered load brings it back to 0 and shows the creature.
            if (0 == PendingCount)
            {
                GameObject.SetActive(false);
            }
            PendingCount++;

            // The returned handle is stored on the record. LoadSuccess asserts that the resource
            // it receives is still this handle.
            info.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(assetFlyweight, assetFlyweightSD, info, LoadSuccess, LoadFailure, false, priority);                                   
        }

        /// <summary>
        /// Same replacement and counting as the overload above, for a single asset without the SD
        /// variant.
        /// </summary>
        public void SetResource(NBase.NObject.NFlyweight.Asset assetFlyweight, ClientLogic.NXml.NCharacter.CharacterSetting.Node node, uint priority, ClientLogic.Table.NFlyweight.NItemLayer.ImgData.BinaryFlyweight imgData = null)
        {
            Sprite info = null;
            var found = spriteTree.TryGetValue(node, out info);
            if (true == found)
            {
                if (true == info.Pending)
                {
                    PendingCount--;
                }

                var srt = GetSort(info.Node.Ani);
                srt.SpriteTree.Remove(info.Node);

                NBase.NProcess.NPerform.Resource.Unload(info.Resource);
                info.Pending = true;
                info.Resource = null;
                info.Node = node;
                info.ImgData = imgData;

                srt = GetSort(info.Node.Ani);
                srt.SpriteTree.Add(info.Node, info);
            }
            else
            {
                info = new Sprite();
                info.Pending = true;
                spriteTree.Add(node, info);
                info.Node = node;
                info.ImgData = imgData;

                var srt = GetSort(info.Node.Ani);
                srt.SpriteTree.Add(info.Node, info);
            }

            if (0 == PendingCount)
            {
                GameObject.SetActive(false);
            }
            PendingCount++;

            info.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(assetFlyweight, info, LoadSuccess, LoadFailure, false, priority, false);
        }
        /// <summary>
        /// Drops a node's sprite entirely: it fixes PendingCount, leaves the Sort and sprite tree,
        /// and unloads the resource. The final tryPlay means clearing the last pending node makes
        /// the creature visible again.
        /// </summary>
        public void ClearResource(ClientLogic.NXml.NCharacter.CharacterSetting.Node node)
        {
            Sprite info = null;
            var found = spriteTree.TryGetValue(node, out info);
            if (false == found) { return; }

            if (true == info.Pending)
            {
                PendingCount--;
            }

            var srt = GetSort(info.Node.Ani);
            srt.SpriteTree.Remove(info.Node);

            NBase.NProcess.NPerform.Resource.Unload(info.Resource);
            info.Resource = null;
            spriteTree.Remove(node);
            NodeChanged = true;

            tryPlay();
        }

        /// <summary>
        /// Completion callback of the async load. It settles the count and marks the node's Sort
        /// for rebuild, then attaches the object under the node's parent group and picks the
        /// EzPackedSprite to configure. It then sets winding, UI clipping and sprite points, and
        /// finally tries to show the creature.
        /// </summary>
        void LoadSuccess(NBase.NObject.Resource.GameObject resource)
        {
            PendingCount--;
            NodeChanged = true;

            var info = resource.Pair as Sprite;
            info.Pending = false;

            var srt = GetSort(info.Node.Ani);
            srt.Changed = true;
            // The creature's object is gone, so the resource goes to the shared Releaser to be
            // unloaded instead of attached.
            if (null == GameObject)
            {
                GetReleaser().Insert(resource);
                spriteTree.Remove(info.Node);
                return;
            }

            // A prefab with its own EzPackedSprite is used as is. Otherwise the first child sprite
            // is taken, and the children are filtered below.
            var component = resource.Value.GetComponent<EzPackedSprite>(); 
            if (null == component)
            {
                component = resource.Value.GetComponentInChildren<EzPackedSprite>();
                var list = resource.Value.GetComponentsInChildren<UnityEngine.Transform>(true);
                foreach (var cpt in list)
                {

                    // Every descendant, including the prefab root, takes the creature's layer
                    // before any filtering.
                    cpt.gameObject.layer = this.layer;
                    if (null != DrawData)
                    {
                        // With DrawData (player rig), each child other than the prefab root stays
                        // active only if the last '_'-separated part of its name contains the
                        // job's cash weapon type code. Example: with code "AB", "Arm_AB" stays
                        // active and "Arm_CD" is hidden. The last kept child decides the
                        // configured component, which is null if that child has no EzPackedSprite.
                        if (cpt.gameObject == resource.Value.gameObject) { continue; }

                        var job = DrawData.Flyweights.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                        var weaponType = job.CashWeaponType.Flyweight;

                        string[] splited = cpt.name.Split('_');
                        if (1 > splited.Length)
                        {
                            cpt.gameObject.SetActive(false);
                            continue;
                        }

                        string code = splited[splited.Length - 1];
                        if (false == code.Contains(weaponType.Code.Value))
                        {
                            cpt.gameObject.SetActive(false);
                            continue;
                        }

                        cpt.gameObject.SetActive(true);

                        component = cpt.GetComponent<EzPackedSprite>();
                    }

                    // For the pet equip node, only the child named exactly after the equipped code
                    // is shown, set to z = -0.1 under its parent, and becomes the configured
                    // component; all other children are hidden.
                    if (info.Node == DummyEquipNode)
                    {
                        if (cpt.gameObject == resource.Value.gameObject) { continue; }
                        if (cpt.name != PetEquip.EquipCode.Code)
                        {
                            cpt.gameObject.SetActive(false);
                        }
                        else
                        {
                            cpt.gameObject.SetActive(true);
                            cpt.gameObject.transform.localPosition = new UnityEngine.Vector3(0, 0, -0.1f);

                            component = cpt.GetComponent<EzPackedSprite>();
                        }
                    }

                }
            }

            // Attaches under the group of the node's parent at its origin with unit scale; throws
            // if that group was not built.
            var group = groupTree[info.Node.Parent];

            resource.Value.transform.parent = group.Object.transform;
            resource.Value.transform.localPosition = UnityEngine.Vector3.zero;
            resource.Value.transform.localScale = UnityEngine.Vector3.one;
            resource.Value.gameObject.layer = this.layer;
            // Without a sprite component there is nothing to configure, but the count is already
            // settled, so the creature may still be shown.
            if (null == component)
            {
                tryPlay();
                return;
            }

            // Unless the node fixes its winding, a true Direction gives CCW and false gives CW.
            if (false == info.Node.FixedWinding)
            {
                var winding = Actor.Direction ? EzSpriteRoot.WINDING_ORDER.CCW : EzSpriteRoot.WINDING_ORDER.CW;
                component.SetWindingOrder(winding);
            }

            Swift.Infra.Trace.Assert(resource == info.Resource);
            if (null != targetWidget)
            {
                // In UI display, with the camera manager's UiPixelResizeCtrl off and a dummy group
                // present, sprites at least 120 wide are shrunk to 60% with pixel-perfect sizing
                // off. For example 200×300 becomes 120×180, while a width of 119 is left alone.
                if (UIBase.UIMain.Instance.CameraManager.UiPixelResizeCtrl)
                {

                }
                else if (null != dummyGroup && component.width >= 120)
                {
                    component.pixelPerfect = false;
                    component.autoResize = true;
                    component.SetSize(component.width * 0.6f, component.height * 0.6f);
                }

                // Ties the sprite's render queue to the target widget; this observer and the
                // clipper below are added on each UI load.
                var observer = component.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
                observer.Observe(targetWidget, -1);

                // The clipper gets the nearest parent UIPanel's world corners at indices 1, 2 and
                // 0, in the order the code labels bottom-left, top-right and top-left.
                var panel = NGUITools.FindInParents<UIPanel>(resource.Value);
                var corners = panel.worldCorners;
                var BL = corners[1];
                var TR = corners[2];
                var TL = corners[0];
                var clipper = component.gameObject.AddComponent<Clipper>();
                clipper.Initialize(component, BL, TR, TL);
            }

            // Records the SpritePoint of four key body nodes; sprites of other nodes leave these
            // properties untouched.
            if(info.Node == ClientLogic.NXml.XmlData.CharacterSetting.SkinBodyNode)
            {
                RootSpritePoint = component.GetComponent<ClientLogic.Sprite.SpritePoint>();
            }
            else if(info.Node == ClientLogic.NXml.XmlData.CharacterSetting.SkinRightArmNode)
            {
                RightArmSpritePoint = component.GetComponent<ClientLogic.Sprite.SpritePoint>();
            }
            else if(info.Node == ClientLogic.NXml.XmlData.CharacterSetting.WeaponNode)
            {
                WeaponSpritePoint = component.GetComponent<ClientLogic.Sprite.SpritePoint>();
            }
            else if (info.Node == ClientLogic.NXml.XmlData.CharacterSetting.SkinHeadNode)
            {
                HeadSpritePoint = component.GetComponent<ClientLogic.Sprite.SpritePoint>();
            }

            tryPlay();
        }

        /// <summary>
        /// A failed load settles the count and the Sort like a success but attaches nothing, so one
        /// failure does not keep the creature hidden.
        /// </summary>
        void LoadFailure(NBase.NObject.Resource.GameObject resource, string error)
        {
            PendingCount--;
            var info = resource.Pair as Sprite;
            info.Pending = false;

            var srt = GetSort(info.Node.Ani);
            srt.Changed = true;
            if (null == GameObject)
            {
                GetReleaser().Insert(resource);
                spriteTree.Remove(info.Node);
                return;
            }
            tryPlay();
        }

        /// <summary>
        /// Shows the creature only when no load is pending. If the base object's component is a
        /// creature component, its Update runs at once, so the newly visible rig is refreshed in
        /// the same frame.
        /// </summary>
        void tryPlay()
        {
            if (0 < PendingCount) { return; }

            GameObject.SetActive(true);

            var creatureComponent = component as NGameProcess.NCreature.Component;
            if (null != creatureComponent)
            {
                creatureComponent.Update();
            }
        }

        /// <summary>
        /// Last alpha requested through SetAlpha; 1 means fully opaque.
        /// </summary>
        private float alpha = 1.0f;
        public float GetAlpha()
        {
            return alpha;
        }
        /// <summary>
        /// Stores the alpha and flags it. While loads are pending the flag waits, and a later
        /// UpdateAlpha call applies it.
        /// </summary>
        public void SetAlpha(float alpha)
        {
            this.alpha = alpha;

            setAlpha = true;
            if (0 < PendingCount) { return; }

            UpdateAlpha();
        }

        /// <summary>
        /// Finds the sprite to fade: for normal nodes the root EzPackedSprite or else the first one
        /// in the children, for the dummy node the first one found from the root down. Only the
        /// alpha channel changes, and the value written is the stored alpha field.
        /// </summary>
        private void SetAlpha(Animation.Sort.SpritePair spritePair, float alpha)
        {
            EzPackedSprite component = null;
            if (dummyNode != spritePair.Info.Node)
            {
                component = spritePair.Info.Resource.Value.GetComponent<EzPackedSprite>();
                if (null == component)
                {
                    component = spritePair.Info.Resource.Value.GetComponentInChildren<EzPackedSprite>();
                }
            }
            else
            {
                component = spritePair.Info.Resource.Value.GetComponentInChildren<EzPackedSprite>();
            }
            if (null == component) { return; }

            UnityEngine.Color color = component.color;
            color.a = this.alpha;
            component.SetColor(color);
        }

        private bool setAlpha = false;
        /// <summary>
        /// Applies the flagged alpha to every pair in all six Sort lists and clears the flag. The
        /// lists are whatever each Sort's Update last built.
        /// </summary>
        public void UpdateAlpha()
        {
            if (false == setAlpha) { return; }

            setAlpha = false;

            foreach (var spritePair in this.SortAction.SpriteObjectList)
            {
                SetAlpha(spritePair, alpha);
            }

            foreach (var spritePair in this.SortDefault.SpriteObjectList)
            {
                SetAlpha(spritePair, alpha);
            }

            foreach (var spritePair in this.SortFace.SpriteObjectList)
            {
                SetAlpha(spritePair, alpha);
            }

            foreach (var spritePair in this.SortFront.SpriteObjectList)
            {
                SetAlpha(spritePair, alpha);
            }

            foreach (var spritePair in this.SortPetEquip.SpriteObjectList)
            {
                SetAlpha(spritePair, alpha);
            }

            foreach (var spritePair in this.SortVehicle.SpriteObjectList)
            {
                SetAlpha(spritePair, alpha);
            }
        }


        /// <summary>
        /// Last tint requested through SetColor; white by default.
        /// </summary>
        private UnityEngine.Color color = UnityEngine.Color.white;
        /// <summary>
        /// Same component lookup as the alpha helper, but it skips pending sprites and replaces the
        /// whole color, alpha included.
        /// </summary>
        private void SetColor(Animation.Sort.SpritePair spritePair, UnityEngine.Color color)
        {
            if (spritePair.Info.Pending) { return; }
            EzPackedSprite component = null;
            if (dummyNode != spritePair.Info.Node)
            {
                component = spritePair.Info.Resource.Value.GetComponent<EzPackedSprite>();
                if (null == component)
                {
                    component = spritePair.Info.Resource.Value.GetComponentInChildren<EzPackedSprite>();
                }
            }
            else
            {
                component = spritePair.Info.Resource.Value.GetComponentInChildren<EzPackedSprite>();
            }
            if (null == component) { return; }

            component.SetColor(color);
        }

        public UnityEngine.Color GetColor()
        {
            return color;
        }
        /// <summary>
        /// Stores the tint and flags it. It is applied now unless loads are pending, in which case
        /// a later UpdateColor applies it.
        /// </summary>
        public void SetColor(UnityEngine.Color color)
        {
            this.color = color;
            setColor = true;
            if (0 < PendingCount) { return; }
            UpdateColor();
        }

        private bool setColor = false;
        /// <summary>
        /// Applies the flagged color to every pair in all six Sort lists, then clears the flag so
        /// repeated calls do nothing.
        /// </summary>
        public void UpdateColor()
        {
            if (false == setColor) { return; }

            setColor = false;

            foreach (var spritePair in this.SortAction.SpriteObjectList)
            {
                SetColor(spritePair, color);
            }

            foreach (var spritePair in this.SortDefault.SpriteObjectList)
            {
                SetColor(spritePair, color);
            }

            foreach (var spritePair in this.SortFace.SpriteObjectList)
            {
                SetColor(spritePair, color);
            }

            foreach (var spritePair in this.SortFront.SpriteObjectList)
            {
                SetColor(spritePair, color);
            }

            foreach (var spritePair in this.SortPetEquip.SpriteObjectList)
            {
                SetColor(spritePair, color);
            }

            foreach (var spritePair in this.SortVehicle.SpriteObjectList)
            {
                SetColor(spritePair, color);
            }
        }

        /// <summary>
        /// Cleared by UpdateUIDummyAnimation when the NPC is not visible; otherwise set to whether
        /// the quest UI accepted the character head.
        /// </summary>
        public bool CheckNPCUpdate { get; set; }

        /// <summary>
        /// NPC 이고 애니메이션 적용이 설정 돼 있으며 대화 메뉴가 열려 있을때
        /// 애니메이션 처리를 하는 기능
        /// </summary>
        public void UpdateUIDummyAnimation()
        {
            // Skipped unless the flag is on and the creature's own object is active.
            if (!CheckNPCUpdate) { return; }
            if (!GameObject.activeSelf) { return; }

            EzPackedSprite[] components = GameObject.GetComponentsInChildren<EzPackedSprite>();
            if (null == components) { return; }

            // Only UIDummy actors go on, and the quest code decides their visibility. The flag
            // then takes the result of adding the head to the open quest menu, or to the quest
            // dialog when no menu is open. With neither open, the flag keeps its value.
            NGameObject.NObject.NCreature.Actor.UIDummy dummy = Actor as NGameObject.NObject.NCreature.Actor.UIDummy;
            if (null != dummy)
            {
                bool visible = NGameProcess.NField.NFunction.Quest.UpdateNpcAnimationInUI(dummy.DummyFlyweight, this);
                if (true == visible)
                {
                    var field = NGameObject.NObject.Static.Instance.Field;
                    if (null != field.QuestMenu)
                    {
                        CheckNPCUpdate = NGameProcess.NField.NFunction.QuestMenu.AddCharacterHead(this);
                    }
                    else if (null != field.QuestDialog)
                    {
                        CheckNPCUpdate = NGameProcess.NField.NFunction.QuestDialog.AddCharacterHead(this);
                    }
                }
                else
                {
                    CheckNPCUpdate = false;
                }
            }
        }
    }
}
