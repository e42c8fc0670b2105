/*
 * Defines the client's activator table in two forms: sheet rows (Flyweight, with its effect lists
 * and an optional additional-effect block) and the runtime BinaryFlyweight. Rows load through the
 * facade in Static. After each row loads, Extend checks that every condition names an EBoolean
 * member. Serializer writes all loaded rows to a binary stream, and its Deserialize reads them
 * back and stores each BinaryFlyweight in HandleIndexContainer under its handle. A binary effect
 * finds its effect through the Effect table's binary container, so effects must be deserialized
 * before Index is read.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using System.Collections.Generic;
using EBoolean = Logic.NTable.NSubFlyweight.Option.Type.EBoolean;

namespace ClientLogic.Table.NFlyweight.NBattle.NSkill
{
    /// <summary>
    /// Client part of the activators: the animation a skill state plays and the effects it shows.
    /// An effect starts TimeLength ticks after the state. Effects whose condition option the user
    /// has on replace the regular ones; the additional effect is shown on top of either when its
    /// condition is on. Each row gets a ushort handle that skills carry in their binary form in
    /// place of the code.
    /// </summary>
    public class Activator
    {
        /// <summary>
        /// A regular effect; the list ends at the first element without an effect.
        /// </summary>
        public class EffectElement : AElement
        {
            public IndexRef<NEffect.Effect.Flyweight> Effect;
            public Integer TimeLength;

            public EffectElement()
            {
                Effect = new IndexRef<NEffect.Effect.Flyweight>("Effect", this);
                TimeLength = new Integer("TimeLength", this);
                // An empty cell gives 0, so the effect starts together with the state.
                TimeLength.SetDefault(0);
            }
        }

        /// <summary>
        /// An effect shown only while the user's option named by Condition is on.
        /// </summary>
        public class OptionalEffectElement : AElement
        {
            public IndexRef<NEffect.Effect.Flyweight> Effect;
            public Text Condition;
            public Integer TimeLength;

            public OptionalEffectElement()
            {
                Effect = new IndexRef<NEffect.Effect.Flyweight>("Effect", this);
                Condition = new Text("Condition", this);
                TimeLength = new Integer("TimeLength", this);
                TimeLength.SetDefault(0);
            }
        }

        /// <summary>
        /// A single optional effect rather than a list. Its fields match OptionalEffectElement, so
        /// Serializer writes it with the same layout.
        /// </summary>
        public class AdditionalEffectSub : SubFlyweight
        {
            public IndexRef<NEffect.Effect.Flyweight> Effect;
            public Text Condition;
            public Integer TimeLength;

            public AdditionalEffectSub(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                Effect = new IndexRef<NEffect.Effect.Flyweight>("Effect", this);
                Condition = new Text("Condition", this);
                TimeLength = new Integer("TimeLength", this);
                TimeLength.SetDefault(0);
            }
        }

        [Flyweight("Client.Activator")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// The handle written first for each row in the binary stream and used as the key of
            /// HandleIndexContainer.
            /// </summary>
            public ushort handleIndex;

            /// <summary>
            /// Every Flyweight instance in the process shares this counter. Under ushort
            /// arithmetic, the 65536th construction gets 0 again.
            /// </summary>
            private static ushort s_handleIndex = 0;
            public Code Code;
            public Text AnimationName;
            public Elements<EffectElement> Effect;
            /// <summary>
            /// Shows one of the regular effects, picked at random, instead of all of them.
            /// </summary>
            public Bool EffectRandom;
            public Elements<OptionalEffectElement> OptionalEffect;
            public AdditionalEffectSub AdditionalEffect;

            public Flyweight()
            {
                // Handles count up from 1 in construction order, so 0 stands for no activator.
                s_handleIndex++;
                // The handle is taken at construction, before any cell is read. A row's handle
                // therefore follows the order in which rows are built, not its Code: the third
                // activator built gets 3.
                handleIndex = s_handleIndex;

                Code = new Code("Code", this);
                AnimationName = new Text("AnimationName", this);
                Effect = new Elements<EffectElement>("Effect", this);
                EffectRandom = new Bool("EffectRandom", this);
                OptionalEffect = new Elements<OptionalEffectElement>("OptionalEffect", this);
                AdditionalEffect = new AdditionalEffectSub("AdditionalEffect", this);

                EffectRandom.SetDefault(false);
                // Lets AdditionalEffect be left blank. Extend and Serializer then find its Null
                // flag set and skip it.
                AdditionalEffect.SetNullable();
            }
        }

        /// <summary>
        /// Hooks handed to the facade. Only the after-load check does any work.
        /// </summary>
        class Extend : IExtend
        {
            /// <summary>
            /// A condition that names no boolean option throws and fails the row.
            /// </summary>
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                Flyweight activator = flyweight as Flyweight;
                foreach (OptionalEffectElement element in activator.OptionalEffect)
                {
                    // The parsed value is discarded. The call runs only so that an unknown or
                    // empty name throws during load, before Deserialize parses the same text again
                    // at read-back.
                    Enum.Parse(typeof(EBoolean), element.Condition.Value);
                }
                // A blank additional effect has no condition to check.
                if (false == activator.AdditionalEffect.Null)
                {
                    Enum.Parse(typeof(EBoolean), activator.AdditionalEffect.Condition.Value);
                }
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }

        /// <summary>
        /// Runtime form rebuilt from the binary stream. It holds effect indices and parsed
        /// conditions instead of sheet cells.
        /// </summary>
        public class BinaryFlyweight
        {
            /// <summary>
            /// Regular, optional and additional effects all share this element. Regular ones carry
            /// an empty condition.
            /// </summary>
            public class EffectElement
            {
                /// <summary>
                /// Set on the additional effect only, when the activator has none.
                /// </summary>
                public bool Null;
                /// <summary>
                /// Stays at the enum's zero value when the stored condition is empty.
                /// </summary>
                public EBoolean eCondition;
                public ushort EffectIndex;
                public uint TimeLength;

                /// <summary>
                /// The effect shown.
                /// </summary>
                public NEffect.Effect.BinaryFlyweight Index
                {
                    // Searches the Effect table's binary container on every access, keyed by the
                    // stored ushort index.
                    get { return NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(EffectIndex); }
                }

                /// <summary>
                /// Takes the three cells instead of an element, so all three element kinds share
                /// one layout: effect index, condition text, then time length.
                /// </summary>
                public static void Serialize(IndexRef<NEffect.Effect.Flyweight> effect, string condition, Integer timeLength, AWriter writer)
                {
                    writer.Write(effect.Value);
                    writer.Write(condition);
                    writer.Write(timeLength.Value);
                }

                public static EffectElement Deserialize(AReader reader)
                {
                    EffectElement element = new EffectElement();
                    reader.Read(out element.EffectIndex);
                    string condition;
                    reader.Read(out condition);
                    // Regular effects store an empty condition, on which Enum.Parse would throw,
                    // so parsing is skipped for them.
                    if (false == string.IsNullOrEmpty(condition))
                    {
                        element.eCondition = (EBoolean)Enum.Parse(typeof(EBoolean), condition);
                    }
                    int timeLength;
                    reader.Read(out timeLength);
                    // In the default unchecked context, a stored -1 becomes 4294967295. 0 and
                    // positive values keep their value.
                    element.TimeLength = (uint)timeLength;
                    return element;
                }
            }

            public ushort handleIndex;
            public string Code;
            public string AnimationName;
            public List<EffectElement> Effect = new List<EffectElement>();
            public bool EffectRandom;
            public List<EffectElement> OptionalEffect = new List<EffectElement>();
            /// <summary>
            /// Never null after Deserialize. A missing additional effect is an element with Null
            /// set, so callers test Null rather than null.
            /// </summary>
            public EffectElement AdditionalEffect;
        }

        public class Serializer : ISerializer
        {
            /// <summary>
            /// Each effect is its index, condition and time length; the additional effect is
            /// written after a null flag. Deserialize mirrors this order.
            /// </summary>
            public void Serialize(AWriter writer)
            {
                // Writes rows back to back in container order, with no row count. The reader stops
                // when a handle can no longer be read.
                foreach (AFlyweight aflyweight in Static.Instance.Container)
                {
                    Flyweight flyweight = aflyweight as Flyweight;
                    writer.Write(flyweight.handleIndex);
                    writer.Write(flyweight.Code.Value);
                    writer.Write(flyweight.AnimationName.Value);
                    writer.Write(flyweight.Effect.Count);
                    foreach (EffectElement element in flyweight.Effect)
                    {
                        // Regular effects have no condition, so an empty string keeps the shared
                        // element layout.
                        BinaryFlyweight.EffectElement.Serialize(element.Effect, string.Empty, element.TimeLength, writer);
                    }
                    writer.Write(flyweight.EffectRandom.Value);
                    writer.Write(flyweight.OptionalEffect.Count);
                    foreach (OptionalEffectElement element in flyweight.OptionalEffect)
                    {
                        BinaryFlyweight.EffectElement.Serialize(element.Effect, element.Condition.Value, element.TimeLength, writer);
                    }
                    AdditionalEffectSub additional = flyweight.AdditionalEffect;
                    writer.Write(additional.Null);
                    if (false == additional.Null)
                    {
                        BinaryFlyweight.EffectElement.Serialize(additional.Effect, additional.Condition.Value, additional.TimeLength, writer);
                    }
                }
            }

            public void Deserialize(AReader reader)
            {
                while (true)
                {
                    BinaryFlyweight flyweight = new BinaryFlyweight();
                    // A failed read of the handle marks the end of the stream and ends the loop.
                    if (false == reader.Read(out flyweight.handleIndex))
                    {
                        break;
                    }
                    reader.Read(out flyweight.Code);
                    reader.Read(out flyweight.AnimationName);
                    int count;
                    reader.Read(out count);
                    for (int i = 0; i < count; ++i)
                    {
                        flyweight.Effect.Add(BinaryFlyweight.EffectElement.Deserialize(reader));
                    }
                    reader.Read(out flyweight.EffectRandom);
                    reader.Read(out count);
                    for (int i = 0; i < count; ++i)
                    {
                        flyweight.OptionalEffect.Add(BinaryFlyweight.EffectElement.Deserialize(reader));
                    }
                    bool isNull;
                    reader.Read(out isNull);
                    if (isNull)
                    {
                        // Built without reading, so nothing more is consumed for a blank
                        // additional effect.
                        flyweight.AdditionalEffect = new BinaryFlyweight.EffectElement();
                        flyweight.AdditionalEffect.Null = true;
                    }
                    else
                    {
                        flyweight.AdditionalEffect = BinaryFlyweight.EffectElement.Deserialize(reader);
                    }
                    // Dictionary.Add throws on a duplicate key, so each handle may appear only
                    // once in the stream.
                    Static.Instance.HandleIndexContainer.Add(flyweight.handleIndex, flyweight);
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
            /// The single shared instance, created by the static initializer.
            /// </summary>
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            /// <summary>
            /// The binary activators by handle.
            /// </summary>
            public Dictionary<ushort, BinaryFlyweight> HandleIndexContainer { get; private set; }

            /// <summary>
            /// Passes Extend to the facade and installs the Serializer. HandleIndexContainer stays
            /// empty until Deserialize fills it.
            /// </summary>
            public Static() : base(new Extend())
            {
                HandleIndexContainer = new Dictionary<ushort, BinaryFlyweight>();
                SetSerializer(new Serializer());
            }
        }
    }
}
