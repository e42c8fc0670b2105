/*
 * Holds an attack's damage settings from a sheet, together with their stream form. The sheet
 * Flyweight declares damage type, effect, minimum damage, a per-mille damage rate, conditional
 * options, split count, several flags, a Relative strategy chosen by name, and a nested
 * MagicDebris block. BinaryFlyweight.Serialize writes a sheet Flyweight after a leading null flag,
 * and Deserialize reads the same order back into plain fields, turning the strategy name into an
 * IStrategy and handing the debris block to MagicDebris. Both sides must keep their field order in
 * step.
 */
using System.Collections.Generic;
using Swift.Infra.IO;
using Swift.Infra.Basis;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Logic.NTable.NFlyweight.NBattle.NResult;

namespace Logic.NTable.NSubFlyweight
{
  public class Attack
  {
    public class Flyweight : SubFlyweight
    {
      public   Text               DamageType;
      public   Integer            Effect;
      public   Integer            DamageMinimum;
      public   Permillage         DamagePermill;

      public   Elements<OptionalElement> Optional;

      public   Integer    SplitCount;

      public   Bool       NotDamageHp1;
      public   Bool       NotDamageReflection;

      public   StrategyRef Relative;
      public   Bool        BeholderRevengeRecoveryHp;

      public   MagicDebris.Flyweight MagicDebris;

      /// <summary>
      /// Relative takes its value by name from Result's RelativeRegister; Serialize writes that
      /// name and Deserialize looks it up in the same register.
      /// </summary>
      public Flyweight(string name, AFlyweight flyweight) : base(name, flyweight)
      {
        Effect                    = new Integer     ( "Effect",               this );
        DamageType                = new Text        ( "DamageType",           this );
        DamageType.SetDefault("Physics");
        DamageMinimum             = new Integer     ( "DamageMinimum",        this );
        DamagePermill             = new Permillage  ( "DamagePermill",        this );
        Optional                  = new Elements < OptionalElement > ( "Optional",            this );

        SplitCount                = new Integer     ( "SplitCount",           this );

        NotDamageHp1              = new Bool        ( "NotDamageHp1",         this );
        NotDamageReflection       = new Bool        ( "NotDamageReflection",  this );

        Relative                  = new StrategyRef ( "Relative",        this, Result.Static.Instance.RelativeRegister );
        BeholderRevengeRecoveryHp = new Bool        ( "BeholderRevengeRecoveryHp", this );

        MagicDebris               = new MagicDebris.Flyweight( "MagicDebris",  this );

        SplitCount.SetDefault(1);
        NotDamageHp1.SetDefault(false);
        NotDamageReflection.SetDefault(false);
        Relative.SetDefault ( "All" );
        BeholderRevengeRecoveryHp.SetDefault(false);
        MagicDebris.SetNullable();
      }

      //------------------------------------------------------------
      public class OptionalElement : AElement
      {
        public Text       Condition;
        public Option.Type.EBoolean eCondition;
        
        public OptionalElement()
        {
          Condition       = new Text      ( "Condition",       this );
        }
      }


    }


    /// <summary>
    /// Runtime copy read from a stream. When Null is true, every other field keeps its initial
    /// value.
    /// </summary>
    public class BinaryFlyweight
    {
      public   bool       Null;
      public   string     DamageType;
      public   int        Effect;
      public   int        DamageMinimum;
      public   Permill    DamagePermill = new Permill();

      public   List<OptionalElement>  Optional = new List<OptionalElement>();

      public   int        SplitCount;

      public   bool       NotDamageHp1;
      public   bool       NotDamageReflection;
      public   bool       BeholderRevengeRecoveryHp;
      public   IStrategy  Relative;
      public   MagicDebris.BinaryFlyweight MagicDebris = new MagicDebris.BinaryFlyweight ();

      #region [ Serialize/Deserialize/Length ]

