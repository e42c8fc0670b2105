/*
 * Reads and writes one battle calculation record and its sixteen sub-records to and from a binary
 * stream through AWriter and AReader. The outer record and each nested class here start with a
 * bool Null flag, and when it is true nothing else of that record is written or read. Serialize
 * walks the sub-records in one fixed order, and Deserialize must read them in exactly that order,
 * because the stream holds only values and list counts. References to other tables travel as a
 * ushort index or a string code. Most are resolved lazily through the static Buff, Result, Dummy
 * and Skill containers when first read. Buff lists are resolved while reading, and entries the
 * container does not find are dropped.
 */
using System.Collections.Generic;
using EBoolean = Logic.NTable.NSubFlyweight.Option.Type.EBoolean;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;

namespace Logic.NTable.NFlyweight.NBattle.NResult
{
    /// <summary>
    /// Deserialized form of a calculation: Null marks an absent record, Type is the strategy found
    /// from its text name, and one pre-allocated instance per sub-record receives its data in
    /// place.
    /// </summary>
    public class BinaryCalculate
    {
        /// <summary>
        /// When true, the stream holds only this flag, and Deserialize leaves Type and every
        /// sub-record as they were.
        /// </summary>
        public bool         Null;
        /// <summary>
        /// Set in Deserialize by looking up the written text in CalculateTypeRegister; Serialize
        /// writes the strategy's Text, so both sides must use names known to that register.
        /// </summary>
        public IStrategy    Type;

        /// <summary>
        /// Every sub-record is constructed up front so the static Deserialize methods can fill it
        /// in place; for the nested types below, a null field would throw on the first assignment
        /// inside their Deserialize.
        /// </summary>
        public Logic.NTable.NSubFlyweight.Attack.BinaryFlyweight         Attack              = new Logic.NTable.NSubFlyweight.Attack.BinaryFlyweight();
        public TBuff                   Buff                = new TBuff();
        public TConsumeServant         ConsumeServant      = new TConsumeServant();
        public THeal                   Heal                = new THeal();
        public TIndirect               Indirect            = new TIndirect();
        public TRemoveBuff             RemoveBuff          = new TRemoveBuff();
        public TRotationBuff           RotationBuff        = new TRotationBuff();
        public TRandomBuff             RandomBuff          = new TRandomBuff();
        public TServant                Servant             = new TServant();
        public TTotem                  Totem               = new TTotem();
        public TShot                   Shot                = new TShot();
        public TSkipActivator          SkipActivator       = new TSkipActivator();
        public TTargetEffect           TargetEffect        = new TTargetEffect();
        public TWaveShot               WaveShot            = new TWaveShot();
        public THitStayAir             HitStayAir          = new THitStayAir();
        public Logic.NTable.NSubFlyweight.MagicDebris.BinaryFlyweight         MagicDebris         = new Logic.NTable.NSubFlyweight.MagicDebris.BinaryFlyweight();

        /// <summary>
        /// Takes a Calculate-side record, whose values are unwrapped with .Value, and writes the
        /// flag, then the type text and the sub-records only when the record is present.
        /// </summary>
        public static void  Serialize(Calculate flyweight, AWriter writer)
        {
             var Null   = flyweight.Null;

            writer.Write(Null);

            // An absent record costs one bool and no sub-record follows it, so a reader must stop
            // at the same point.
            if (Null)
                return;

            var type    = flyweight.Type.Text;

            writer.Write(type);

            // This sequence is the wire layout: reordering, inserting or removing a call here
            // needs the identical change in Deserialize, or every later sub-record is read from
            // the wrong position.
            Logic.NTable.NSubFlyweight.Attack.BinaryFlyweight.Serialize(flyweight.Attack, writer);
            TBuff.Serialize(flyweight.Buff, writer);
            TConsumeServant.Serialize(flyweight.ConsumeServant, writer);
            THeal.Serialize(flyweight.Heal, writer);
            TIndirect.Serialize(flyweight.Indirect, writer);
            TRemoveBuff.Serialize(flyweight.RemoveBuff, writer);
            TRotationBuff.Serialize(flyweight.RotationBuff, writer);
            TRandomBuff.Serialize(flyweight.RandomBuff, writer);
            TServant.Serialize(flyweight.Servant, writer);
            TTotem.Serialize(flyweight.Totem, writer);
            TShot.Serialize(flyweight.Shot, writer);
            TSkipActivator.Serialize(flyweight.SkipActivator, writer);
            TTargetEffect.Serialize(flyweight.TargetEffect, writer);
            TWaveShot.Serialize(flyweight.WaveShot, writer);
            THitStayAir.Serialize(flyweight.HitStayAir, writer);
            Logic.NTable.NSubFlyweight.MagicDebris.BinaryFlyweight.Serialize(flyweight.MagicDebris, writer);
        }
        /// <summary>
        /// Mirror of Serialize that fills an existing instance instead of creating one; the caller
        /// supplies the object, and its sub-record fields must already be allocated.
        /// </summary>
        public static void  Deserialize(BinaryCalculate flyweight, AReader reader)
        {
            bool    Null;
            reader.Read(out Null);
            flyweight.Null  = Null;

            // For a null record, Type and the sub-records keep their prior contents, which on a
            // fresh instance are the constructed defaults with each sub-record's own Null still
            // false.
            if (flyweight.Null)
                return;

            string  type;
            reader.Read(out type);
            // The lookup result is stored as returned; what Search gives for an unknown name
            // depends on the register.
            flyweight.Type  = Result.Static.Instance.CalculateTypeRegister.Search(type);

            // Same order as Serialize; each call consumes exactly the values its counterpart
            // wrote.
            Logic.NTable.NSubFlyweight.Attack.BinaryFlyweight.Deserialize(flyweight.Attack, reader);
            TBuff.Deserialize(flyweight.Buff, reader);
            TConsumeServant.Deserialize(flyweight.ConsumeServant, reader);
            THeal.Deserialize(flyweight.Heal, reader);
            TIndirect.Deserialize(flyweight.Indirect, reader);
            TRemoveBuff.Deserialize(flyweight.RemoveBuff, reader);
            TRotationBuff.Deserialize(flyweight.RotationBuff, reader);
            TRandomBuff.Deserialize(flyweight.RandomBuff, reader);
            TServant.Deserialize(flyweight.Servant, reader);
            TTotem.Deserialize(flyweight.Totem, reader);
            TShot.Deserialize(flyweight.Shot, reader);
            TSkipActivator.Deserialize(flyweight.SkipActivator, reader);
            TTargetEffect.Deserialize(flyweight.TargetEffect, reader);
            TWaveShot.Deserialize(flyweight.WaveShot, reader);
            THitStayAir.Deserialize(flyweight.HitStayAir, reader);
            Logic.NTable.NSubFlyweight.MagicDebris.BinaryFlyweight.Deserialize(flyweight.MagicDebris, reader);
        }

