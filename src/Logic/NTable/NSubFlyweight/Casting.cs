/*
 * Holds a cast's duration, a second duration and a nested cooldown block from a sheet, and writes
 * or reads them as a null flag, two ints and then the CoolTime block. Serialize and Deserialize
 * must keep this order, and an absent casting is written as the flag alone.
 */
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;

namespace  Logic.NTable.NSubFlyweight
{
  public class Casting
  {
    public class Flyweight : SubFlyweight
    {
      public   Integer    TimeLength;
      public   Integer    DownTimeLength;

      public   CoolTime.Flyweight Cooltime;

      public   Flyweight ( string name, AFlyweight flyweight )  : base ( name, flyweight )
      {
        TimeLength        = new Integer ( "TimeLength", this );
        DownTimeLength    = new Integer ( "DownTimeLength", this );
        Cooltime          = new CoolTime.Flyweight ( "Cooltime" , this );

        TimeLength.SetDefault     ( 0 );
        DownTimeLength.SetDefault ( 0 );
      }
    }

    public class BinaryFlyweight
    {
      public   bool       Null;

      public   int     TimeLength;
      public   int     DownTimeLength;

      public   CoolTime.BinaryFlyweight Cooltime = new CoolTime.BinaryFlyweight ();

      #region [ Serialize/Deserialize/Length ]

      /// <summary>
      /// A true Null flag ends the output, so neither the durations nor the cooldown block are
      /// written.
      /// </summary>
      public  static void Serialize(Flyweight flyweight, AWriter writer)
      {
        bool Null = flyweight.Null;
        writer.Write ( Null );
        if ( Null ) return;

        int  TimeLength      = flyweight.TimeLength.Value;
        int  DownTimeLength  = flyweight.DownTimeLength.Value;

        writer.Write ( TimeLength );
        writer.Write ( DownTimeLength );

        CoolTime.BinaryFlyweight.Serialize( flyweight.Cooltime, writer );
      }

      /// <summary>
      /// Reads into the CoolTime object created with this instance; a true flag leaves both
      /// durations at 0 and the cooldown untouched.
      /// </summary>
      public  static  void  Deserialize(BinaryFlyweight flyweight,  AReader reader)
      {
        bool Null;
        reader.Read ( out Null );
        flyweight.Null = Null;
        if ( Null ) return;

        int  TimeLength;
        int  DownTimeLength;

        reader.Read ( out TimeLength );
        reader.Read ( out DownTimeLength );

        flyweight.TimeLength      = TimeLength;
        flyweight.DownTimeLength  = DownTimeLength;

        CoolTime.BinaryFlyweight.Deserialize ( flyweight.Cooltime, reader );
      } 

      # endregion
    }

  }

}
