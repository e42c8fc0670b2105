/*
 * Defines the Hero table, whose rows refer by code to a body, face, hair, hair colour, shoes and a
 * list of cloth parts, plus a BinaryFlyweight that holds those references already resolved.
 * Serialize writes the five reference codes, then the cloth count, then one code per cloth
 * element. Deserialize reads them in that order, resolving Body, Face and Hair against those
 * tables' BinaryContainer and the rest against their sheet Container. Each deserialized hero is
 * also recorded on the singleton Static facade, so the referenced tables must be loaded before
 * Hero.
 */
namespace Logic.NTable.NFlyweight.NCustomize.NRace
{
	using System;
	using System.Collections.Generic;
	using Swift.Infra.NFlyweight;
	using Index = Swift.Infra.NFlyweight.Index;
	
	public class Hero
	{
		/// <summary>
		/// Hero
		/// </summary>
		[Flyweight("Hero")]
		public class Flyweight: AFlyweight
		{
			public Code Code;
			public Index Index;
			public CodeRef <Logic.NTable.NFlyweight.NCustomize.Body.Flyweight> Body;
			public CodeRef <Logic.NTable.NFlyweight.NCustomize.Face.Flyweight> Face;
			public CodeRef <Logic.NTable.NFlyweight.NCustomize.Hair.Flyweight> Hair;
			public CodeRef <Logic.NTable.NFlyweight.NCustomize.HairColor.Flyweight> HairColor;
			public CodeRef <Logic.NTable.NFlyweight.NCustomize.Shoes.Flyweight> Shoes;
			public Elements <ClothElement> Cloth;

			public Flyweight()
			{
				this.Code = new Code("Code", this);
				this.Index = new Index("Index", this);
				this.Body = new CodeRef <Logic.NTable.NFlyweight.NCustomize.Body.Flyweight> ("Body", this);
				this.Face = new CodeRef <Logic.NTable.NFlyweight.NCustomize.Face.Flyweight> ("Face", this);
				this.Hair = new CodeRef <Logic.NTable.NFlyweight.NCustomize.Hair.Flyweight> ("Hair", this);
				this.HairColor = new CodeRef <Logic.NTable.NFlyweight.NCustomize.HairColor.Flyweight> ("HairColor", this);
				this.Shoes = new CodeRef <Logic.NTable.NFlyweight.NCustomize.Shoes.Flyweight> ("Shoes", this);
				this.Cloth = new Elements<ClothElement>("Cloth", this);
				
				// Each of the five single references may be left empty in the sheet.
				this.Body.SetNullable();
				this.Face.SetNullable();
				this.Hair.SetNullable();
				this.HairColor.SetNullable();
				this.Shoes.SetNullable();
			}
			
			/// <summary>
			/// One cloth slot per element; its Parts reference may also be empty.
			/// </summary>
			public class ClothElement: AElement
			{
				public CodeRef <Logic.NTable.NFlyweight.NCustomize.Cloth.Flyweight> Parts;
			
				public ClothElement()
				{
					this.Parts = new CodeRef <Logic.NTable.NFlyweight.NCustomize.Cloth.Flyweight> ("Parts", this);

					this.Parts.SetNullable();
				}
			}
		}
		
		class Extend: IExtend
		{
			public Extend()
			{
			}
		
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
				
			}
		
			public void OnAfterLink()
			{
				
			}
		
			public void OnAfterValidate()
			{
				
			}
		}
		
		/// <summary>
		/// Resolved hero row. Body, Face and Hair point at binary rows, while HairColor, Shoes and
		/// the cloth parts point at sheet flyweights.
		/// </summary>
		public class BinaryFlyweight
		{			
			public string Code;
			
			public ushort Index;
			
			public Logic.NTable.NFlyweight.NCustomize.Body.BinaryFlyweight Body;
			
			public Logic.NTable.NFlyweight.NCustomize.Face.BinaryFlyweight Face;
			
			public Logic.NTable.NFlyweight.NCustomize.Hair.BinaryFlyweight Hair;
			
			public Logic.NTable.NFlyweight.NCustomize.HairColor.Flyweight HairColor;
			
			public Logic.NTable.NFlyweight.NCustomize.Shoes.Flyweight Shoes;
			
			public List<ClothElement> Cloth;
			
			public BinaryFlyweight()
			{
				this.Cloth = new List<ClothElement>();
			}
			
