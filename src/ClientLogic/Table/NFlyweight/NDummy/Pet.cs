/*
 * Describes a pet table entry in two forms: an editable Flyweight with an effect reference and two
 * integers, and a BinaryFlyweight filled from a binary stream. Serialize writes a null flag, then
 * EnterFxTick, CommandBarOffset and the effect's ushort index, and Deserialize reads the same
 * sequence. The binary form keeps the index and looks up the effect record lazily in the effect
 * table's binary container.
 */
using System;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using ClientLogic.Table.NFlyweight.NEffect;

namespace ClientLogic.Table.NFlyweight.NDummy
	{
	public class Pet
		{
		public class Flyweight : SubFlyweight
			{
			public IndexRef<Effect.Flyweight>     EnterFx;
			public Integer			              EnterFxTick;
			public Integer			              CommandBarOffset;

			public Flyweight(string name, AFlyweight flyweight) : base(name, flyweight)
				{
				EnterFx          = new IndexRef<global::ClientLogic.Table.NFlyweight.NEffect.Effect.Flyweight>("EnterFx", this);
				EnterFxTick      = new Integer("EnterFxTick", this);
				CommandBarOffset = new Integer("CommandBarOffset", this);
				CommandBarOffset.SetDefault(0);
				EnterFxTick.SetDefault(500);
				}

			
		}

		
	//---------------------------------------------
	//  Binary Object Define
	//---------------------------------------------
		public class BinaryFlyweight
			{
			public bool Null;
			public int EnterFxTick;
			public int CommandBarOffset;

			/// <summary>
			/// Filled by Deserialize; the EnterFx property below resolves it.
			/// </summary>
			public ushort EnterFxIndex;
			Effect.BinaryFlyweight enterFx;
			/// <summary>
			/// The first non-null lookup is cached in enterFx, so EnterFxIndex must be set before
			/// EnterFx is first read; a null result is searched again on each read.
			/// </summary>
			public Effect.BinaryFlyweight EnterFx { get { if(enterFx == null) enterFx = Effect.Static.Instance.BinaryContainer.SearchIndex(EnterFxIndex); return enterFx; } }

		//---------------------------------------------
		//  Read/Write Function
		//---------------------------------------------
			public static void Serialize(Flyweight flyweight, AWriter writer)
				{
				bool        Null             = flyweight.Null;
				writer.Write(Null);

				if (Null == true)
					{
					return;
					}

				int         EnterFxTick      = flyweight.EnterFxTick.Value;
				int         CommandBarOffset = flyweight.CommandBarOffset.Value;
				writer.Write(EnterFxTick);
				writer.Write(CommandBarOffset);

				// The index is written after the two integers even though EnterFx is declared
				// first, and Deserialize follows this order.
				ushort      EnterFxIndex     = flyweight.EnterFx.Value;
				writer.Write(EnterFxIndex);
				}

			public static void Deserialize(BinaryFlyweight flyweight, AReader reader)
				{
				bool        Null;
				reader.Read(out Null);

				flyweight.Null = Null;

				if (flyweight.Null == true)
					{
					// A null entry leaves both integers at zero and the index at zero.
					return;
					}

				int         EnterFxTick;
				int         CommandBarOffset;
				reader.Read(out EnterFxTick);
				reader.Read(out CommandBarOffset);
				flyweight.EnterFxTick      = EnterFxTick;
				flyweight.CommandBarOffset = CommandBarOffset;

				ushort      EnterFxIndex;
				reader.Read(out EnterFxIndex);
				flyweight.EnterFxIndex = EnterFxIndex;
				}
			}
		}
	}