        /// <summary>
        /// Single buff reference with a duration. The buff travels as a ushort table index and
        /// becomes a Buff flyweight only when Flyweight is first read.
        /// </summary>
        public class TBuff
        {
            public bool                     Null;
            public int                      TimeLength;

            /// <summary>
            /// Filled by Deserialize; 0 is also what Serialize writes when the source has no buff.
            /// </summary>
            ushort                          buffIndex;
                  /// <summary>
                  /// Cache filled by the Flyweight getter; it stays null until a lookup succeeds.
                  /// </summary>
                  Buff.BinaryFlyweight      flyweight;

            /// <summary>
            /// Looks the index up on first use and caches a hit; a miss leaves the cache null, so
            /// each later read repeats the search.
            /// </summary>
            public Buff.BinaryFlyweight    Flyweight
            {
                get
                {
                    if (flyweight == null)
                        flyweight   = Logic.NTable.NFlyweight.NBattle.Buff.Static.Instance.BinaryContainer.SearchIndex(buffIndex);
                        
                    return flyweight;
                }
            }

            /// <summary>
            /// Writes the Null flag, then the duration and the buff index only when the record is
            /// present.
            /// </summary>
            public static void  Serialize(Calculate.TBuff flyweight, AWriter writer)
            {
                 var Null   = flyweight.Null;
                 
                writer.Write(Null);

                if (Null)
                    return;
                
                var timeLength  = flyweight.TimeLength.Value;
                // The index is narrowed to ushort, so only values from 0 to 65535 survive intact;
                // for example, 65537 keeps its low 16 bits and is written as 1. A missing inner
                // flyweight is written as 0.
                var buffIndex   = ((flyweight.Flyweight.Flyweight == null) ? (ushort)0 : (ushort)flyweight.Flyweight.Flyweight.Index.Value);
                    
                // Int duration first, then the ushort index; Deserialize reads them with the same
                // types in the same order.
                writer.Write(timeLength);
                writer.Write(buffIndex);
            }
            /// <summary>
            /// Stores the values straight into this instance; when the flag is true, the other
            /// fields keep what they held.
            /// </summary>
            public static void  Deserialize(TBuff flyweight, AReader reader)
            {
                bool    Null;
                reader.Read(out Null);
                flyweight.Null  = Null;

                if (flyweight.Null)
                    return;

                int     timeLength;
                ushort  buffIndex;

                reader.Read(out timeLength);
                // Only the raw index is kept here, and resolving it waits for the Flyweight
                // getter, so the Buff container need not be ready until then.
                reader.Read(out buffIndex);

                flyweight.TimeLength    = timeLength;
                flyweight.buffIndex     = buffIndex;
            }
        }
        /// <summary>
        /// Carries one health percentage behind the usual Null flag.
        /// </summary>
        public class TConsumeServant
        {
            public bool Null;
            public int  HealthPercent;

            public static void  Serialize(Calculate.TConsumeServant flyweight, AWriter writer)
            {
                 var Null   = flyweight.Null;
                 
                writer.Write(Null);

                if (Null)
                    return;
                
                var healthPercent   = flyweight.HealthPercent.Value;

                writer.Write(healthPercent);
            }
            public static void  Deserialize(TConsumeServant flyweight, AReader reader)
            {
                bool    Null;
                reader.Read(out Null);
                flyweight.Null  = Null;

                if (flyweight.Null)
                    return;

                int healthPercent;

                reader.Read(out healthPercent);

                flyweight.HealthPercent = healthPercent;
            }
        }
        /// <summary>
        /// Restoration amounts in absolute and percent form for health and mana, a Relative
        /// strategy looked up by name, and the IgnoreHealToDamage flag.
        /// </summary>
        public class THeal
        {
            public bool     Null;

            public int      Health;
            public int      HealthPercent;
            public int      Mana;
            public int      ManaPercent;
            /// <summary>
            /// Travels as its Text and is found again through RelativeRegister on read; whatever
            /// Search returns for the name is stored.
            /// </summary>
            public IStrategy          Relative;

            public bool     IgnoreHealToDamage;

            public static void  Serialize(Calculate.THeal flyweight, AWriter writer)
            {
                 var Null   = flyweight.Null;
                 
                writer.Write(Null);

                if (Null)
                    return;

                var health              = flyweight.Health.Value;
                var healthPercent       = flyweight.HealthPercent.Value;
                var mana                = flyweight.Mana.Value;
                var manaPercent         = flyweight.ManaPercent.Value;
                var ignoreHealToDamage  = flyweight.IgnoreHealToDamage.Value;

                // Layout: health, health percent, mana, mana percent, relative name, ignore flag;
                // Deserialize consumes the same six values in this order.
                writer.Write(health);
                writer.Write(healthPercent);
                writer.Write(mana);
                writer.Write(manaPercent);
                writer.Write(flyweight.Relative.Text);
                writer.Write(ignoreHealToDamage);
            }
            public static void  Deserialize(THeal flyweight, AReader reader)
            {
                bool    Null;
                reader.Read(out Null);
                flyweight.Null  = Null;

                if (flyweight.Null)
                    return;

                int     health;
                int     healthPercent;
                int     mana;
                int     manaPercent;

                reader.Read(out health);
                reader.Read(out healthPercent);
                reader.Read(out mana);
                reader.Read(out manaPercent);

                flyweight.Health        = health;
                flyweight.HealthPercent = healthPercent;
                flyweight.Mana          = mana;
                flyweight.ManaPercent   = manaPercent;

                {
                    // The relative name sits between the four ints and the final bool, so it must
                    // be read exactly at this point.
                    string  text;
                    reader.Read(out text);
                    flyweight.Relative  = Result.Static.Instance.RelativeRegister.Search(text);
                }

                bool    ignoreHealToDamage;
                reader.Read(out ignoreHealToDamage);

                flyweight.IgnoreHealToDamage    = ignoreHealToDamage;
            }
        }
        /// <summary>
        /// Delayed effect description: a target kind, two durations, an effect value, a follow-up
        /// Result referenced by code, and a list of timed hit entries.
        /// </summary>
        public class TIndirect
        {
            public bool                       Null;