			/// <summary>
			/// Shoes is written before the cloth count even though it is taken from the row after
			/// Cloth_Count, which matches the read order in Deserialize. For example, two cloth
			/// elements produce the count 2 followed by two part codes.
			/// </summary>
			public static void Serialize(Hero.Flyweight flyweight, Swift.Infra.IO.AWriter writer)
			{
				var Body = flyweight.Body.Value;
				var Face = flyweight.Face.Value;
				var Hair = flyweight.Hair.Value;
				var HairColor = flyweight.HairColor.Value;
				var Cloth_Count = flyweight.Cloth.Count;
				var Shoes = flyweight.Shoes.Value;

				writer.Write(Body);
				writer.Write(Face);
				writer.Write(Hair);
				writer.Write(HairColor);
				writer.Write(Shoes);
				writer.Write(Cloth_Count);

				foreach(var e in flyweight.Cloth)
				{
					var Cloth_Parts = e.Parts.Value;
					writer.Write(Cloth_Parts);		
				}
			}
			
			/// <summary>
			/// Each reference resolves through a different table facade, so Body, Face, Hair,
			/// HairColor, Shoes and Cloth must all be loaded before this runs.
			/// </summary>
			public static void Deserialize(Hero.BinaryFlyweight flyweight, Swift.Infra.IO.AReader reader)
			{
				string Body;
				reader.Read(out Body);
				flyweight.Body = Logic.NTable.NFlyweight.NCustomize.Body.Static.Instance.BinaryContainer.SearchCode(Body);
				
				string Face;
				reader.Read(out Face);
				flyweight.Face = Logic.NTable.NFlyweight.NCustomize.Face.Static.Instance.BinaryContainer.SearchCode(Face);
				
				string Hair;
				reader.Read(out Hair);
				flyweight.Hair = Logic.NTable.NFlyweight.NCustomize.Hair.Static.Instance.BinaryContainer.SearchCode(Hair);
				
				string HairColor;
				reader.Read(out HairColor);
				flyweight.HairColor = Logic.NTable.NFlyweight.NCustomize.HairColor.Static.Instance.Container.SearchCode(HairColor);
				
				string Shoes;
				reader.Read(out Shoes);
				flyweight.Shoes = Logic.NTable.NFlyweight.NCustomize.Shoes.Static.Instance.Container.SearchCode(Shoes);
				
				// The count bounds the loop, so exactly that many part codes are consumed from the
				// reader.
				int Cloth_Count;
				reader.Read(out Cloth_Count);
				for (int i = 0; i < Cloth_Count; ++i)
				{
					string Cloth_Parts;
					reader.Read(out Cloth_Parts);
					var cloth = new Hero.BinaryFlyweight.ClothElement();
					cloth.Parts = Logic.NTable.NFlyweight.NCustomize.Cloth.Static.Instance.Container.SearchCode(Cloth_Parts);	
					
					flyweight.Cloth.Add(cloth);
				}
				
				// Each call overwrites DefaultFlyweight, so after loading it holds the last hero
				// read, while DefaultList keeps every hero in read order.
				Hero.Static.Instance.DefaultFlyweight = flyweight;
				Hero.Static.Instance.DefaultList.Add(flyweight);
			}
			
			public class ClothElement
			{
				public Logic.NTable.NFlyweight.NCustomize.Cloth.Flyweight Parts;
			    
				public ClothElement()
				{

				}
			}
		}
		
		public class Serializer: Swift.Infra.NSheet.ISerializer
		{
			public Serializer()
			{
			}
		
			public void Serialize(Swift.Infra.IO.AWriter writer)
			{
				
			}
		
			public void Deserialize(Swift.Infra.IO.AReader reader)
			{
				
			}
		
			public void Link()
			{
				
			}
		
			public void Validate()
			{
				
			}
		}

		public class Static: Facade<Flyweight>
		{	
			public Static(): base(new Extend())
			{				
				// DefaultList must exist before any Deserialize call appends to it.
				this.DefaultList = new List<BinaryFlyweight>();
				this.BinaryContainer = new BinaryContainer<BinaryFlyweight>();
				this.SetSerializer(new Serializer());
			}
			
			static Static instance = new Static();
			
			public static Static Instance
			{
				get
				{
					return Static.instance;
				}
			}
			
			/// <summary>
			/// Assigned from outside by Deserialize rather than computed by this facade.
			/// </summary>
			public Hero.BinaryFlyweight DefaultFlyweight { get; set; }
			
			public List<BinaryFlyweight> DefaultList { get; private set; }
			
			public BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }
		}
	}
}
