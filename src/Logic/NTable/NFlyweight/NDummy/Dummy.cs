/*
 * Defines the Dummy table of spawnable entries. Each entry is typed by one of seven registered
 * names (Monster, NPC, Stuff, Pet, Servant, Totem, MagicDebris) and carries one nullable column
 * group per type. Extend runs after-load hooks for the groups that are present, link hooks chosen
 * by Type, and validation that the group matching Type is filled. BinaryFlyweight's static
 * Serialize and Deserialize write and read the type name, flags, all seven groups in a fixed order
 * and then the Arrange handles; ArrangeList turns those handles into Arrange records lazily. The
 * Static facade's CodeIndexContainer delegates lookups to the ClientLogic Dummy container and
 * returns the Logic object attached to each result.
 */
#pragma warning disable 0414 
using System.Collections.Generic;

using Logic.NTable.NFlyweight.NCharacter;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NTable.NFlyweight.NWorld;

using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Swift.Infra;

namespace Logic.NTable.NFlyweight.NDummy
{
    public class Dummy
    {
        [Flyweight("Dummy")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;
            public StrategyRef Type;
            /// <summary>
            /// A plain field rather than a sheet column, so the false set in the constructor is
            /// what Serialize writes unless other code changes it.
            /// </summary>
            public bool Unique;   // 유일몬스터
            public Integer RegenTime;
            /// <summary>
            /// Filled by Arrange's OnAfterLink; Serialize writes the handles of these rows.
            /// </summary>
            public List<Arrange.Flyweight> ArrangeList = new List<Arrange.Flyweight>();

            public Monster.Flyweight Monster;
            public Stuff.Flyweight Stuff;
            public NPC.Flyweight Npc;
            public Pet.Flyweight Pet;

            public Servant.Flyweight Servant;
            public Totem.Flyweight Totem;
            public MagicDebris.Flyweight MagicDebris;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                // Type resolves names through the singleton's TypeRegister, whose constructor
                // registers all seven names before any row can be built through it.
                Type = new StrategyRef("Type", this, Dummy.Static.Instance.TypeRegister);
                RegenTime = new Integer("RegenTime", this);
                Unique= false;

                Monster = new Monster.Flyweight("Monster", this);
                Stuff = new Stuff.Flyweight("Stuff", this);
                Npc = new NPC.Flyweight("Npc", this);
                Pet = new Pet.Flyweight("Pet", this);
                Servant = new Servant.Flyweight("Servant", this);
                Totem = new Totem.Flyweight("Totem", this);
                MagicDebris = new MagicDebris.Flyweight("MagicDebris", this);

                RegenTime.SetDefault(0);

                // Every group is nullable, so a row fills only the group for its type;
                // OnAfterValidate then requires that the matching group is present.
                Monster.SetNullable();
                Stuff.SetNullable();
                Npc.SetNullable();
                Pet.SetNullable();
                Servant.SetNullable();
                Totem.SetNullable();
                MagicDebris.SetNullable();
            }
        }

        /// <summary>
        /// 확장 데이터
        /// </summary>
        private class Extend : IExtend
        {
            /// <summary>
            /// Only the Monster, Pet, Totem and Servant groups have after-load work, and each runs
            /// only when its group is present; Totem runs its own hook before its actor's.
            /// </summary>
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                Flyweight fly = (Flyweight)flyweight;

                if (!fly.Monster.Null)
                {
                    fly.Monster.Actor.OnAfterLoad();
                }
                
                if (!fly.Pet.Null)
                {
                    fly.Pet.Actor.OnAfterLoad();
                }

                if (!fly.Totem.Null)
                {
                    fly.Totem.OnAfterLoad();
                    fly.Totem.Actor.OnAfterLoad();
                }

                if (!fly.Servant.Null)
                {
                    fly.Servant.Actor.OnAfterLoad();
                }
            }