            /// <summary>
            /// Written as its underlying int, for example Position as 2, and cast straight back to
            /// ETarget on read.
            /// </summary>
            public ETarget                    eTarget;
            public int                        TimeLength;
            public int                        ResultTimeLength;
            /// <summary>
            /// Set by Deserialize; only the Result getter reads it, to run the lazy lookup.
            /// </summary>
            private string                          resultCode;
            public int                        Effect;
            /// <summary>
            /// Deserialize appends to this list, so reading into an instance that already has
            /// entries keeps the old ones ahead of the new.
            /// </summary>
            public List<HitElement>           Hit = new List<HitElement>();

            private         Result.BinaryFlyweight  result; 

            /// <summary>
            /// Looks up resultCode in the Result container on first read and caches a match; a miss
            /// is searched again on every read.
            /// </summary>
            public Result.BinaryFlyweight    Result
            {
                get
                {
                    if (result == null)
                        result  = Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.BinaryContainer.SearchCode(resultCode);
                        
                    return result;
                }
            }

            public static void  Serialize(Calculate.TIndirect flyweight, AWriter writer)
            {
                 var Null   = flyweight.Null;
                 
                writer.Write(Null);

                if (Null)
                    return;

                var target              = (int)flyweight.eTarget;
                var timeLength          = flyweight.TimeLength.Value;
                var resultTimeLength    = flyweight.ResultTimeLength.Value;
                var effect              = flyweight.Effect.Value;
                var resultCode          = flyweight.Result.Value;

                writer.Write(target);
                writer.Write(timeLength);
                writer.Write(resultTimeLength);
                writer.Write(effect);
                writer.Write(resultCode);

                // The count comes before the pairs so the reader knows how many order and
                // time-length pairs follow; an empty list writes just 0.
                var hitCount    = flyweight.Hit.Count;

                writer.Write(hitCount);

                foreach (var sub in flyweight.Hit)
                {
                    var order       = sub.Order.Value;
                    var timeLength2 = sub.TimeLength.Value;

                    writer.Write(order);
                    writer.Write(timeLength2);
                }
            }
            public static void  Deserialize(TIndirect flyweight, AReader reader)
            {
                bool    Null;
                reader.Read(out Null);
                flyweight.Null  = Null;

                if (flyweight.Null)
                    return;

                int     target;
                int     timeLength;
                int     resultTimeLength;
                int     effect;
                string  resultCode;

                reader.Read(out target);
                reader.Read(out timeLength);
                reader.Read(out resultTimeLength);
                reader.Read(out effect);
                reader.Read(out resultCode);

                flyweight.eTarget               = (ETarget)target;                
                flyweight.TimeLength            = timeLength;
                flyweight.ResultTimeLength      = resultTimeLength;
                flyweight.Effect                = effect;
                flyweight.resultCode            = resultCode;

                {
                    int hitCount;

                    reader.Read(out hitCount);

                    // A zero or negative count reads no pairs, because the loop runs only while i
                    // is below it.
                    for (int i = 0; i < hitCount; i++)
                    {
                        int	order;
                        int	timeLength2;

                        reader.Read(out order);
                        reader.Read(out timeLength2);

                        var/*new*/ hit	= new HitElement();

                        hit.Order		= order;
                        hit.TimeLength	= timeLength2;

                        flyweight.Hit.Add(hit);
                    }
                }
            }

            /// <summary>
            /// One timed hit; Order and TimeLength are read as a pair in that order.
            /// </summary>
            public class    HitElement
            {
                public int  Order;
                public int  TimeLength;
            }
            /// <summary>
            /// The numeric values 0 to 4, in declaration order, are what travel on the wire, so
            /// reordering or inserting members changes the meaning of stored data.
            /// </summary>
            public enum ETarget
            {
                None,
                Actor,
                Position,
                ActorGroundPosition,
                Target
            }
        }
        /// <summary>
        /// List of exchange entries, each pairing a stack count with a Result referenced by code.
        /// </summary>
        public class TRemoveBuff
        {
            public bool                             Null;

            public List<ExchangeElement>            Exchange    = new List<ExchangeElement>();

            /// <summary>
            /// One entry. The public setter with a private getter on resultCode lets Deserialize
            /// assign the code, while only ResultFlyweight reads it, to run the lookup.
            /// </summary>
            public class    ExchangeElement
            {
                         public int                 StackCount;
                Result.BinaryFlyweight              resultFlyweight;

                public string                       resultCode
                {
                    private get;
                    set;
                }
                /// <summary>
                /// Searches the Result container by code on first access and keeps a found result;
                /// a null result is searched again next time.
                /// </summary>
                public Result.BinaryFlyweight   ResultFlyweight
                {
                    get
                    {
                        if (resultFlyweight == null)
                        {
                            resultFlyweight = Result.Static.Instance.BinaryContainer.SearchCode(resultCode);
                        }

                        return resultFlyweight;
                    }
                }
            }

