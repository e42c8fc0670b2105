/*
 * Describes a wings skill record as a table-form Wings and a plain-field BinaryWings.
 * BinaryWings.Serialize writes a null flag and then, if the record is present, eight values. Six
 * are integers, and the two animation names are strings placed after RiseEffect and after
 * FallEffect. Deserialize reads the same null flag and eight values back in the same order into
 * BinaryWings fields.
 */
using UnityEngine;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using Logic.NTable.NSubFlyweight;
using Infra = Swift.Infra;

namespace Logic.NTable.NFlyweight.NBattle.NSkill
{
    /// <summary>
    /// Each field is attached to the record under the name passed to its constructor. All eight
    /// fields are set up this way.
    /// </summary>
    public class Wings : SubFlyweight
    {
        public Infra.NFlyweight.Integer NeedMana;
        public Infra.NFlyweight.Integer RiseHeight;
        public Infra.NFlyweight.Integer RiseSpeed;
        public Infra.NFlyweight.Integer RiseEffect;
        public Infra.NFlyweight.Text RiseAnimation;
        public Infra.NFlyweight.Integer FallSpeed;
        public Infra.NFlyweight.Integer FallEffect;
        public Infra.NFlyweight.Text FallAnimation;

        public Wings(string name, AFlyweight flyweight)
            : base(name, flyweight)
        {
            NeedMana = new Integer("NeedMana", this);
            RiseHeight = new Integer("RiseHeight", this);
            RiseSpeed = new Integer("RiseSpeed", this);
            RiseEffect = new Integer("RiseEffect", this);
            RiseAnimation = new Text("RiseAnimation", this);
            FallSpeed = new Integer("FallSpeed", this);
            FallEffect = new Integer("FallEffect", this);
            FallAnimation = new Text("FallAnimation", this);
        }
    }

    /// <summary>
    /// Plain-value copy of Wings filled by Deserialize. A null record leaves the integers at 0 and
    /// the two strings null.
    /// </summary>
    public class BinaryWings
    {
        public bool Null;
        public int NeedMana;
        public int RiseHeight;
        public int RiseSpeed;
        public int RiseEffect;
        public string RiseAnimation;
        public int FallSpeed;
        public int FallEffect;
        public string FallAnimation;

        public BinaryWings()
        {

        }


        /// <summary>
        /// The write order is NeedMana, RiseHeight, RiseSpeed, RiseEffect, RiseAnimation,
        /// FallSpeed, FallEffect, FallAnimation. The strings sit between integers, so reordering
        /// any write here without matching Deserialize shifts every later read.
        /// </summary>
        public static void Serialize(Wings flyweight, AWriter writer)
        {
            var Null = flyweight.Null;
            writer.Write(Null);
            if (Null)
                return;

            var NeedMana = flyweight.NeedMana.Value;
            var RiseHeight = flyweight.RiseHeight.Value;
            var RiseSpeed = flyweight.RiseSpeed.Value;
            var RiseEffect = flyweight.RiseEffect.Value;
            var RiseAnimation = flyweight.RiseAnimation.Value;
            var FallSpeed = flyweight.FallSpeed.Value;
            var FallEffect = flyweight.FallEffect.Value;
            var FallAnimation = flyweight.FallAnimation.Value;
            writer.Write(NeedMana);
            writer.Write(RiseHeight);
            writer.Write(RiseSpeed);
            writer.Write(RiseEffect);
            writer.Write(RiseAnimation);
            writer.Write(FallSpeed);
            writer.Write(FallEffect);
            writer.Write(FallAnimation);
        }

        /// <summary>
        /// Reads all eight values into locals first, in the order Serialize wrote them, and only
        /// then assigns them to the fields.
        /// </summary>
        public static void Deserialize(BinaryWings flyweight, AReader reader)
        {
            bool Null; reader.Read(out Null);
            flyweight.Null = Null;
            if (flyweight.Null)
                return;

            int NeedMana; reader.Read(out NeedMana);
            int RiseHeight; reader.Read(out RiseHeight);
            int RiseSpeed; reader.Read(out RiseSpeed);
            int RiseEffect; reader.Read(out RiseEffect);
            string RiseAnimation; reader.Read(out RiseAnimation);
            int FallSpeed; reader.Read(out FallSpeed);
            int FallEffect; reader.Read(out FallEffect);
            string FallAnimation; reader.Read(out FallAnimation);

            flyweight.NeedMana = NeedMana;
            flyweight.RiseHeight = RiseHeight;
            flyweight.RiseSpeed = RiseSpeed;
            flyweight.RiseEffect = RiseEffect;
            flyweight.RiseAnimation = RiseAnimation;
            flyweight.FallSpeed = FallSpeed;
            flyweight.FallEffect = FallEffect;
            flyweight.FallAnimation = FallAnimation;
        }
    }
}