            /// <summary>
            /// Dispatches on Type.Text; Stuff, Totem and MagicDebris need no link step, NPC and Pet
            /// receive the owning row, and any unregistered name hits the assert.
            /// </summary>
            public void OnAfterLink()
            {
                foreach (AFlyweight flyweight in Static.Instance.Container)
                {
                    Flyweight fly = (Flyweight)flyweight;

                    // 몬스터, 펫, NPC, 오브젝트(Totem, Door등등)
                    if (fly.Type.Text == "Monster")
                    {
                        fly.Monster.OnAfterLink();
                    }
                    else if (fly.Type.Text == "NPC")
                    {
                        fly.Npc.OnAfterLink(fly);
                    }
                    else if (fly.Type.Text == "Stuff")
                    {
                    }
                    else if(fly.Type.Text == "Pet")
                    {
                        fly.Pet.OnAfterLink(fly);
                    }
                    else if (fly.Type.Text == "Servant")
                    {
                        fly.Servant.OnAfterLink();
                    }
                    else if (fly.Type.Text == "Totem")
                    {
                    }
                    else if (fly.Type.Text == "MagicDebris")
                    {
                    }
                    else
                    {
                        Swift.Infra.Trace.Assert(false);
                    }
                }
            }

            public void OnAfterValidate()
            {
                foreach (AFlyweight flyweight in Static.Instance.Container)
                {
                    Flyweight fly = (Flyweight)flyweight;

                    if (fly.Type.Text == "Monster")
                    {
                        if (fly.Monster.Null)
                        {
                            Swift.Infra.NSheet.Static.Error.ValidateFail("Monster Column is NULL " + fly.Code.Value);
                        }

                        // A monster using dead time slow requires the TimeSlow table to have a
                        // flyweight loaded.
                        if (fly.Monster.UseDeadTimeSlow.Value && TimeSlow.Static.Instance.Flyweight == null)
                        {
                            Swift.Infra.NSheet.Static.Error.ValidateFail("Monster UseDeadTimeSlow Enable Cannot find TimeSlow" + fly.Code.Value);
                        }
                    }
                    else if (fly.Type.Text == "NPC")
                    {
                        // Store and Shop may not both be set on an NPC; leaving both empty passes
                        // this check, and the NPC group itself is not checked for null.
                        if(fly.Npc.Store.Flyweight != null && fly.Npc.Shop.Null == false)
                        {
                            Swift.Infra.NSheet.Static.Error.ValidateFail("You only need to set either Store column or Shop column. : dummyCode => " + fly.Code.Value);
                        }
                    }
                    else if (fly.Type.Text == "Stuff")
                    {
                        if (fly.Stuff.Null)
                        {
                            Swift.Infra.NSheet.Static.Error.ValidateFail("Stuff Column is NULL " + fly.Code.Value);
                        }
                    }
                    else if (fly.Type.Text == "Pet")
                    {
                        if (fly.Pet.Null)
                        {
                            Swift.Infra.NSheet.Static.Error.ValidateFail("Pet Column is NULL " + fly.Code.Value);
                        }
                    }
                    else if (fly.Type.Text == "Servant")
                    {
                        if (fly.Servant.Null)
                        {
                            Swift.Infra.NSheet.Static.Error.ValidateFail("Servant Column is NULL " + fly.Code.Value);
                        }
                    }
                    else if (fly.Type.Text == "Totem")
                    {
                        if (fly.Totem.Null)
                        {
                            Swift.Infra.NSheet.Static.Error.ValidateFail("Totem Column is NULL " + fly.Code.Value);
                        }
                    }
                    else if (fly.Type.Text == "MagicDebris")
                    {
                        if (fly.MagicDebris.Null)
                        {
                            Swift.Infra.NSheet.Static.Error.ValidateFail("MagicDebris Column is NULL " + fly.Code.Value);
                        }
                    }
                    else
                    {
                        // Reached only when Type.Text matches none of the seven registered names.
                        Swift.Infra.Trace.Assert(false);
                    }
                }
            }

        }

        /// <summary>
        /// 바이너리 접근자
        /// </summary>
        public class BinaryFlyweight
        {
            public object pair;

            public string Code;
            public ushort Index;
            public IStrategy Type;
            public bool Unique;
            public int RegenTime;
            public Monster.BinaryFlyweight Monster = new Monster.BinaryFlyweight();
            public Stuff.BinaryFlyweight Stuff = new Stuff.BinaryFlyweight();
            public NPC.BinaryFlyweight Npc = new NPC.BinaryFlyweight();
            public Pet.BinaryFlyweight Pet = new Pet.BinaryFlyweight();
            public Servant.BinaryFlyweight Servant = new Servant.BinaryFlyweight();
            public Totem.BinaryFlyweight Totem = new Totem.BinaryFlyweight();
            public MagicDebris.BinaryFlyweight MagicDebris = new MagicDebris.BinaryFlyweight();

            /// <summary>
            /// Filled by Deserialize with Arrange handles; the public ArrangeList turns them into
            /// records on demand.
            /// </summary>
            private List<ushort> ArrangeIndexList = new List<ushort>();
            private List<Arrange.BinaryFlyweight> arrangeList = new List<Arrange.BinaryFlyweight>();
            public List<Arrange.BinaryFlyweight> ArrangeList
            {
                get
                {
                    // Rebuilds when the counts differ: for example, 3 handles read and an empty
                    // list give 3 searches. Null results are still added, so once rebuilt the
                    // counts match and the cached list is returned.
                    if (ArrangeIndexList.Count != arrangeList.Count)
                    {
                        arrangeList.Clear();

                        foreach (ushort handle in ArrangeIndexList)
                        {
                            arrangeList.Add(Arrange.Static.Instance.BinaryContainer.SearchIndex(handle));
                        }
                    }

                    return arrangeList;
                }
            }

            public List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> ChangeAnimList = new List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();

            public BinaryFlyweight()
            {
            }

            /// <summary>
            /// Writes the type name, Unique, RegenTime, the seven groups in fixed order, then the
            /// arrange count and handles; Code and Index are not written here, and Deserialize must
            /// read in exactly this order.
            /// </summary>
            public static void Serialize(Flyweight flyweight, AWriter writer)
            {
                string type = flyweight.Type.Text;
		        bool unique = flyweight.Unique;
		        int regenTime = flyweight.RegenTime.Value;
                writer.Write(type);
		        writer.Write(unique);
		        writer.Write(regenTime);
                Logic.NTable.NFlyweight.NDummy.Monster.BinaryFlyweight.Serialize(flyweight.Monster, writer);
                Logic.NTable.NFlyweight.NDummy.Stuff.BinaryFlyweight.Serialize(flyweight.Stuff, writer);
                NPC.BinaryFlyweight.Serialize(flyweight.Npc, writer);
                Logic.NTable.NFlyweight.NDummy.Pet.BinaryFlyweight.Serialize(flyweight.Pet, writer);
                Logic.NTable.NFlyweight.NDummy.Servant.BinaryFlyweight.Serialize(flyweight.Servant, writer);
                Logic.NTable.NFlyweight.NDummy.Totem.BinaryFlyweight.Serialize(flyweight.Totem, writer);
                Logic.NTable.NFlyweight.NDummy.MagicDebris.BinaryFlyweight.Serialize(flyweight.MagicDebris, writer);

                // The count comes first so Deserialize knows how many ushort handles to read.
                int arrangeCount = flyweight.ArrangeList.Count;
                writer.Write(arrangeCount);
                foreach (Arrange.Flyweight flyweightArrange in flyweight.ArrangeList)
                {
                    ushort eHandleIndex = flyweightArrange.HandleIndex;
                    writer.Write(eHandleIndex);
                }
            }

            /// <summary>
            /// Mirrors Serialize field for field and turns the stored type name back into a
            /// strategy through TypeRegister; Code and Index are left for the caller to set.
            /// </summary>
            public static void Deserialize(BinaryFlyweight flyweight, AReader reader)
            {
                string type;
		        reader.Read(out type);
                
                bool unique;
                reader.Read(out unique);

                int regenTime;
                reader.Read(out regenTime);
                flyweight.Type = Dummy.Static.Instance.TypeRegister.Search(type);
                flyweight.Unique = unique;
                flyweight.RegenTime = regenTime;
                Logic.NTable.NFlyweight.NDummy.Monster.BinaryFlyweight.Deserialize(flyweight.Monster, reader);
                Logic.NTable.NFlyweight.NDummy.Stuff.BinaryFlyweight.Deserialize(flyweight.Stuff, reader);
                NPC.BinaryFlyweight.Deserialize(flyweight.Npc, reader);
                Logic.NTable.NFlyweight.NDummy.Pet.BinaryFlyweight.Deserialize(flyweight.Pet, reader);
                Logic.NTable.NFlyweight.NDummy.Servant.BinaryFlyweight.Deserialize(flyweight.Servant, reader);
                Logic.NTable.NFlyweight.NDummy.Totem.BinaryFlyweight.Deserialize(flyweight.Totem, reader);
                Logic.NTable.NFlyweight.NDummy.MagicDebris.BinaryFlyweight.Deserialize(flyweight.MagicDebris, reader);

                int arrangeCount;
                reader.Read(out arrangeCount);
                // Handles are appended, so ArrangeIndexList grows with each Deserialize into the
                // same object.
                for (int n = 0; n < arrangeCount; n++)
                {
                    ushort eHandleIndex;
                    reader.Read(out eHandleIndex);
                    flyweight.ArrangeIndexList.Add(eHandleIndex);
                }
            }
        }

        /// <summary>
        /// 접근자 생성, 파일로 내보내기
        /// </summary>
        public class Serializer : ISerializer
        {
            /// <summary>
            /// Serialize and Deserialize are empty because per-row binary data goes through
            /// BinaryFlyweight's static methods; Link only runs Transfer's post-link step.
            /// </summary>
            public void Serialize(AWriter writer)
            {
            }

            public void Deserialize(AReader reader)
            {
            }

            public void Link()
            {
                Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight.OnAfterBinaryLink();
            }

            public void Validate()
            {
            }
        }


        /// <summary>
        /// Static 클래스
        /// </summary>
        public class Static : Facade<Flyweight>
        {
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            /// <summary>
            /// Holds the seven type names that the Type column and Deserialize resolve against.
            /// </summary>
            public Swift.Infra.NFlyweight.Register TypeRegister = new Swift.Infra.NFlyweight.Register();
            public CodeIndexContainer BinaryContainer { get; private set; }

            public Static() : base(new Extend())
            {
                TypeRegister.Regist("Monster");
                TypeRegister.Regist("NPC");
                TypeRegister.Regist("Stuff");
                TypeRegister.Regist("Pet");
                TypeRegister.Regist("Servant");
                TypeRegister.Regist("Totem");
                TypeRegister.Regist("MagicDebris");
                BinaryContainer = new CodeIndexContainer();
                SetSerializer(new Serializer());                
            }

            public class CodeIndexContainer
            {
                /// <summary>
                /// The cast keeps only the low 16 bits, so 65536 becomes 0 and 65537 becomes 1.
                /// </summary>
                public BinaryFlyweight SearchIndex(int index)
                {
                    return SearchIndex((ushort)index);
                }

                /// <summary>
                /// Delegates to the ClientLogic Dummy container and returns its Logic object, or
                /// null when no record has that index.
                /// </summary>
                public BinaryFlyweight SearchIndex(ushort index)
                {
                    ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight flyweight = ClientLogic.Table.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchIndex(index);
                    if (flyweight == null)
                    {
                        return null;
                    }
                    else
                    {
                        return flyweight.Logic;
                    }
                }

                /// <summary>
                /// Same delegation as SearchIndex, but looked up by code string.
                /// </summary>
                public BinaryFlyweight SearchCode(string code)
                {
                    ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight flyweight = ClientLogic.Table.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(code);
                    if (flyweight == null)
                    {
                        return null;
                    }
                    else
                    {
                        return flyweight.Logic;
                    }
                }
            }
        }
    }
}