            public static void  Serialize(Calculate.TRemoveBuff flyweight, AWriter writer)
            {
                 var Null   = flyweight.Null;

                writer.Write(Null);

                if (Null)
                    return;

                {
                    // Count first, then for each entry the stack count and the result code,
                    // matching the read loop in Deserialize.
                    var exchangeCount   = flyweight.Exchange.Count;

                    writer.Write(exchangeCount);

                    var enumerator  = flyweight.Exchange.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        var element = enumerator.Current;

                        var stackCount  = element.StackCount.Value;
                        var resultCode  = element.Result.Flyweight.Code.Value;

                        writer.Write(stackCount);
                        writer.Write(resultCode);
                    }
                }
            }
            public static void  Deserialize(TRemoveBuff flyweight, AReader reader)
            {
                bool    Null;
                reader.Read(out Null);
                flyweight.Null  = Null;

                if (flyweight.Null)
                    return;

                {
                    int exchangeCount;

                    reader.Read(out exchangeCount);

                    // iEnd captures the count once. Each pass reads an int, then a string, and
                    // appends a new element, so for a non-negative count the list grows by exactly
                    // exchangeCount.
                    for(int i = 0, iEnd = exchangeCount; i < iEnd; ++i)
                    {
                        int     stackCount;
                        string  resultCode;

                        reader.Read(out stackCount);
                        reader.Read(out resultCode);

                        var/*new*/ exchange     = new ExchangeElement();

                        exchange.StackCount     = stackCount;
                        exchange.resultCode     = resultCode;

                        flyweight.Exchange.Add(exchange);
                    }
                }
            }
        }
        /// <summary>
        /// Duration plus an ordered list of buffs, sent as ushort indexes and resolved to
        /// flyweights as soon as they are read.
        /// </summary>
        public class TRotationBuff
        {
            public bool                     Null;
            
            public int                      TimeLength;
            public List<Buff.BinaryFlyweight>    Buff     = new List<Buff.BinaryFlyweight>();

            public static void  Serialize(Calculate.TRotationBuff flyweight, AWriter writer)
            {
                 var Null   = flyweight.Null;
                 
                writer.Write(Null);

                if (Null)
                    return;
                
                var timeLength  = flyweight.TimeLength.Value;

                writer.Write(timeLength);

                var buffCount   = flyweight.Buff.Count;

                writer.Write(buffCount);

                foreach (var sub in flyweight.Buff)
                {
                    // Each buff is reduced to its index, with the same ushort narrowing as in
                    // TBuff and 0 when the inner flyweight is missing.
                    var index      = ((sub.Flyweight.Flyweight == null) ? (ushort)0 : (ushort)sub.Flyweight.Flyweight.Index.Value);

                    writer.Write(index);
                }
            }
            public static void  Deserialize(TRotationBuff flyweight, AReader reader)
            {
                bool    Null;
                reader.Read(out Null);
                flyweight.Null  = Null;

                if (flyweight.Null)
                    return;

                int     timeLength;
                reader.Read(out timeLength);
                flyweight.TimeLength    = timeLength;

                int     buffCount;
                reader.Read(out buffCount);

                // Every index is read even when its lookup fails, which keeps the stream aligned.
                // Only found buffs are appended, so three indexes with one unknown give a list of
                // two.
                for (int i = 0; i < buffCount; i++)
                {
                    ushort  index;

                    reader.Read(out index);

                    var/*new*/ buff     = Logic.NTable.NFlyweight.NBattle.Buff.Static.Instance.BinaryContainer.SearchIndex(index);

                    if (buff != null)
                        flyweight.Buff.Add(buff);
                }
            }
        }
        /// <summary>
        /// Holds a duration, a single buff resolved on demand, a buff list resolved while reading,
        /// and a list of boolean-option conditions.
        /// </summary>
        public class TRandomBuff
        {
            public bool                         Null;
            
            public int                          TimeLength;
                   /// <summary>
                   /// Raw index set by Deserialize and resolved by BuffFlyweight on demand.
                   /// </summary>
                   ushort                       buffIndex;
                   Buff.BinaryFlyweight         buffFlyweight;
            
            public List<Buff.BinaryFlyweight>        Buff        = new List<Buff.BinaryFlyweight>();
            public List<OptionalElement>        Optional    = new List<OptionalElement>();

            /// <summary>
            /// Same caching rule as TBuff.Flyweight: a found buff is kept, and a miss repeats the
            /// search on each read.
            /// </summary>
            public Buff.BinaryFlyweight    BuffFlyweight
            {
                get
                {
                    if (buffFlyweight == null)
                        buffFlyweight   = Logic.NTable.NFlyweight.NBattle.Buff.Static.Instance.BinaryContainer.SearchIndex(buffIndex);
                        
                    return buffFlyweight;
                }
            }

            public static void  Serialize(Calculate.TRandomBuff flyweight, AWriter writer)
            {
                 var Null   = flyweight.Null;
                 
                writer.Write(Null);

                if (Null)
                    return;
                
                var timeLength      = flyweight.TimeLength.Value;
                // The option count is taken here but written only after the buff list, because the
                // layout puts the options last.
                var optionalCount   = flyweight.Optional.Count;
                var buffIndex       = ((flyweight.BuffFlyweight.Flyweight == null) ? (ushort)0 : (ushort)flyweight.BuffFlyweight.Flyweight.Index.Value);

                var buffCount       = flyweight.Buff.Count;

                // Layout: duration, single buff index, buff count, that many ushort indexes,
                // option count, then that many condition ints.
                writer.Write(timeLength);
                writer.Write(buffIndex);
                writer.Write(buffCount);

                foreach (var sub in flyweight.Buff)
                {
                    var index      = ((sub.Flyweight.Flyweight == null) ? (ushort)0 : (ushort)sub.Flyweight.Flyweight.Index.Value);

                    writer.Write(index);
                }

                {
                    writer.Write(optionalCount);

                    foreach (var sub in flyweight.Optional)
                    {
                        var eCondition  = (int)sub.eCondition;

                        writer.Write(eCondition);
                    }
                }
            }
            public static void  Deserialize(TRandomBuff flyweight, AReader reader)
            {
                bool    Null;
                reader.Read(out Null);
                flyweight.Null  = Null;

                if (flyweight.Null)
                    return;

                int     timeLength;
                ushort  buffIndex;

                reader.Read(out timeLength);
                reader.Read(out buffIndex);

                flyweight.TimeLength    = timeLength;
                flyweight.buffIndex     = buffIndex;
                int     buffCount;
                reader.Read(out buffCount);

                // Unknown indexes are skipped after being read, so Buff may end up shorter than
                // buffCount while the reader stays in step.
                for (int i = 0; i < buffCount; i++)
                {
                    ushort  index;

                    reader.Read(out index);

                    var buff = Logic.NTable.NFlyweight.NBattle.Buff.Static.Instance.BinaryContainer.SearchIndex(index);

                    if (buff != null)
                        flyweight.Buff.Add(buff);
                }

                {
                    int    optionalCount;

                    reader.Read(out optionalCount);

                    for(int i = 0; i < optionalCount; ++i)
                    {
                        int eCondition;

                        reader.Read(out eCondition);

                        var mOptional       = new OptionalElement();
                        
                        // The int is cast straight to EBoolean; C# accepts any int in such a cast,
                        // so a value with no named member is stored unchanged.
                        mOptional.eCondition    = (EBoolean)eCondition;

                        flyweight.Optional.Add(mOptional);
                    }
                }
            }