      /// <summary>
      /// For an absent attack this writes only the null flag and stops. Otherwise it writes damage
      /// type, effect, minimum damage and the per-mille integer, then the option count and each
      /// option, the split count, the flags NotDamageHp1, NotDamageReflection and
      /// BeholderRevengeRecoveryHp in that order, the Relative strategy name, and finally the
      /// MagicDebris block.
      /// </summary>
      public  static void Serialize(Flyweight flyweight, AWriter writer)
      {
        bool Null = flyweight.Null;
        writer.Write(Null);
        if (Null) return;

        string  DamageType          = flyweight.DamageType.Value;
        int     Effect              = flyweight.Effect.Value;
        int     DamageMinimum       = flyweight.DamageMinimum.Value;
        // DamagePermill.Value is a Permill, and its own Value is the raw per-mille integer written
        // here.
        int     DamagePermill       = flyweight.DamagePermill.Value.Value;

        writer.Write(DamageType);
        writer.Write(Effect);
        writer.Write(DamageMinimum);
        writer.Write(DamagePermill);

        int  OptionalCount = flyweight.Optional.Count;
        writer.Write ( OptionalCount );
        foreach ( Flyweight.OptionalElement element in flyweight.Optional )
        {
          OptionalElement.Serialize( element, writer );
        }

        int SplitCount              = flyweight.SplitCount.Value;
        writer.Write(SplitCount);

        bool NotDamageHp1           = flyweight.NotDamageHp1.Value;
        writer.Write(NotDamageHp1);

        bool NotDamageReflection    = flyweight.NotDamageReflection.Value;
        writer.Write(NotDamageReflection);

        bool BeholderRevengeRecoveryHp          = flyweight.BeholderRevengeRecoveryHp.Value;
        writer.Write ( BeholderRevengeRecoveryHp );

        string Relative             = flyweight.Relative.Text;
        writer.Write ( Relative );

        Logic.NTable.NSubFlyweight.MagicDebris.BinaryFlyweight.Serialize( flyweight.MagicDebris, writer );
      }

      /// <summary>
      /// Mirrors Serialize: when the null flag is set it returns right after storing Null. Options
      /// are appended to the Optional list, so call this on a fresh object.
      /// </summary>
      public  static  void  Deserialize(BinaryFlyweight flyweight,  AReader reader)
      {
        bool Null;
        reader.Read (out Null);
        flyweight.Null = Null;
        if ( Null ) return;

        string  DamageType;
        int     Effect;
        int     DamageMinimum;
        int     DamagePermill;

        reader.Read(out DamageType);
        reader.Read(out Effect);
        reader.Read(out DamageMinimum);
        reader.Read(out DamagePermill );

        flyweight.DamageType   = DamageType;
        flyweight.Effect       = Effect;
        flyweight.DamageMinimum = DamageMinimum;
        // Set loads the per-mille integer into the Permill that was created with this object.
        flyweight.DamagePermill.Set ( DamagePermill );

        int  OptionalCount;
        reader.Read ( out OptionalCount );
        for ( int index = 0; index < OptionalCount; ++index )
        {
          OptionalElement condition = new OptionalElement ();
          OptionalElement.Deserialize ( condition, reader );
          flyweight.Optional.Add ( condition );
        }

        int SplitCount;
        reader.Read(out SplitCount);
        flyweight.SplitCount       = SplitCount;

        bool NotDamageHp1;
        reader.Read(out NotDamageHp1);
        flyweight.NotDamageHp1     = NotDamageHp1;

        bool NotDamageReflection;
        reader.Read(out NotDamageReflection);
        flyweight.NotDamageReflection  = NotDamageReflection;

        bool BeholderRevengeRecoveryHp;
        reader.Read(out BeholderRevengeRecoveryHp);
        flyweight.BeholderRevengeRecoveryHp  = BeholderRevengeRecoveryHp;

        string Relative;
        reader.Read ( out Relative );
        // Turns the stored name back into a strategy through the same register the sheet field
        // uses.
        flyweight.Relative = Result.Static.Instance.RelativeRegister.Search ( Relative );

        Logic.NTable.NSubFlyweight.MagicDebris.BinaryFlyweight.Deserialize ( flyweight.MagicDebris, reader);
      } 

      # endregion

      /// <summary>
      /// Stream form of an option; of its fields, only eCondition is read from the stream.
      /// </summary>
      public class OptionalElement
      {
        public Option.Type.EBoolean  eCondition;

        public int  DamageMinimum;
        public Permill   DamagePermill = new Permill();

        public OptionalElement()
        {
        }

        /// <summary>
        /// Writes the condition text as the integer of its EBoolean value from Option.GetBoolean,
        /// which Deserialize casts back.
        /// </summary>
        public  static void Serialize(Flyweight.OptionalElement flyweight, AWriter writer)
        {
          int Condition = (int) Option.GetBoolean ( flyweight.Condition.Value );
          writer.Write(Condition);
        }

        public  static  void  Deserialize(BinaryFlyweight.OptionalElement flyweight,  AReader reader)
        {

          int Condition;
          reader.Read (out Condition);
          flyweight.eCondition   = ( Option.Type.EBoolean ) Condition;
        } 
      }
    }
  }

}
