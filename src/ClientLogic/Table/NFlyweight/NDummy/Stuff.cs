/*
 * Describes a stuff table entry in two forms: an editable Flyweight with a rotate flag and three
 * nullable effect references, and a BinaryFlyweight read from a binary stream. Serialize writes a
 * null flag, then Rotate, then each reference as a ushort index in the order drop sound, pick-up
 * sound, drop effect, and Deserialize reads them in that order. Each index is turned into an
 * effect record only when its property is first read, and that record is then cached.
 */
using System;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using ClientLogic.Table.NFlyweight.NEffect;

namespace ClientLogic.Table.NFlyweight.NDummy
	{
	public class Stuff
		{
		public class Flyweight : SubFlyweight
			{
			public Bool Rotate;
			public IndexRef<Effect.Flyweight>     DropSound;
			public IndexRef<Effect.Flyweight>     PickUpSound;
			public IndexRef<Effect.Flyweight>     DropEffect;

			public Flyweight(string name, AFlyweight flyweight) : base(name, flyweight)
				{
				// Rotate has no default set here; only the three references get a further call,
				// which marks them nullable.
				this.Rotate = new Bool("Rotate", this);
				DropSound = new IndexRef<global::ClientLogic.Table.NFlyweight.NEffect.Effect.Flyweight>("DropSound", this);
				PickUpSound = new IndexRef<global::ClientLogic.Table.NFlyweight.NEffect.Effect.Flyweight>("PickUpSound", this);
				DropEffect = new IndexRef<global::ClientLogic.Table.NFlyweight.NEffect.Effect.Flyweight>("DropEffect", this);

				DropSound.SetNullable();
				PickUpSound.SetNullable();
				DropEffect.SetNullable();
				}

			
		}

		
	//---------------------------------------------
	//  Binary Object Define
	//---------------------------------------------
		public class BinaryFlyweight
			{
			public bool Null;
			public bool Rotate;
			public ushort DropSoundIndex;
			Effect.BinaryFlyweight dropSound;
			/// <summary>
			/// All three properties share one pattern: the lookup in the effect table's binary
			/// container runs until it returns a non-null record, which is then kept, so a later
			/// change to the index is not seen.
			/// </summary>
			public Effect.BinaryFlyweight DropSound { get { if(dropSound == null) dropSound = Effect.Static.Instance.BinaryContainer.SearchIndex(DropSoundIndex); return dropSound; } }
			public ushort PickUpSoundIndex;
			Effect.BinaryFlyweight pickUpSound;
			public Effect.BinaryFlyweight PickUpSound { get { if(pickUpSound == null) pickUpSound = Effect.Static.Instance.BinaryContainer.SearchIndex(PickUpSoundIndex); return pickUpSound; } }
			public ushort DropEffectIndex;
			Effect.BinaryFlyweight dropEffect;
			public Effect.BinaryFlyweight DropEffect { get { if(dropEffect == null) dropEffect = Effect.Static.Instance.BinaryContainer.SearchIndex(DropEffectIndex); return dropEffect; } }

		//---------------------------------------------
		//  Read/Write Function
		//---------------------------------------------
			public static void Serialize(Flyweight flyweight, AWriter writer)
				{
				bool        Null             = flyweight.Null;
				writer.Write(Null);

				// A null entry writes nothing beyond its flag.
				if (Null == true)
					{
					return;
					}

				bool        Rotate           = flyweight.Rotate.Value;
				writer.Write(Rotate);

				// Each reference is stored as its ushort index, one after another with no count or
				// separator.
				ushort      DropSoundIndex   = flyweight.DropSound.Value;
				writer.Write(DropSoundIndex);

				ushort      PickUpSoundIndex = flyweight.PickUpSound.Value;
				writer.Write(PickUpSoundIndex);

				ushort      DropEffectIndex  = flyweight.DropEffect.Value;
				writer.Write(DropEffectIndex);
				}

			public static void Deserialize(BinaryFlyweight flyweight, AReader reader)
				{
				bool        Null;
				reader.Read(out Null);

				flyweight.Null = Null;

				if (flyweight.Null == true)
					{
					return;
					}

				bool        Rotate;
				reader.Read(out Rotate);
				flyweight.Rotate = Rotate;

				// Each index is stored before the next one is read, in the same order as the
				// writes in Serialize.
				ushort      DropSoundIndex;
				reader.Read(out DropSoundIndex);
				flyweight.DropSoundIndex = DropSoundIndex;

				ushort      PickUpSoundIndex;
				reader.Read(out PickUpSoundIndex);
				flyweight.PickUpSoundIndex = PickUpSoundIndex;

				ushort      DropEffectIndex;
				reader.Read(out DropEffectIndex);
				flyweight.DropEffectIndex = DropEffectIndex;
				}
			}
		}
	}