            public class    OptionalElement
            {
                public EBoolean eCondition;
            }
        }
        /// <summary>
        /// Duration, a count, a list of dummies referenced by code, and a list of boolean-option
        /// conditions.
        /// </summary>
        public class TServant
        {
            public bool                         Null;

            public int                          TimeLength;
            public int                          Count;

            /// <summary>
            /// Filled by Deserialize; each entry keeps only a dummy code and resolves the dummy on
            /// first use.
            /// </summary>
            public List<DummyElement>           DummyList   = new List<DummyElement>();
            public List<OptionalElement>        Optional    = new List<OptionalElement>();

            public static void  Serialize(Calculate.TServant flyweight, AWriter writer)
            {
                 var Null   = flyweight.Null;
                 
                writer.Write(Null);

                if (Null)
                    return;

                var timeLength  = flyweight.TimeLength.Value;
                var count       = flyweight.Count.Value;
                // dummyCount is written right after the two ints and before any code, so the
                // reader can take all three ints together before looping.
                var dummyCount  = flyweight.Dummy.Count;

                writer.Write(timeLength);
                writer.Write(count);
                writer.Write(dummyCount);

                {
                    var enumerator  = flyweight.Dummy.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        var element = enumerator.Current;
                        
                        // Only the dummy's code string goes on the wire; the reader rebuilds a
                        // DummyElement from it.
                        var dummyCode   = element.DummyRef.Flyweight.Code.Value;

                        writer.Write(dummyCode);
                    }
                }

                {
                    var optionalCount   = flyweight.Optional.Count;

                    writer.Write(optionalCount);

                    foreach (var sub in flyweight.Optional)
                    {
                        var eCondition  = (int)sub.eCondition;

                        writer.Write(eCondition);
                    }
                }
            }
            public static void  Deserialize(TServant flyweight, AReader reader)
            {
                bool    Null;
                reader.Read(out Null);
                flyweight.Null  = Null;

                if (flyweight.Null)
                    return;

                int     timeLength;
                int     count;
                int     dummyCount;

                reader.Read(out timeLength);
                reader.Read(out count);
                reader.Read(out dummyCount);

                flyweight.TimeLength    = timeLength;
                flyweight.Count         = count;

                {
                    string  dummyCode;

                    // Reads dummyCount strings; each element keeps just the code and looks up the
                    // dummy when DummyFlyweight is first read.
                    for (int i = 0, iEnd = dummyCount; i < iEnd; ++i )
                    {
                        reader.Read(out dummyCode);

                        var element     = new DummyElement();

                        element.dummyCode   = dummyCode;

                        flyweight.DummyList.Add(element);
                    }
                }

                {
                    int    optionalCount;

                    reader.Read(out optionalCount);

                    for(int i = 0; i < optionalCount; ++i)
                    {
                        int eCondition;

                        reader.Read(out eCondition);

                        var mOptional       = new OptionalElement();
                        
                        mOptional.eCondition    = (EBoolean)eCondition;

                        flyweight.Optional.Add(mOptional);
                    }
                }
            }

            /// <summary>
            /// Holds a dummy code and a cache for the Dummy flyweight it names.
            /// </summary>
            public class    DummyElement
            {
                public string       dummyCode;
                Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight     dummyFlyweight;

                /// <summary>
                /// Searches the Dummy container by code on first access; a found dummy is cached,
                /// and a miss is searched again on each access.
                /// </summary>
                public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight    DummyFlyweight
                {
                    get
                    {
                        if (dummyFlyweight == null)
                        {
                            dummyFlyweight = Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(dummyCode);
                        }

                        return dummyFlyweight;
                    }
                }
            }

