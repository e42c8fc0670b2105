/*
 * Describes an NPC table entry in two forms: an editable Flyweight with two texts, a flag and two
 * integers, and a BinaryFlyweight read back from a binary stream. Serialize writes a null flag
 * and, for a non-null entry, the five values in a fixed order. Deserialize reads the flag and then
 * the same five values in the same order, so the two methods must change together.
 */
using System;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;

namespace ClientLogic.Table.NFlyweight.NDummy
	{
	public class NPC
		{
		public class Flyweight : SubFlyweight
			{
			public Text TransferType;
			public Text TransferMapPath;
			public Bool UseNamePlate;
			public Integer StaticLayer;
			public Integer Height;

			public Flyweight(string name, AFlyweight flyweight) : base(name, flyweight)
				{
				TransferType = new Text("TransferType", this);
				TransferMapPath = new Text("TransferMapPath", this);
				UseNamePlate = new Bool("UseNamePlate", this);
				StaticLayer = new Integer("StaticLayer", this);
				Height = new Integer("Height", this);
				// Defaults are set only after every member is created; the two texts default to
				// empty strings rather than null.
				TransferType.SetDefault(String.Empty);
				TransferMapPath.SetDefault(String.Empty);
				UseNamePlate.SetDefault(true);
				StaticLayer.SetDefault(int.MinValue);
				Height.SetDefault(-1);
				}

			
		}

		
	//---------------------------------------------
	//  Binary Object Define
	//---------------------------------------------
		public class BinaryFlyweight
			{
			public bool Null;
			public string TransferType;
			public string TransferMapPath;
			public bool UseNamePlate;
			public int StaticLayer;
			public int Height;

		//---------------------------------------------
		//  Read/Write Function
		//---------------------------------------------
			public static void Serialize(Flyweight flyweight, AWriter writer)
				{
				bool        Null             = flyweight.Null;
				writer.Write(Null);

				// A null entry is written as the flag alone.
				if (Null == true)
					{
					return;
					}

				string      TransferType     = flyweight.TransferType.Value;
				string      TransferMapPath  = flyweight.TransferMapPath.Value;
				bool        UseNamePlate     = flyweight.UseNamePlate.Value;
				int         StaticLayer      = flyweight.StaticLayer.Value;
				int         Height           = flyweight.Height.Value;
				writer.Write(TransferType);
				writer.Write(TransferMapPath);
				writer.Write(UseNamePlate);
				writer.Write(StaticLayer);
				writer.Write(Height);
				}

			public static void Deserialize(BinaryFlyweight flyweight, AReader reader)
				{
				bool        Null;
				reader.Read(out Null);

				flyweight.Null = Null;

				// For a null entry the strings stay null and the numbers and flag stay at zero and
				// false, not at the Flyweight defaults.
				if (flyweight.Null == true)
					{
					return;
					}

				string      TransferType;
				string      TransferMapPath;
				bool        UseNamePlate;
				int         StaticLayer;
				int         Height;
				reader.Read(out TransferType);
				reader.Read(out TransferMapPath);
				reader.Read(out UseNamePlate);
				// StaticLayer and Height are read as ints to match the int writes in Serialize.
				reader.Read(out StaticLayer);
				reader.Read(out Height);
				flyweight.TransferType     = TransferType;
				flyweight.TransferMapPath  = TransferMapPath;
				flyweight.UseNamePlate     = UseNamePlate;
				flyweight.StaticLayer      = StaticLayer;
				flyweight.Height           = Height;
				}
			}
		}
	}
