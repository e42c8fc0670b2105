/*
 * Sets up the "Client.ItemCharacterEffect" table in two forms. The sheet form is Flyweight, with
 * timing, radius, speed, offset and scale integers, a Type text and a list of Effect references.
 * The binary form is BinaryFlyweight, which holds the same values as plain fields.
 * Serializer.Serialize writes every sheet row in a fixed order: a ushort index, the enum as an
 * int, nine ints, an element count, then each element's Effect index. Deserialize reads that same
 * order back until an index read fails, and inserts each result into Static's BinaryContainer.
 * Effect references resolve through the Effect table's BinaryContainer, either while reading or
 * the first time they are accessed.
 */
using Logic.NTable.NFlyweight.NItem;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using Swift.Infra.NSheet;
using System.Collections.Generic;
using System;
using UnityEngine;
using ClientLogic.Table.NFlyweight.NEffect;

namespace ClientLogic.Table.NFlyweight.NItem
{
    public class CharacterEffect
    {
        /// <summary>
        /// One entry of the RandomEffect list. Its "Effect" column refers to an Effect row by
        /// index.
        /// </summary>
        public class EffectElement : AElement
        {
            public IndexRef<Effect.Flyweight> SheetEffect;

            public EffectElement()
            {
                SheetEffect = new IndexRef<Effect.Flyweight>("Effect", this);
            }

            private Effect.BinaryFlyweight effect;
            public Effect.BinaryFlyweight Effect
            {
                get
                {
                    // The lookup result is cached once it is found. If the lookup gives null, it
                    // is tried again on every access rather than cached.
                    if (effect == null) effect = NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(SheetEffect.Value);

                    return effect;
                }
            }
        }

        [Flyweight("Client.ItemCharacterEffect")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// These are stored as ints in the binary form (Emission 0, Trace 1). Reordering or
            /// inserting members changes how existing binary data is read.
            /// </summary>
            public enum EVisualType
            {
                Emission,
                Trace
            }

            public Code Code;

            /// <summary>
            /// 인덱스
            /// </summary>
            public Index Index;

            /// <summary>
            /// 타입
            /// </summary>
            public Text Type;

            /// <summary>
            /// Not a sheet column. OnAfterLoad parses it from the Type text, and Serialize writes
            /// this value rather than Type.
            /// </summary>
            public EVisualType eType;
            /// <summary>
            /// 연출 회수
            /// </summary>
            public Integer CreateCount;
            /// <summary>
            /// 연출 발생 시간 간격
            /// </summary>
            public Integer CreateTime;
            /// <summary>
            /// 연출 생존시간
            /// </summary>
            public Integer LifeTime;
            /// <summary>
            /// 연출 발생 범위
            /// </summary>
            public Integer CreateRadius;
            /// <summary>
            /// 이펙트 이동 속도
            /// </summary>
            public Integer MoveSpeed;
            /// <summary>
            /// 랜덤 포지션 오프셋X
            /// </summary>
            public Integer RandomPosOffSetX;
            /// <summary>
            /// 랜덤 포지션 오프셋Y
            /// </summary>
            public Integer RandomPosOffSetY;
            /// <summary>
            /// 랜덤 스케일 최소
            /// </summary>
            public Integer RandomScaleMin;
            /// <summary>
            /// 랜덤 스케일 최대
            /// </summary>
            public Integer RandomScaleMax;


            /// <summary>
            /// Written to the binary form as a count followed by each element's Effect index.
            /// </summary>
            public Elements<EffectElement> RandomEffect;


            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                Type = new Text("Type", this);
                CreateCount = new Integer("CreateCount", this);
                CreateTime = new Integer("CreateTime", this);
                LifeTime = new Integer("LifeTime", this);
                CreateRadius = new Integer("CreateRadius", this);
                MoveSpeed = new Integer("MoveSpeed", this);
                RandomPosOffSetX = new Integer("RandomPosOffSetX", this);
                RandomPosOffSetY = new Integer("RandomPosOffSetY", this);
                RandomScaleMin = new Integer("RandomScaleMin", this);
                RandomScaleMax = new Integer("RandomScaleMax", this);

                RandomEffect = new Elements<EffectElement>("RandomEffect", this);

                // Fallback values for these columns. RandomScaleMin and RandomScaleMax both
                // default to 100, so an unedited row has a fixed scale.
                CreateCount.SetDefault(1);
                CreateTime.SetDefault(1000);
                LifeTime.SetDefault(3000);
                CreateRadius.SetDefault(50);
                MoveSpeed.SetDefault(5);
                RandomPosOffSetX.SetDefault(0);
                RandomPosOffSetY.SetDefault(0);
                RandomScaleMin.SetDefault(100);
                RandomScaleMax.SetDefault(100);
            }
        }