            public class    OptionalElement
            {
                public EBoolean eCondition;
            }
        }
        /// <summary>
        /// Duration, one dummy referenced by code, and a list of integer clone offsets.
        /// </summary>
        public class TTotem
        {
            public bool                         Null;

            public int                          TimeLength;
                   Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight              dummy;

            /// <summary>
            /// Internal setter with a private getter: Deserialize assigns it, and only the Dummy
            /// getter reads it.
            /// </summary>
            internal string                     DummyCode
            {
                private get;
                set;
            }

            /// <summary>
            /// Lazy lookup of DummyCode in the Dummy container; found values are cached and misses
            /// are retried.
            /// </summary>
            public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight   Dummy
            {
                get
                {
                    if (dummy == null)
                        dummy   = Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(DummyCode);

                    return dummy;
                }
            }
            /// <summary>
            /// Private, so only Deserialize fills it here; each offset is a plain int appended in
            /// stream order.
            /// </summary>
            private		List<int>		        CloneOffset	= new List<int>();

            public static void  Serialize(Calculate.TTotem flyweight, AWriter writer)
            {
                 var Null   = flyweight.Null;
                 
                writer.Write(Null);

                if (Null)
                    return;
                
                var timeLength  = flyweight.TimeLength.Value;
                var dummyCode   = flyweight.Dummy.Flyweight.Code.Value;

                writer.Write(timeLength);
                writer.Write(dummyCode);

                // Count, then one int per offset; an empty list writes only 0.
                var cloneCount  = flyweight.CloneOffset.Count;

                writer.Write(cloneCount);

                foreach (var sub in flyweight.CloneOffset)
                {
                    var cloneOffset = sub.X.Value;

                    writer.Write(cloneOffset);
                }
            }
            public static void  Deserialize(TTotem flyweight, AReader reader)
            {
                bool    Null;
                reader.Read(out Null);
                flyweight.Null  = Null;

                if (flyweight.Null)
                    return;

                int     timeLength;
                string  dummyCode;

                reader.Read(out timeLength);
                reader.Read(out dummyCode);

                flyweight.TimeLength    = timeLength;
                flyweight.DummyCode     = dummyCode;

                int     cloneCount;

                reader.Read(out cloneCount);

                // Appends to the existing list, so offsets from an earlier read into the same
                // instance stay in front.
                for (int i = 0; i < cloneCount; i++)
                {
                    int cloneOffset;

                    reader.Read(out cloneOffset);

                    flyweight.CloneOffset.Add(cloneOffset);
                }
            }
        }
        /// <summary>
        /// Projectile description with the longest layout in this class: target and type enums,
        /// speed, effect values, a Result by code, timed hits, attack and link limits, option
        /// conditions, results per target count, then three flags and a height.
        /// </summary>
        public class TShot
        {
            public bool                       Null;
            public bool                       UseEmpty;
            public bool                       UseCurvedReturn;
            public bool                       UseAssassinsMarkShot;

            /// <summary>
            /// Both enums travel as ints in declaration order; for example, eTarget Target is 4 and
            /// eType Curved is 3.
            /// </summary>
            public ETarget                    eTarget;
            public EType                      eType;

            public int                        Speed;

            public int                        Effect;
                   /// <summary>
                   /// Set by Deserialize and read only by the Result getter.
                   /// </summary>
                   string                     resultCode;
            public int                        ResultEffect;

            public int                        LimitedAttackCount;
            public int                        LinkCount;

            public int                        CurvedReturnMaxHeight;

            public List<HitElement>           Hit             = new List<HitElement>();
            public List<OptionalElement>      Optional        = new List<OptionalElement>();
            public List<MultiResultElement>   MultiResult     = new List<MultiResultElement>();
                   Result.BinaryFlyweight           result;

            /// <summary>
            /// Looks up resultCode in the Result container on first access; a found result is
            /// cached and a miss is searched again.
            /// </summary>
            public Result.BinaryFlyweight  Result
            {
                get
                {
                    if (result == null)
                        result  = Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.BinaryContainer.SearchCode(resultCode);
                        
                    return result;
                }
            }

            public static void  Serialize(Calculate.TShot flyweight, AWriter writer)
            {
                 var Null   = flyweight.Null;
                 
                writer.Write(Null);

                if (Null)
                    return;
                
                var target          = (int)flyweight.eTarget;
                var type            = (int)flyweight.eType;
                var speed           = flyweight.Speed.Value;

                var effect          = flyweight.Effect.Value;
                var resultCode      = flyweight.Result.Value;
                var resultEffect    = flyweight.ResultEffect.Value;

                // The first six values are target, type, speed, effect, result code and result
                // effect; Deserialize reads them into locals in this exact order.
                writer.Write(target);
                writer.Write(type);
                writer.Write(speed);

                writer.Write(effect);
                writer.Write(resultCode);
                writer.Write(resultEffect);

                var hitCount    = flyweight.Hit.Count;

                writer.Write(hitCount);

                foreach (var sub in flyweight.Hit)
                {
                    var order       = sub.Order.Value;
                    var timeLength  = sub.TimeLength.Value;

                    writer.Write(order);
                    writer.Write(timeLength);
                }

                // The limit and link counts come after the hit list, not with the other leading
                // values, so the reader takes them only once the hits are consumed.
                var limitedAttackCount  = flyweight.LimitAttackCount.Value;
                var linkCount           = flyweight.LinkCount.Value;

                writer.Write(limitedAttackCount);
                writer.Write(linkCount);

                var optionalCount = flyweight.Optional.Count;

                writer.Write(optionalCount);

                foreach (var sub in flyweight.Optional)
                {
                    var eCondition = ((int)sub.eCondition);

                    writer.Write(eCondition);
                }

                // Each multi-result entry is a target count followed by a result code string.
                var multiResultCount    = flyweight.MultiResult.Count;

                writer.Write(multiResultCount);
                foreach (var sub in flyweight.MultiResult)
                {
                    var targetCount     = sub.TargetCount.Value;
                    var resultCode2     = sub.Result.Value;

                    writer.Write(targetCount);
                    writer.Write(resultCode2);
                }

                // The last four values close the record: three bools with an int between the
                // second and third. A reader that stopped early would pass them to the next
                // sub-record.
                var useEmpty = flyweight.UseEmpty.Value;

                writer.Write(useEmpty);

                var useCurvedReturn = flyweight.UseCurvedReturn.Value;

                writer.Write(useCurvedReturn);

                var curvedReturnMaxHeight = flyweight.CurvedReturnMaxHeight.Value;

                writer.Write(curvedReturnMaxHeight);
                
                var useAssassinsMarkShot = flyweight.UseAssassinsMarkShot.Value;

                writer.Write(useAssassinsMarkShot);
            }
            public static void  Deserialize(TShot flyweight, AReader reader)
            {
                bool    Null;
                reader.Read(out Null);
                flyweight.Null  = Null;

                if (flyweight.Null)
                    return;

                int     target;
                int     Type;
                int     speed;
                int     effect;
                string  resultCode;
                int     resultEffect;

                reader.Read(out target);
                reader.Read(out Type);
                reader.Read(out speed);
                reader.Read(out effect);
                reader.Read(out resultCode);
                reader.Read(out resultEffect);

                flyweight.eTarget               = (ETarget)target;
                flyweight.eType                 = (EType)Type;
                flyweight.Speed                 = speed;
                flyweight.Effect                = effect;
                flyweight.resultCode            = resultCode;
                flyweight.ResultEffect          = resultEffect;

                {
                    int hitCount;

                    reader.Read(out hitCount);

                    for (int i = 0; i < hitCount; i++)
                    {
                        int	order;
                        int	timeLength;

                        reader.Read(out order);
                        reader.Read(out timeLength);

                        var/*new*/ hit		= new HitElement();

                        hit.Order		= order;
                        hit.TimeLength	= timeLength;

                        flyweight.Hit.Add(hit);
                    }
                }

                {
                    int limitedAttackCount;
                    int linkCount;

                    reader.Read(out limitedAttackCount);
                    reader.Read(out linkCount);

                    flyweight.LimitedAttackCount    = limitedAttackCount;
                    flyweight.LinkCount             = linkCount;
                }

                {
                    int optionalCount;

                    reader.Read(out optionalCount);

                    for (int i = 0; i < optionalCount; i++)
                    {
                        int	eCondition;

                        reader.Read(out eCondition);

                        var/*new*/ mOptional        = new OptionalElement();

                        mOptional.eCondition    = (EBoolean)eCondition;

                        flyweight.Optional.Add(mOptional);
                    }
                }

                {
                    int multiResultCount;

                    reader.Read(out multiResultCount);

                    // Each entry keeps its code, and its Result is looked up later on demand.
                    for (int i = 0; i < multiResultCount; i++)
                    {
                        int     targetCount;
                        string  resultCode2;

                        reader.Read(out targetCount);
                        reader.Read(out resultCode2);

                        var mMultiResult        = new MultiResultElement();

                        mMultiResult.TargetCount    = targetCount;
                        mMultiResult.resultCode     = resultCode2;

                        flyweight.MultiResult.Add(mMultiResult);
                    }
                }

                {
                    // Each trailing value is read in its own block, in the exact order Serialize
                    // wrote them.
                    bool    useEmpty;
                    reader.Read(out useEmpty);
                    flyweight.UseEmpty = useEmpty;
                }
                
                {
                     bool    useCurvedReturn;
                     reader.Read(out useCurvedReturn);
                     flyweight.UseCurvedReturn = useCurvedReturn;
                }

                {
                    int     curvedReturnMaxHeight;
                    reader.Read(out curvedReturnMaxHeight);
                    flyweight.CurvedReturnMaxHeight = curvedReturnMaxHeight;
                }

                {
                    bool    useAssassinsMarkShot;
                    reader.Read(out useAssassinsMarkShot);
                    flyweight.UseAssassinsMarkShot = useAssassinsMarkShot;
                }
            }

            public class    HitElement
            {
                public int  Order;
                public int  TimeLength;
            }
            public class OptionalElement
            {
                public EBoolean eCondition;
            }
            /// <summary>
            /// Pairs a target count with a result code and caches the Result that code names.
            /// </summary>
            public class    MultiResultElement
            {
                public int		        TargetCount;
                public string           resultCode;
                Result.BinaryFlyweight	result;

                /// <summary>
                /// Lazy lookup of resultCode; a found result is kept and a miss is retried on each
                /// access.
                /// </summary>
                public Result.BinaryFlyweight  Result
                {
                    get
                    {
                        if (result == null)
                            result  = Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.BinaryContainer.SearchCode(resultCode);
                                
                        return result;
                    }
                }
            }
            /// <summary>
            /// Same names and numbering as TIndirect.ETarget but a distinct type; values pass
            /// between the two only through an int cast.
            /// </summary>
            public enum ETarget
            {
                None,
                Actor,
                Position,
                ActorGroundPosition,
                Target
            }
            /// <summary>
            /// Wire values 0 to 3 in declaration order, cast straight back from the int that was
            /// read.
            /// </summary>
            public enum EType
            {
                Normal,
                Linked,
                LimitedAttack,
                Curved
            }
        }
        /// <summary>
        /// References one skill by ushort index and resolves it lazily through the Skill container.
        /// </summary>
        public class TSkipActivator
        {
            public bool     Null;
          
            ushort          skillIndex;
            Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight   skillCode;

            /// <summary>
            /// Resolves skillIndex on first read and caches a found skill; a miss repeats the
            /// search.
            /// </summary>
            public Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight    SkillCode
            {
                get
                {
                    if (skillCode == null)
                        skillCode   = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(skillIndex);

                    return skillCode;
                }
            }

            public static void  Serialize(Calculate.TSkipActivator flyweight, AWriter writer)
            {
                 var Null   = flyweight.Null;
                 
                writer.Write(Null);

                if (Null)
                    return;
                
                // 0 is written when the source has no inner skill flyweight, and the reader cannot
                // tell that apart from a real index 0.
                var skillCode  = ((flyweight.SkillCode.Flyweight == null) ? (ushort)0 : flyweight.SkillCode.Flyweight.Index.Value);

                writer.Write(skillCode);
            }
            public static void  Deserialize(TSkipActivator flyweight, AReader reader)
            {
                bool     Null;
                reader.Read(out Null);
                flyweight.Null  = Null;

                if (flyweight.Null)
                    return;

                ushort   skillCode;

                reader.Read(out skillCode);
                
                // Only the index is stored; the lookup waits for the SkillCode getter.
                flyweight.skillIndex    = skillCode;
            }
        }
        /// <summary>
        /// Single effect value behind the Null flag.
        /// </summary>
        public class TTargetEffect
        {
            public bool     Null;
            public int      Effect;

            public static void  Serialize(Calculate.TTargetEffect flyweight, AWriter writer)
            {
                 var Null   = flyweight.Null;
                 
                writer.Write(Null);

                if (Null)
                    return;
                
                var effect  = flyweight.Effect.Value;

                writer.Write(effect);
            }
            public static void  Deserialize(TTargetEffect flyweight, AReader reader)
            {
                bool     Null;
                reader.Read(out Null);
                flyweight.Null  = Null;

                if (flyweight.Null)
                    return;

                int     effect;

                reader.Read(out effect);

                flyweight.Effect    = effect;
            }
        }
        /// <summary>
        /// Wave projectile settings: speed, effect, return flag, height and bullet offsets, two
        /// Results by code, a wave delay and two result durations.
        /// </summary>
        public class    TWaveShot
        {
            public bool     Null;

            public int      Speed;
            public int      Effect;
            public bool     Return;

            public int      BulletOffsetX;
            public int      BulletOffsetY;
            public int      MaxHeight;
            public int      WaveDelayTimeLength;
            
            int             WaveResultTimeLength;
            int             EndResultTimeLength;

            public string   waveResultCode;
            public string   endResultCode;
            
                   Result.BinaryFlyweight     waveResult;
                   Result.BinaryFlyweight     endResult;

            /// <summary>
            /// Lazy lookup of waveResultCode in the Result container; a found result is cached and
            /// a miss is retried.
            /// </summary>
            public Result.BinaryFlyweight  WaveResult
            {
                get
                {
                    if (waveResult == null)
                        waveResult  = Result.Static.Instance.BinaryContainer.SearchCode(waveResultCode);

                    return waveResult;
                }
            }
            /// <summary>
            /// Lazy lookup of endResultCode, with the same caching and retry rule as WaveResult.
            /// </summary>
            public Result.BinaryFlyweight   EndResult
            {
                get
                {
                    if (endResult == null)
                        endResult   = Result.Static.Instance.BinaryContainer.SearchCode(endResultCode);

                    return endResult;
                }
            }

            public static void  Serialize(Calculate.TWaveShot flyweight, AWriter writer)
            {
                 var Null   = flyweight.Null;
                 
                writer.Write(Null);

                if (Null)
                    return;
                
                var speed               = flyweight.Speed.Value;
                var effect              = flyweight.Effect.Value;
                var _return             = flyweight.Return.Value;
                
                var maxHeight           = flyweight.MaxHeight.Value;
                var bulletOffsetX       = flyweight.BulletOffsetX.Value;
                var bulletOffsetY       = flyweight.BulletOffsetY.Value;
                var waveResultCode      = flyweight.WaveResult.Value;
                var endResultCode       = flyweight.EndResult.Value;
                var waveDelayTimeLength = flyweight.WaveDelayTimeLength.Value;

                var waveResultTimeLength    = flyweight.WaveResultTimeLength.Value;
                var endResultTimeLength     = flyweight.EndResultTimeLength.Value;

                // Wire order: speed, effect, return, max height, offset X, offset Y, wave code,
                // end code, wave delay, wave result duration, end result duration.
                writer.Write(speed);
                writer.Write(effect);
                writer.Write(_return);
                
                writer.Write(maxHeight);
                writer.Write(bulletOffsetX);
                writer.Write(bulletOffsetY);
                writer.Write(waveResultCode);
                writer.Write(endResultCode);
                writer.Write(waveDelayTimeLength);
                
                writer.Write(waveResultTimeLength);
                writer.Write(endResultTimeLength);
            }
            public static void  Deserialize(TWaveShot flyweight, AReader reader)
            {
                bool     Null;
                reader.Read(out Null);
                flyweight.Null  = Null;

                if (flyweight.Null)
                    return;

                int     speed;
                int     effect;
                bool    _return;

                int     maxHeight;
                int     bulletOffsetX;
                int     bulletOffsetY;
                string  waveResultCode;
                string  endResultCode;
                int     waveDelayTimeLength;
                
                int     waveResultTimeLength;
                int     endResultTimeLength; 

                reader.Read(out speed);
                reader.Read(out effect);
                reader.Read(out _return);

                reader.Read(out maxHeight);
                reader.Read(out bulletOffsetX);
                reader.Read(out bulletOffsetY);
                reader.Read(out waveResultCode);
                reader.Read(out endResultCode);
                reader.Read(out waveDelayTimeLength);
                
                reader.Read(out waveResultTimeLength);
                reader.Read(out endResultTimeLength); 

                // The assignments run in a different order from the reads (offsets before height),
                // which does not matter because every value is already in a local; only the Read
                // sequence above sets the layout.
                flyweight.Speed                 = speed;
                flyweight.Effect                = effect;
                flyweight.Return                = _return;
                
                flyweight.BulletOffsetX         = bulletOffsetX;
                flyweight.BulletOffsetY         = bulletOffsetY;
                flyweight.MaxHeight             = maxHeight;
                flyweight.waveResultCode        = waveResultCode;
                flyweight.endResultCode         = endResultCode;
                flyweight.WaveDelayTimeLength   = waveDelayTimeLength;
                
                flyweight.WaveResultTimeLength  = waveResultTimeLength;
                flyweight.EndResultTimeLength   = endResultTimeLength;
            }
        }

        /// <summary>
        /// One condition and a stay duration behind the Null flag.
        /// </summary>
        public class THitStayAir
        {
            public bool     Null;

            public TOptional    Optional        = new TOptional();
            public int          StayTimeLength;

            public static void  Serialize(Calculate.THitStayAir flyweight, AWriter writer)
            {
                 var Null   = flyweight.Null;
                 
                writer.Write(Null);

                if (Null)
                    return;

                var eCondition      = (int)flyweight.Optional.eCondition;
                var stayTimeLength  = flyweight.StayTimeLength.Value;

                // Condition int first, then the duration; Deserialize reads the same two ints in
                // that order.
                writer.Write(eCondition);
                writer.Write(stayTimeLength);
            }
            public static void  Deserialize(THitStayAir flyweight, AReader reader)
            {
                bool     Null;
                reader.Read(out Null);
                flyweight.Null  = Null;

                if (flyweight.Null)
                    return;

                int     eCondition;
                int     stayTimeLength;

                reader.Read(out eCondition);
                reader.Read(out stayTimeLength);

                flyweight.Optional.eCondition   = (EBoolean)eCondition;

                flyweight.StayTimeLength    = stayTimeLength;
            }

            /// <summary>
            /// Holds the single condition, which is read as an int and cast to EBoolean.
            /// </summary>
            public class    TOptional
            {
                public EBoolean    eCondition;
            }
        }
    }
}
