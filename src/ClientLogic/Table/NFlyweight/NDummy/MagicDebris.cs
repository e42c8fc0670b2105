/*
 * Describes a debris table entry in two forms: Flyweight, whose named members are built under a
 * parent flyweight, and BinaryFlyweight, a plain record filled from a binary stream. Serialize
 * walks a Flyweight and writes a null flag, three integers, a count and one KeyIndex per tween
 * item. Deserialize reads the same values back, in the same order, into a BinaryFlyweight. A
 * change to the order or types in one method must be made in the other too, or every later value
 * in the stream is misread.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;

namespace ClientLogic.Table.NFlyweight.NDummy
	{
	public class MagicDebris
		{
		public class Flyweight : SubFlyweight
			{
			public Integer			      IdleMoveTime;
			public Integer			      IdleMoveHeight;
			public Integer			      DestroyAlphaTime;
			/// <summary>
			/// Repeated child rows; each row contributes a single KeyIndex integer to the binary
			/// form.
			/// </summary>
			public Elements<TweenItemElement> TweenItem;

			public Flyweight(string name, AFlyweight flyweight) : base(name, flyweight)
				{
				IdleMoveTime     = new Integer("IdleMoveTime", this);
				IdleMoveHeight   = new Integer("IdleMoveHeight", this);
				DestroyAlphaTime = new Integer("DestroyAlphaTime", this);
				TweenItem        = new Elements<TweenItemElement>("TweenItem", this);

				IdleMoveTime.SetDefault(5000);
				IdleMoveHeight.SetDefault(10);
				DestroyAlphaTime.SetDefault(500);
				}

			
		//---------------------------------------------
		//  Elements Child Flyweight Class Define
		//---------------------------------------------
				public class TweenItemElement : AElement
					{
					public Integer KeyIndex;

					public TweenItemElement()
						{
						KeyIndex = new Integer("KeyIndex", this);
						}
				}
			}

		
	//---------------------------------------------
	//  Binary Object Define
	//---------------------------------------------
		public class BinaryFlyweight
			{
			public bool Null;
			public int IdleMoveTime;
			public int IdleMoveHeight;
			public int DestroyAlphaTime;
			public List<int> TweenItem = new List<int>();

		//---------------------------------------------
		//  Read/Write Function
		//---------------------------------------------
			public static void Serialize(Flyweight flyweight, AWriter writer)
				{
				bool        Null             = flyweight.Null;
				writer.Write(Null);

				// A null entry is stored as the flag alone, so nothing else is written for it.
				if (Null == true)
					{
					return;
					}

				int         IdleMoveTime     = flyweight.IdleMoveTime.Value;
				int         IdleMoveHeight   = flyweight.IdleMoveHeight.Value;
				int         DestroyAlphaTime = flyweight.DestroyAlphaTime.Value;
				writer.Write(IdleMoveTime);
				writer.Write(IdleMoveHeight);
				writer.Write(DestroyAlphaTime);

				int TweenItemCount = flyweight.TweenItem.Count;
				// The count comes before the items so the reader knows how many KeyIndex values
				// follow; with three items the stream holds 3 and then three integers.
				writer.Write(TweenItemCount);
				foreach (Flyweight.TweenItemElement element in flyweight.TweenItem)
					{
					int KeyIndex = element.KeyIndex.Value;
					writer.Write(KeyIndex);
					}
				}

			public static void Deserialize(BinaryFlyweight flyweight, AReader reader)
				{
				bool        Null;
				reader.Read(out Null);

				flyweight.Null = Null;

				// On a null flag the remaining fields keep their initial values: zeros and an
				// empty TweenItem list.
				if (flyweight.Null == true)
					{
					return;
					}

				int         IdleMoveTime;
				int         IdleMoveHeight;
				int         DestroyAlphaTime;
				reader.Read(out IdleMoveTime);
				reader.Read(out IdleMoveHeight);
				reader.Read(out DestroyAlphaTime);
				flyweight.IdleMoveTime     = IdleMoveTime;
				flyweight.IdleMoveHeight   = IdleMoveHeight;
				flyweight.DestroyAlphaTime = DestroyAlphaTime;

				int TweenItemCount;
				reader.Read(out TweenItemCount);
				for (int i = 0; i < TweenItemCount; i++)
					{
					int KeyIndex;
					reader.Read(out KeyIndex);
					// Values are appended to the existing list, so a fresh BinaryFlyweight ends
					// with exactly TweenItemCount entries; a count of zero or below reads nothing
					// more.
					flyweight.TweenItem.Add(KeyIndex);
					}
				}
			}
		}
	}
