/*
 * Defines the Face table in three forms: a sheet-backed Flyweight row, a compact BinaryFlyweight
 * read from a binary stream, and a singleton Static facade that indexes the binary rows. Serialize
 * writes Default, Race and the gender code, and Deserialize reads them back in that order,
 * resolving the gender through the Gender table. The first read of DefaultFlyweight, a default
 * list or a race lookup runs UpdateLink. UpdateLink scans BinaryContainer once and fills the
 * default row, the male and female default lists and the per-race dictionaries. All of this state
 * lives on Static.Instance, so BinaryContainer must be filled before any of it is read.
 */
namespace Logic.NTable.NFlyweight.NCustomize
{
	using System;
	using System.Collections.Generic;
	using Swift.Infra.NFlyweight;
	using Index = Swift.Infra.NFlyweight.Index;
	using static Logic.NSystem.Static;
	
	public class Face
	{
		/// <summary>
		/// Face
		/// </summary>
		[Flyweight("Face")]
		public class Flyweight: AFlyweight
		{
			public Code Code;
			public Index Index;
			public Bool Default;
			public Text Language;
			public Text Race;
			public CodeRef <Logic.NTable.NFlyweight.NStatic.Gender.Flyweight> GenderRef;

			public Flyweight()
			{
				this.Code = new Code("Code", this);
				this.Index = new Index("Index", this);
				this.Default = new Bool("Default", this);
				this.Language = new Text("Language", this);
				this.Race = new Text("Race", this);
				this.GenderRef = new CodeRef <Logic.NTable.NFlyweight.NStatic.Gender.Flyweight> ("GenderRef", this);
				
				// An absent Race cell becomes an empty string, which UpdateLink treats as
				// belonging to no race.
				this.Race.SetDefault(string.Empty);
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
		/// Decoded row that holds only the columns the binary stream carries, with the gender
		/// already resolved to a Gender flyweight.
		/// </summary>
		public class BinaryFlyweight
		{
			public object pair;
			
			public string Code;
			
			public ushort Index;
			
			public bool Default;
			
			public string Race;
			
			public Logic.NTable.NFlyweight.NStatic.Gender.Flyweight Gender;
			
			/// <summary>
			/// Writes three values in a fixed order: Default, Race, then the gender code.
			/// Deserialize must read them back in exactly this order.
			/// </summary>
			public static void Serialize(Face.Flyweight flyweight, Swift.Infra.IO.AWriter writer)
			{
				var Default = flyweight.Default.Value;
				var Race = flyweight.Race.Value;
				var GenderRef = flyweight.GenderRef.Value;
			
				writer.Write(Default);
				writer.Write(Race);
				writer.Write(GenderRef);
			}
			
			/// <summary>
			/// Reads the values in the order Serialize wrote them. The gender code is looked up in
			/// the Gender table's Container, so that table must be loaded first. Code and Index are
			/// not set by this method.
			/// </summary>
			public static void Deserialize(Face.BinaryFlyweight flyweight, Swift.Infra.IO.AReader reader)
			{
				bool Default;
				reader.Read(out Default);	
				string Race;
				reader.Read(out Race);	
				string GenderRef;
				reader.Read(out GenderRef);	
			
				flyweight.Default = Default;
				flyweight.Race = Race;
				flyweight.Gender = Logic.NTable.NFlyweight.NStatic.Gender.Static.Instance.Container.SearchCode(GenderRef);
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
				this.defaultFlyweight = null;
				
				// Binary rows are stored here, and UpdateLink scans this container rather than the
				// sheet Container.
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
			
			public BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }
			
			/// <summary>
			/// Also acts as the built flag: UpdateLink returns at once when this field is non-null.
			/// </summary>
			Face.BinaryFlyweight defaultFlyweight = null;
			
			public Face.BinaryFlyweight DefaultFlyweight
			{
				get
				{
					this.UpdateLink();			
					return this.defaultFlyweight;
				}
			}
			
			List<Face.BinaryFlyweight> maleDefaultList = new List<Face.BinaryFlyweight>();
			
			/// <summary>
			/// Maps each race to the male rows that name it in their Race column. UpdateLink fills
			/// it.
			/// </summary>
			public Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Face.BinaryFlyweight>> RaceMailDefaultList = new Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Face.BinaryFlyweight>>();
			
			public List<Face.BinaryFlyweight> MaleDefaultList
			{
				get
				{
					this.UpdateLink();			
					return this.maleDefaultList;
				}
			}
			/// <summary>
			/// A null race falls back to the male default list, and so does a race with no entry.
			/// UpdateLink runs before the lookup because the dictionary stays empty until it is
			/// built.
			/// </summary>
			public List<Face.BinaryFlyweight> GetRaceMailList(Logic.NTable.NFlyweight.NCharacter.Race.Flyweight flyweight)
			{
				if (null==flyweight)
					return this.MaleDefaultList;
				
				this.UpdateLink();
				
				List<Face.BinaryFlyweight> code = null;
				this.RaceMailDefaultList.TryGetValue(flyweight, out code);
				if (null!=code)
					return code;
				else
					return this.MaleDefaultList;
			}
			
			List<Face.BinaryFlyweight> femaleDefaultList = new List<Face.BinaryFlyweight>();
			
			public Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Face.BinaryFlyweight>> RaceFeMailDefaultList = new Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Face.BinaryFlyweight>>();
			
			public List<Face.BinaryFlyweight> FemaleDefaultList
			{
				get
				{
					this.UpdateLink();			
					return this.femaleDefaultList;
				}
			}
			public List<Face.BinaryFlyweight> GetRaceFeMailList(Logic.NTable.NFlyweight.NCharacter.Race.Flyweight flyweight)
			{
				if (null==flyweight)
					return this.FemaleDefaultList;
				
				this.UpdateLink();
				
				List<Face.BinaryFlyweight> code = null;
				this.RaceFeMailDefaultList.TryGetValue(flyweight, out code);
				if (null!=code)
					return code;
				else
					return this.FemaleDefaultList;
			}
			
			/// <summary>
			/// Builds every index in one pass. For example, a "Male" row with Race "Human/Elf"
			/// splits into two tokens, and each token is resolved in the Race table. The row is
			/// then appended to RaceMailDefaultList under both races, and tokens with no matching
			/// race are skipped. The first row in container order becomes defaultFlyweight, which
			/// stops later calls from rescanning.
			/// </summary>
			void UpdateLink()
			{
				if(null != this.defaultFlyweight)
					return;
				
				foreach(var it in Static.Instance.BinaryContainer)
				{
					var row = (Face.BinaryFlyweight)it;
					
					if(null==Static.Instance.defaultFlyweight)
						Static.Instance.defaultFlyweight = row;
					
					if(false == string.IsNullOrEmpty(row.Race))
					{
						var token = row.Race.Split('/');
						for (int i=0; i<token.Length; ++i)
						{
							var lookup = Logic.NTable.NFlyweight.NCharacter.Race.Static.Instance.Container.SearchCode(token[i]);
							if (null!=lookup)
							{
								List<Face.BinaryFlyweight> search = null;
								// Gender codes are compared exactly with "Male" and "Female". A
								// row whose gender is neither leaves search null and is not
								// added to any race list.
								if ("Male" == row.Gender.Code.Value)
								{
									Static.Instance.RaceMailDefaultList.TryGetValue(lookup, out search);
									if (null==search)
									{
										search = new List<Face.BinaryFlyweight>();
										Static.Instance.RaceMailDefaultList.Add(lookup, search);
									}
								}
									
								else if ("Female" == row.Gender.Code.Value)
								{
									Static.Instance.RaceFeMailDefaultList.TryGetValue(lookup, out search);
									if (null==search)
									{
										search = new List<Face.BinaryFlyweight>();
										Static.Instance.RaceFeMailDefaultList.Add(lookup, search);
									}
								}	
									
								if (null!=search)
									search.Add(row);
							}
						}
					}
					
					// Separately from race, a row flagged Default goes to the male or female
					// default list by exact gender code. A row with any other gender goes to
					// neither list.
					if (true==row.Default)
					{
						if ("Male" == row.Gender.Code.Value)
							Static.Instance.maleDefaultList.Add(row);		
						else if ("Female" == row.Gender.Code.Value)
							Static.Instance.femaleDefaultList.Add(row);
					}						
				}
				
				// Asserts that at least one row was scanned. With an empty container the guard
				// field stays null.
				Trace.Assert(Static.Instance.defaultFlyweight != null, string.Empty);
			}
		}
	}
}