        private class Extend : IExtend
        {
            public Extend() { }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                var item = flyweight as Flyweight;

                // Enum.Parse is case-sensitive here, so "Emission" and "Trace" parse but "trace"
                // throws ArgumentException, and null throws ArgumentNullException. Numeric text is
                // also accepted: "1" becomes Trace, and an out-of-range "5" parses without error.
                item.eType = (Flyweight.EVisualType)Enum.Parse(typeof(Flyweight.EVisualType), item.Type.Value);
            }


            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }

        /// <summary>
        /// The binary counterpart of EffectElement. It keeps only the Effect index and resolves it
        /// to a BinaryFlyweight.
        /// </summary>
        public class BinaryEffect
        {
            public ushort SheetEffect;

            private Effect.BinaryFlyweight effect;
            public Effect.BinaryFlyweight Effect
            {
                get
                {
                    if (effect == null) effect = NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(SheetEffect);

                    return effect;
                }
            }

            /// <summary>
            /// Writes only the element's Effect index. Deserialize reads it back into a ushort, so
            /// the two must stay matched.
            /// </summary>
            public static void Serialize(EffectElement flyweight, AWriter writer)
            {
                var sheetEffect = flyweight.SheetEffect.Value;

                writer.Write(sheetEffect);
            }
            public static void Deserialize(BinaryEffect flyweight, AReader reader)
            {
                reader.Read(out flyweight.SheetEffect);

                // Resolves the Effect right away. If the Effect table has no match yet, the Effect
                // getter tries again on a later access.
                flyweight.effect = NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(flyweight.SheetEffect);
            }
        }

        /// <summary>
        /// Runtime record whose fields match, one for one, what Serializer writes for each row.
        /// </summary>
        public class BinaryFlyweight
        {
            public ushort Index;

            public Flyweight.EVisualType eType;
            public int CreateCount;
            public int CreateTime;
            public int LifeTime;
            public int CreateRadius;
            public int MoveSpeed;
            public int RandomPosOffSetX;
            public int RandomPosOffSetY;
            public int RandomScaleMin;
            public int RandomScaleMax;
            public List<BinaryEffect> EffectElements = new List<BinaryEffect>();

        }

        public class Serializer : ISerializer
        {
            public void Serialize(AWriter writer)
            {
                // No total row count is written, so each row's record simply follows the last. The
                // reader finds the end when it can no longer read an index.
                foreach (Flyweight flyweight in Static.Instance.Container)
                {
                    ushort index = flyweight.Index.Value;

                    int eType            = (int)flyweight.eType;
                    int createCount      = flyweight.CreateCount.Value;
                    int createTime       = flyweight.CreateTime.Value;
                    int lifeTime         = flyweight.LifeTime.Value;
                    int createRadius     = flyweight.CreateRadius.Value;
                    int moveSpeed        = flyweight.MoveSpeed.Value;

                    int randomPosOffSetX = flyweight.RandomPosOffSetX.Value;
                    int randomPosOffSetY = flyweight.RandomPosOffSetY.Value;
                    int randomScaleMin = flyweight.RandomScaleMin.Value;
                    int randomScaleMax = flyweight.RandomScaleMax.Value;

                    // Write order: index, eType, the nine ints in this sequence, then count.
                    // Deserialize reads in exactly this order, so any change must be made on both
                    // sides.
                    writer.Write(index);

                    writer.Write(eType);
                    writer.Write(createCount);
                    writer.Write(createTime);
                    writer.Write(lifeTime);
                    writer.Write(createRadius);
                    writer.Write(moveSpeed);
                    writer.Write(randomPosOffSetX);
                    writer.Write(randomPosOffSetY);
                    writer.Write(randomScaleMin);
                    writer.Write(randomScaleMax);

                    // The count comes before the elements so the reader knows how many
                    // BinaryEffect entries to read for this row.
                    int count = flyweight.RandomEffect.Count;
                    writer.Write(count);

                    foreach (var item in flyweight.RandomEffect)
                    {
                        BinaryEffect.Serialize(item, writer);
                    }
                }
            }

            public void Deserialize(AReader reader)
            {
                // Only the index read is checked for success. The stream is expected to hold whole
                // records, and the loop stops at the first failed index read.
                while (true)
                {
                    ushort index;
                    int flyweightType , createCount , createTime , lifeTime , createRadius , moveSpeed , randomPosOffSetX, randomPosOffSetY, randomScaleMin, randomScaleMax , count;

                    var success = reader.Read(out index);

                    if (success == false) break;

                    reader.Read(out flyweightType);
                    reader.Read(out createCount);
                    reader.Read(out createTime);
                    reader.Read(out lifeTime);
                    reader.Read(out createRadius);
                    reader.Read(out moveSpeed);
                    reader.Read(out randomPosOffSetX);
                    reader.Read(out randomPosOffSetY);
                    reader.Read(out randomScaleMin);
                    reader.Read(out randomScaleMax);

                    BinaryFlyweight flyweight = new BinaryFlyweight();

                    flyweight.Index = index;

                    // The int is cast to the enum without a range check, so any stored value is
                    // accepted.
                    flyweight.eType = (Flyweight.EVisualType)flyweightType;
                    flyweight.CreateCount = createCount;
                    flyweight.CreateTime = createTime;
                    flyweight.LifeTime = lifeTime;
                    flyweight.CreateRadius = createRadius;
                    flyweight.MoveSpeed = moveSpeed;
                    flyweight.RandomPosOffSetX = randomPosOffSetX;
                    flyweight.RandomPosOffSetY = randomPosOffSetY;
                    flyweight.RandomScaleMin = randomScaleMin;
                    flyweight.RandomScaleMax = randomScaleMax;

                    reader.Read(out count);

                    for (int i = 0; i < count; i++)
                    {
                        BinaryEffect effect = new BinaryEffect();
                        BinaryEffect.Deserialize(effect, reader);
                        flyweight.EffectElements.Add(effect);
                    }

                    // Rows are keyed by their sheet index. The Effect getters use the same kind of
                    // key for lookups.
                    Static.Instance.BinaryContainer.Insert(index, flyweight);
                }
            }

            public void Link()
            {
            }

            public void Validate()
            {
            }
        }

        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// Filled by Serializer.Deserialize. It can only be replaced from inside Static; here
            /// it is set once, in the constructor.
            /// </summary>
            public BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }


            public Static() : base(new Extend())
            {

                this.BinaryContainer = new BinaryContainer<BinaryFlyweight>();

                // Attaches the Serializer to this facade, which ties the binary read and write to
                // this table.
                this.SetSerializer(new Serializer());
            }

            /// <summary>
            /// Built when the type initializes rather than on first read, so the BinaryContainer
            /// and Serializer exist before any access.
            /// </summary>
            private static Static instance = new Static();
            public static Static Instance { get { return instance; } }
        }
    }
}
