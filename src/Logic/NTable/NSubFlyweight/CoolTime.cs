/*
 * Describes a cooldown: its own time length, the tags it registers, each with a time length, and
 * the tags it checks. The sheet Flyweight names tags by code. BinaryFlyweight.Serialize writes
 * those codes as strings after a null flag, and Deserialize resolves each code through the Tag
 * container, so the runtime copy holds Tag rows directly. Both sides share a fixed order: flag,
 * individual time, register count and pairs, then check count and codes.
 */
using System.Collections.Generic;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;

namespace  Logic.NTable.NSubFlyweight
{
  public class CoolTime
  {
    public class Flyweight : SubFlyweight
    {
      public   Integer    IndividualTimeLength;

      public   Elements<Regist>   RegistElements;
      public   Elements<Check>    CheckElements;

      public   Flyweight ( string name, AFlyweight flyweight )  : base ( name, flyweight )
      {
        IndividualTimeLength = new Integer ( "IndividualTimeLength", this );

        RegistElements      = new Elements < Regist > ( "Regist", this );
        CheckElements       = new Elements < Check  > ( "Check",  this );

        IndividualTimeLength.SetDefault ( 0 );
      }

      /// <summary>
      /// Entry pairing a tag with a time length; both go into the stream together as one pair.
      /// </summary>
      public class Regist : AElement
      {
        public CodeRef < NFlyweight.NBattle.Tag.Flyweight >   Tag;
        public Integer                                        TimeLength;
        public Regist ()
        {
          Tag          = new CodeRef < NFlyweight.NBattle.Tag.Flyweight > ( "Tag", this );
          TimeLength   = new Integer                             ( "TimeLength", this );
          TimeLength.SetDefault ( 0 );
        }
      }
      /// <summary>
      /// Entry naming only a tag, written to the stream as its code alone.
      /// </summary>
      public class Check : AElement
      {
        public CodeRef < NFlyweight.NBattle.Tag.Flyweight >   Tag;
        public Check ()
        {
          Tag = new CodeRef < NFlyweight.NBattle.Tag.Flyweight > ( "Tag", this );
        }
      }
    }

    public class BinaryFlyweight
    {
      public   bool   Null;

      public   int    IndividualTimeLength;

      public   List < Regist >                              RegistElements   = new List < Regist > ();
      /// <summary>
      /// Checked tags carry no extra data, so the runtime list holds the resolved Tag rows
      /// themselves.
      /// </summary>
      public   List<NFlyweight.NBattle.Tag.Flyweight>       CheckElements    = new List < NFlyweight.NBattle.Tag.Flyweight > ();

      #region [ Serialize/Deserialize/Length ]

      /// <summary>
      /// Each register entry becomes a tag code string followed by its int time length, and each
      /// check entry is just a tag code. Example: two registers and one check write the count 2,
      /// two code/int pairs, the count 1 and one code.
      /// </summary>
      public  static void Serialize(Flyweight flyweight, AWriter writer)
      {
        bool  Null  = flyweight.Null;
        writer.Write ( Null );
        if ( Null ) return;

        int IndividualTimeLength = flyweight.IndividualTimeLength.Value;

        writer.Write ( IndividualTimeLength );

        int RegistCount = flyweight.RegistElements.Count;
        writer.Write ( RegistCount );
        foreach ( Flyweight.Regist element in flyweight.RegistElements )
        {
          string  tag        = element.Tag.Value;
          int     TimeLength = element.TimeLength.Value;

          writer.Write ( tag );
          writer.Write ( TimeLength );
        }

        int  CheckCount = flyweight.CheckElements.Count;
        writer.Write ( CheckCount );
        foreach ( Flyweight.Check element in flyweight.CheckElements )
        {
          string tag = element.Tag.Value;
          writer.Write ( tag );
        }
      }

      /// <summary>
      /// Reads back in Serialize's order and appends to both lists, so call this on a fresh object.
      /// Each tag code is looked up with the Tag container's SearchCode.
      /// </summary>
      public  static  void  Deserialize(BinaryFlyweight flyweight,  AReader reader)
      {
        bool Null;
        reader.Read(out Null);
        flyweight.Null = Null;
        if ( Null ) return;

        int IndividualTimeLength;
        reader.Read ( out IndividualTimeLength );
        flyweight.IndividualTimeLength = IndividualTimeLength;

        int RegistCount;
        reader.Read ( out RegistCount );
        for ( int index = 0; index < RegistCount; ++ index )
        {
          string  tag;
          int     TimeLength;

          reader.Read ( out tag );
          reader.Read ( out TimeLength );

          Regist regist   = new Regist ();
          regist.Tag        = NFlyweight.NBattle.Tag.Static.Instance.Container.SearchCode( tag );
          regist.TimeLength = TimeLength;
          flyweight.RegistElements.Add ( regist );
        }

        int CheckCount = flyweight.CheckElements.Count;
        reader.Read ( out CheckCount );
        for ( int index = 0; index < CheckCount; ++ index )
        {
          string tag;
          reader.Read ( out tag );
          NFlyweight.NBattle.Tag.Flyweight checker = NFlyweight.NBattle.Tag.Static.Instance.Container.SearchCode ( tag );
          flyweight.CheckElements.Add( checker );
        }
      } 

      # endregion
      /// <summary>
      /// Runtime register entry holding the resolved Tag row and its time length.
      /// </summary>
      public class Regist
      {
        public NFlyweight.NBattle.Tag.Flyweight   Tag;
        public int                                TimeLength;
      }
    }
  }
}
