/*
 * Describes a servant table entry whose only value is LinkFx. Serialize writes it after a null
 * flag, and Deserialize reads it back into LinkFxIndex.
 */
using System;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using ClientLogic.Table.NFlyweight.NEffect;

namespace ClientLogic.Table.NFlyweight.NDummy
	{
	public class Servant
		{
		public class Flyweight : SubFlyweight
			{
			/// <summary>
			/// Held as a plain integer rather than an effect reference; the binary form uses it as
			/// an effect index.
			/// </summary>
			public Integer LinkFx;

			public Flyweight(string name, AFlyweight flyweight) : base(name, flyweight)
				{
				LinkFx = new Integer("LinkFx", this);
				LinkFx.SetDefault(0);
				}

			
		}

		
	//---------------------------------------------
	//  Binary Object Define
	//---------------------------------------------
		public class BinaryFlyweight
			{
			public bool Null;
			public int LinkFxIndex;
			Effect.BinaryFlyweight linkFx;
			/// <summary>
			/// Looks up LinkFxIndex in the effect table's binary container and caches the first
			/// non-null result.
			/// </summary>
			public Effect.BinaryFlyweight LinkFx { get { if(linkFx == null) linkFx = Effect.Static.Instance.BinaryContainer.SearchIndex(LinkFxIndex); return linkFx; } }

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

				int         LinkFx           = flyweight.LinkFx.Value;
				// Written with the int overload, so Deserialize reads an int at this point.
				writer.Write(LinkFx);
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

				int         LinkFx;
				reader.Read(out LinkFx);
				flyweight.LinkFxIndex = LinkFx;
				}
			}
		}
	}
