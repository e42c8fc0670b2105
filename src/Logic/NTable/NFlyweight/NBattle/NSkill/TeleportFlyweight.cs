/*
 * Describes one teleport skill record in two matching forms. Teleport is the table form, whose
 * fields are named value objects attached to the record when it is built. BinaryTeleport is a
 * plain-field copy. BinaryTeleport.Serialize reads a Teleport and writes a null flag. If the flag
 * is false, it then writes three integers, the cooldown, the horizontal rect, the vertical rect
 * and the finish result, in that fixed order. Deserialize reads the same sequence back into a
 * BinaryTeleport. The nested TRect and TFinishResult pairs use the same flag-then-fields pattern,
 * so a field added on one side must be written and read at the same position on the other.
 */
using UnityEngine;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using Logic.NTable.NSubFlyweight;
using Infra = Swift.Infra;

namespace Logic.NTable.NFlyweight.NBattle.NSkill
{
    public class Teleport : SubFlyweight
    {
        public Infra.NFlyweight.Integer NeedMana;
        public Infra.NFlyweight.Integer TotalTimeLength;
        public Integer SubTotalTimeLength;
        public Logic.NTable.NSubFlyweight.CoolTime.Flyweight Cooltime;
        public TRect HorizontalRect;
        public TRect VerticalRect;
        public TFinishResult FinishResult;

        public Teleport(string name, AFlyweight flyweight)
            : base(name, flyweight)
        {
            NeedMana = new Infra.NFlyweight.Integer("NeedMana", this);
            TotalTimeLength = new Infra.NFlyweight.Integer("TotalTimeLength", this);
            SubTotalTimeLength = new Integer("SubTotalTimeLength", this);
            Cooltime = new Logic.NTable.NSubFlyweight.CoolTime.Flyweight("Cooltime", this);

            HorizontalRect = new TRect("HorizontalRect", this);
            VerticalRect = new TRect("VerticalRect", this);
            FinishResult = new TFinishResult("FinishResult", this);

            // TotalTimeLength is given a default of 0 and SubTotalTimeLength a default of -1.
            // FinishResult is marked nullable, which lets that nested block be absent.
            TotalTimeLength.SetDefault(0);
            FinishResult.SetNullable();
            SubTotalTimeLength.SetDefault(-1);
        }


        /// <summary>
        /// An area given by a width and two heights, one upward and one downward. The teleport
        /// record holds one for horizontal use and one for vertical use.
        /// </summary>
        public class TRect : SubFlyweight
        {
            public Infra.NFlyweight.Integer Width;
            public Infra.NFlyweight.Integer UpHeight;
            public Infra.NFlyweight.Integer DownHeight;

            public TRect(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Width = new Infra.NFlyweight.Integer("Width", this);
                UpHeight = new Infra.NFlyweight.Integer("UpHeight", this);
                DownHeight = new Infra.NFlyweight.Integer("DownHeight", this);
            }
        }

        /// <summary>
        /// Pairs a time length with a reference, by code, to a row of the Result table.
        /// </summary>
        public class TFinishResult : SubFlyweight
        {
            public Infra.NFlyweight.Integer TimeLength;
            public Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.NResult.Result.Flyweight> Result;

            public TFinishResult(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                TimeLength = new Infra.NFlyweight.Integer("TimeLength", this);
                Result = new Infra.NFlyweight.CodeRef<NResult.Result.Flyweight>("Result", this);
            }
        }
    }

    /// <summary>
    /// Plain-value copy of Teleport that is filled by Deserialize. The nested objects are created
    /// here so Deserialize can fill them in place. Each nested object carries its own Null flag.
    /// </summary>
    public class BinaryTeleport
    {
        public bool Null;
        public int NeedMana;
        public int TotalTimeLength;
        public int SubTotalTimeLength;
        public Logic.NTable.NSubFlyweight.CoolTime.BinaryFlyweight Cooltime = new Logic.NTable.NSubFlyweight.CoolTime.BinaryFlyweight();
        public TRect HorizontalRect = new TRect();
        public TRect VerticalRect = new TRect();
        public TFinishResult FinishResult = new TFinishResult();


        public BinaryTeleport()
        {

        }


        /// <summary>
        /// The Null flag is always written first. When it is true, nothing else follows, and
        /// Deserialize stops after reading it.
        /// </summary>
        public static void Serialize(Teleport flyweight, AWriter writer)
        {
            var Null = flyweight.Null;
            writer.Write(Null);
            if (Null)
                return;

            var NeedMana = flyweight.NeedMana.Value;
            var TotalTimeLength = flyweight.TotalTimeLength.Value;
            var SubTotalTimeLength = flyweight.SubTotalTimeLength.Value;
            writer.Write(NeedMana);
            writer.Write(TotalTimeLength);
            writer.Write(SubTotalTimeLength);

            // These four nested writes must stay in the same order as the four nested reads in
            // Deserialize. Otherwise every later field would be read from the wrong bytes.
            Logic.NTable.NSubFlyweight.CoolTime.BinaryFlyweight.Serialize(flyweight.Cooltime, writer);
            TRect.Serialize(flyweight.HorizontalRect, writer);
            TRect.Serialize(flyweight.VerticalRect, writer);
            TFinishResult.Serialize(flyweight.FinishResult, writer);
        }

