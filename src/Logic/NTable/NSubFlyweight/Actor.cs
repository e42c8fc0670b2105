/*
 * Describes an actor's body and movement stats read from a sheet, plus a list of hit boxes, and
 * provides compact forms for runtime use. The sheet-bound Flyweight numbers its hit boxes in
 * OnAfterLoad and, through the Binary property, copies its values once into a cached
 * BinaryFlyweight. BinaryFlyweight.Serialize writes a sheet Flyweight to a stream, and Deserialize
 * reads the same field order back into a BinaryFlyweight, turning the tribe code into a Tribe row
 * lookup. Hit box offsets must be numbered before Binary or Serialize is used, or each offset
 * stays at its initial 0.
 */
using System.Collections.Generic;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;

namespace Logic.NTable.NSubFlyweight
{
  public class Actor
  {
    public class Flyweight : SubFlyweight
    {
      public CodeRef<NFlyweight.NBattle.Tribe.Flyweight>  Tribe;

      public Integer  Height;
      public Integer  Width;
      public Integer  Speed;

      public Integer                                  JumpHeight;
      public Integer                                  RiseSpeed;
      public Integer                                  FallSpeed;
      public Integer                                  DownJumpHeight;

      public Elements< HitOffsetElement >  HitOffset;

      private BinaryFlyweight binary;

      public      Flyweight ( string name, AFlyweight flyweight )  : base ( name, flyweight )
      {
        Tribe            = new CodeRef < NFlyweight.NBattle.Tribe.Flyweight > ("Tribe", this);

        Height           = new Integer ( "Height",             this );
        Width            = new Integer ( "Width",              this );
        Speed            = new Integer ( "Speed",              this );

        JumpHeight       = new Integer ( "JumpHeight",         this );
        RiseSpeed        = new Integer ( "RiseSpeed",          this );
        FallSpeed        = new Integer ( "FallSpeed",          this );
        DownJumpHeight   = new Integer ( "DownJumpHeight",     this );

        HitOffset        = new Elements < HitOffsetElement >  ( "HitOffset",    this );

        JumpHeight.SetDefault     ( 0 );
        RiseSpeed.SetDefault      ( 0 );
        FallSpeed.SetDefault      ( 0 );
        DownJumpHeight.SetDefault ( 32 );
      }

      /// <summary>
      /// Gives each hit box its position in list order as its offset, so three elements get 0, 1
      /// and 2. The counter is a byte, so in the default unchecked context a 257th element would
      /// wrap back to 0.
      /// </summary>
      public  void  OnAfterLoad()
      {
        byte offset = 0;
        foreach ( HitOffsetElement element in HitOffset )
        {
          element.offset = offset;
          ++offset;
        }
      }

      /// <summary>
      /// Built on first access and cached in binary, so later reads return the same object and
      /// changes made to the sheet fields after that first call are not reflected. Offsets are
      /// copied as they stand, so OnAfterLoad should run first.
      /// </summary>
      public BinaryFlyweight Binary
      {
        get
        {
          if( binary == null )
          {
            binary = new BinaryFlyweight     ();

            binary.Height   = Height.Value;
            binary.Width    = Width.Value;
            binary.Speed    = Speed.Value;

            binary.JumpHeight        = JumpHeight.Value;
            binary.RiseSpeed         = RiseSpeed.Value;
            binary.FallSpeed         = FallSpeed.Value;
            binary.DownJumpHeight    = DownJumpHeight.Value;
            // Copies the referenced Tribe row object itself rather than its code.
            binary.Tribe             = Tribe.Flyweight;

            foreach( HitOffsetElement offsetElement in HitOffset )
            {
              BinaryFlyweight.BinaryHitOffsetElement binaryOffsetElement = new BinaryFlyweight.BinaryHitOffsetElement ();
              binaryOffsetElement.RelativeX   = offsetElement.RelativeX.Value;
              binaryOffsetElement.RelativeY   = offsetElement.RelativeY.Value;
              binaryOffsetElement.Width       = offsetElement.Width.Value;
              binaryOffsetElement.Height      = offsetElement.Height.Value;
              binaryOffsetElement.offset      = offsetElement.offset;

              binary.HitOffset.Add ( binaryOffsetElement );
            }
          }
          return binary;
        }
      }

      /// <summary>
      /// One hit box placed relative to the actor; offset is its list position, set by the owner's
      /// OnAfterLoad and not read from the sheet.
      /// </summary>
      public class HitOffsetElement  : AElement
      {
        public Integer    RelativeX;
        public Integer    RelativeY;
        public Integer    Width;
        public Integer    Height;
        public byte       offset;

        public      HitOffsetElement()
        {
          RelativeX = new Integer ( "RelativeX", this );
          RelativeY = new Integer ( "RelativeY", this );
          Width     = new Integer ( "Width",   this );
          Height    = new Integer ( "Height",  this );

          offset = 0;
        }
      }
    }