        /// <summary>
        /// Reads in exactly the order Serialize wrote. On a null record, the integers keep their
        /// default of 0 and the nested objects stay as they were constructed.
        /// </summary>
        public static void Deserialize(BinaryTeleport flyweight, AReader reader)
        {
            bool Null; reader.Read(out Null);
            flyweight.Null = Null;
            if (flyweight.Null)
                return;

            int NeedMana; reader.Read(out NeedMana);
            int TotalTimeLength; reader.Read(out TotalTimeLength);
            int SubTotalTimeLength; reader.Read(out SubTotalTimeLength);

            // The three integers are read in the order NeedMana, TotalTimeLength,
            // SubTotalTimeLength, matching the three writes in Serialize.
            flyweight.NeedMana = NeedMana;
            flyweight.TotalTimeLength = TotalTimeLength;
            flyweight.SubTotalTimeLength = SubTotalTimeLength;

            Logic.NTable.NSubFlyweight.CoolTime.BinaryFlyweight.Deserialize(flyweight.Cooltime, reader);
            TRect.Deserialize(flyweight.HorizontalRect, reader);
            TRect.Deserialize(flyweight.VerticalRect, reader);
            TFinishResult.Deserialize(flyweight.FinishResult, reader);
        }

        public class TRect
        {
            public bool Null;
            public int Width;
            public int UpHeight;
            public int DownHeight;

            public TRect()
            {

            }
            
            /// <summary>
            /// Writes the Null flag, then Width, UpHeight and DownHeight only when the flag is
            /// false.
            /// </summary>
            public static void Serialize(Teleport.TRect flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                    return;

                var Width = flyweight.Width.Value;
                var UpHeight = flyweight.UpHeight.Value;
                var DownHeight = flyweight.DownHeight.Value;
                writer.Write(Width);
                writer.Write(UpHeight);
                writer.Write(DownHeight);
            }

            /// <summary>
            /// Mirrors the TRect Serialize above. The three integers are assigned only when the
            /// stored flag is false.
            /// </summary>
            public static void Deserialize(BinaryTeleport.TRect flyweight, AReader reader)
            {
                bool Null; reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                    return;

                int Width; reader.Read(out Width);
                int UpHeight; reader.Read(out UpHeight);
                int DownHeight; reader.Read(out DownHeight);
                flyweight.Width = Width;
                flyweight.UpHeight = UpHeight;
                flyweight.DownHeight = DownHeight;
            }
        }

        public class TFinishResult
        {
            public bool Null;
            public int TimeLength;
            /// <summary>
            /// Cache for the resolved Result record. It stays null until the Result property first
            /// finds a match for resultCode.
            /// </summary>
            private NResult.Result.BinaryFlyweight result;
            /// <summary>
            /// Holds the code string read by Deserialize. It stays empty when the block was null.
            /// </summary>
            public string resultCode = string.Empty;

            public TFinishResult()
            {

            }

            /// <summary>
            /// Resolves lazily. The first access searches the Result binary container for
            /// resultCode and caches the hit. A null search result is not cached, so later reads
            /// search again. The Result table's binary data must be loaded before this is read.
            /// </summary>
            public NResult.Result.BinaryFlyweight Result{
                get
                {
                    if (result == null)
                        result = NResult.Result.Static.Instance.BinaryContainer.SearchCode(resultCode);
                    return result;
                }
            }
            
            public static void Serialize(Teleport.TFinishResult flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                    return;

                var TimeLength = flyweight.TimeLength.Value;
                // The code of the linked Result row is written, not the row itself. Deserialize
                // reads it back as a string into resultCode for later lookup.
                var ResultCode = flyweight.Result.Value;
                writer.Write(TimeLength);
                writer.Write(ResultCode);
            }

            /// <summary>
            /// Reads TimeLength, then the result code string, in the order Serialize wrote them.
            /// The lookup of the code is deferred to the Result property.
            /// </summary>
            public static void Deserialize(BinaryTeleport.TFinishResult flyweight, AReader reader)
            {
                bool Null; reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                    return;

                int TimeLength; reader.Read(out TimeLength);
                string ResultCode; reader.Read(out ResultCode);
                flyweight.TimeLength = TimeLength;
                flyweight.resultCode = ResultCode;
            }
        }
    }
}