    /// <summary>
    /// Plain-field runtime copy of an actor, filled either by the Binary property or from a stream
    /// by Deserialize.
    /// </summary>
    public class BinaryFlyweight
    {
      public int   Height;
      public int   Width;
      public int   Speed;

      public int   JumpHeight;
      public int   RiseSpeed;
      public int   FallSpeed;
      public int   DownJumpHeight;

      public      NFlyweight.NBattle.Tribe.Flyweight Tribe;

      public List < BinaryHitOffsetElement >   HitOffset { get; private set; }

      public      BinaryFlyweight()
      {
        HitOffset = new List < BinaryHitOffsetElement >  ();
      }

      public class BinaryHitOffsetElement
      {
        public int    RelativeX;
        public int    RelativeY;
        public int    Width;
        public int    Height;
        public byte   offset;
      }


      # region [ Serialize/Deserialize/Length ]

      /// <summary>
      /// Writes the seven ints in declaration order, then the tribe code string, the hit box count,
      /// and for each hit box four ints followed by its byte offset. There is no leading null flag
      /// here, unlike Attack and Casting, so an actor is always written in full. Deserialize
      /// depends on this exact order.
      /// </summary>
      public static void Serialize(Flyweight flyweight, AWriter writer)
      {
        int     Height        = flyweight.Height.Value;
        int     Width         = flyweight.Width.Value;
        int     Speed         = flyweight.Speed.Value;

        int     JumpHeight    = flyweight.JumpHeight.Value;
        int     RiseSpeed     = flyweight.RiseSpeed.Value;
        int     FallSpeed     = flyweight.FallSpeed.Value;
        int     DownJumpHeight  = flyweight.DownJumpHeight.Value;

        // Goes through the linked Tribe row to obtain its code string.
        string  Tribe       = flyweight.Tribe.Flyweight.Code.Value;

        writer.Write ( Height );
        writer.Write ( Width );
        writer.Write ( Speed );
        writer.Write ( JumpHeight );
        writer.Write ( RiseSpeed );
        writer.Write ( FallSpeed );
        writer.Write ( DownJumpHeight );
        writer.Write ( Tribe );


        int  HitOffsetCount = flyweight.HitOffset.Count;
        writer.Write ( HitOffsetCount );

        foreach ( Flyweight.HitOffsetElement element in flyweight.HitOffset )
        {
          int   RelativeX = element.RelativeX.Value;
          int   RelativeY = element.RelativeY.Value;
          int   width     = element.Width.Value;
          int   height    = element.Height.Value;
          byte  offset    = element.offset;

          writer.Write ( RelativeX );
          writer.Write ( RelativeY );
          writer.Write ( width );
          writer.Write ( height );
          writer.Write ( offset );
        }
      }

      /// <summary>
      /// Reads the fields in the order Serialize writes them and resolves the tribe code with the
      /// Tribe container's SearchCode. Hit boxes are appended to HitOffset, so call this on a fresh
      /// object to avoid mixing in old entries. Example: a count of 2 reads two groups of four ints
      /// and one byte.
      /// </summary>
      public static void Deserialize(BinaryFlyweight flyweight, AReader reader)
      {
        int   Height;
        int   Width;
        int   Speed;

        int   JumpHeight;
        int   RiseSpeed;
        int   FallSpeed;
        int  DownJumpHeight;

        string  Tribe;

        reader.Read(out Height);
        reader.Read(out Width);
        reader.Read(out Speed);
        reader.Read(out JumpHeight);
        reader.Read(out RiseSpeed);
        reader.Read(out FallSpeed);
        reader.Read(out DownJumpHeight);
        reader.Read(out Tribe);

        flyweight.Height      = Height;
        flyweight.Width       = Width;
        flyweight.Speed       = Speed;
        flyweight.JumpHeight    = JumpHeight;
        flyweight.RiseSpeed     = RiseSpeed;
        flyweight.FallSpeed     = FallSpeed;
        flyweight.DownJumpHeight  = DownJumpHeight;

        flyweight.Tribe         = NFlyweight.NBattle.Tribe.Static.Instance.Container.SearchCode( Tribe );

        int hitOffsetCount;
        reader.Read ( out hitOffsetCount );
        for( int index = 0; index < hitOffsetCount; ++index )
        {
          BinaryFlyweight.BinaryHitOffsetElement  hitOffsets = new BinaryFlyweight.BinaryHitOffsetElement ();
          int   RelativeX;
          int   RelativeY;
          int   width;
          int   height;
          byte  offset;

          reader.Read ( out RelativeX );
          reader.Read ( out RelativeY );
          reader.Read ( out width );
          reader.Read ( out height );
          reader.Read ( out offset );

          hitOffsets.RelativeX  = RelativeX;
          hitOffsets.RelativeY  = RelativeY;
          hitOffsets.Width      = width;
          hitOffsets.Height     = height;
          hitOffsets.offset     = offset;

          flyweight.HitOffset.Add ( hitOffsets );
        }
      }

      # endregion
    }
  }
}
