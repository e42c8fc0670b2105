/*
 * Defines the Hair table with the same layout as Face: a sheet Flyweight, a BinaryFlyweight with
 * Default, Race and a resolved Gender, and a singleton Static facade. Binary rows are written and
 * read as Default, Race and then the gender code. Every public accessor on the facade first calls
 * UpdateLink, which scans BinaryContainer once and builds the default row, the gendered default
 * lists and the race-to-rows dictionaries on Static.Instance. BinaryContainer must therefore be
 * populated before any accessor is used.
 */
namespace Logic.NTable.NFlyweight.NCustomize
{
	using System;
	using System.Collections.Generic;
	using Swift.Infra.NFlyweight;
	using Index = Swift.Infra.NFlyweight.Index;
	using static Logic.NSystem.Static;
	
	public class Hair
	{
		/// <summary>
		/// Hair
		/// </summary>
		[Flyweight("Hair")]
		public class Flyweight: AFlyweight
		{
			public Code Code;
			public Index Index;
			public CodeRef <Logic.NTable.NFlyweight.NStatic.Gender.Flyweight> GenderRef;
			public Bool Default;
			public Text Race;
			public Text Language;

			public Flyweight()
			{
				this.Code = new Code("Code", this);
				this.Index = new Index("Index", this);
				this.GenderRef = new CodeRef <Logic.NTable.NFlyweight.NStatic.Gender.Flyweight> ("GenderRef", this);
				this.Default = new Bool("Default", this);
				this.Race = new Text("Race", this);
				this.Language = new Text("Language", this);
				
				// Rows that omit Race get an empty string, so UpdateLink files them under no race.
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
		/// Compact row filled by Deserialize; Gender is a resolved flyweight, not a code.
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
			/// The write order is Default, Race, then the gender code, and it must match
			/// Deserialize.
			/// </summary>
			public static void Serialize(Hair.Flyweight flyweight, Swift.Infra.IO.AWriter writer)
			{
				var Default = flyweight.Default.Value;
				var Race = flyweight.Race.Value;
				var GenderRef = flyweight.GenderRef.Value;
			
				writer.Write(Default);
				writer.Write(Race);
				writer.Write(GenderRef);
			}
			
			/// <summary>
			/// Reads Default, Race and then the gender code, and resolves the code against the
			/// Gender table's Container. A code with no match is stored as whatever SearchCode
			/// returns for it.
			/// </summary>
			public static void Deserialize(Hair.BinaryFlyweight flyweight, Swift.Infra.IO.AReader reader)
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
				
				// UpdateLink iterates this binary container, not the sheet Container inherited
				// from Facade.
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
			/// A non-null value here means the indexes are already built, and UpdateLink returns
			/// immediately.
			/// </summary>
			Hair.BinaryFlyweight defaultFlyweight = null;
			
			public Hair.BinaryFlyweight DefaultFlyweight
			{
				get
				{
					this.UpdateLink();			
					return this.defaultFlyweight;
				}
			}
			
			List<Hair.BinaryFlyweight> maleDefaultList = new List<Hair.BinaryFlyweight>();
			
			/// <summary>
			/// Race-to-male-rows index, filled lazily by UpdateLink from each row's slash-separated
			/// Race text.
			/// </summary>
			public Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Hair.BinaryFlyweight>> RaceMailDefaultList = new Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Hair.BinaryFlyweight>>();
			
			public List<Hair.BinaryFlyweight> MaleDefaultList
			{
				get
				{
					this.UpdateLink();			
					return this.maleDefaultList;
				}
			}
			/// <summary>
			/// Returns the male default list when the race is null or has no entry. UpdateLink is
			/// called first so the dictionary is populated before TryGetValue.
			/// </summary>
			public List<Hair.BinaryFlyweight> GetRaceMailList(Logic.NTable.NFlyweight.NCharacter.Race.Flyweight flyweight)
			{
				if (null==flyweight)
					return this.MaleDefaultList;
				
				this.UpdateLink();
				
				List<Hair.BinaryFlyweight> code = null;
				this.RaceMailDefaultList.TryGetValue(flyweight, out code);
				if (null!=code)
					return code;
				else
					return this.MaleDefaultList;
			}
			
			List<Hair.BinaryFlyweight> femaleDefaultList = new List<Hair.BinaryFlyweight>();
			
			public Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Hair.BinaryFlyweight>> RaceFeMailDefaultList = new Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Hair.BinaryFlyweight>>();
			
			public List<Hair.BinaryFlyweight> FemaleDefaultList
			{
				get
				{
					this.UpdateLink();			
					return this.femaleDefaultList;
				}
			}
			/// <summary>
			/// The female counterpart of GetRaceMailList, with the same fallback to the female
			/// default list.
			/// </summary>
			public List<Hair.BinaryFlyweight> GetRaceFeMailList(Logic.NTable.NFlyweight.NCharacter.Race.Flyweight flyweight)
			{
				if (null==flyweight)
					return this.FemaleDefaultList;
				
				this.UpdateLink();
				
				List<Hair.BinaryFlyweight> code = null;
				this.RaceFeMailDefaultList.TryGetValue(flyweight, out code);
				if (null!=code)
					return code;
				else
					return this.FemaleDefaultList;
			}
			
			/// <summary>
			/// Makes a single pass over the binary rows. For example, a "Female" row with Race
			/// "Elf/Orc" is added to RaceFeMailDefaultList under Elf and under Orc, provided each
			/// token resolves in the Race table. A token that repeats in the text adds the row once
			/// per occurrence. The first row scanned is kept as defaultFlyweight.
			/// </summary>
			void UpdateLink()
			{
				if(null != this.defaultFlyweight)
					return;
				
				foreach(var it in Static.Instance.BinaryContainer)
				{
					var row = (Hair.BinaryFlyweight)it;
					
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
								List<Hair.BinaryFlyweight> search = null;
								// Only the exact codes "Male" and "Female" are handled. Any other
								// gender leaves search null, and the row is not filed by race.
								if ("Male" == row.Gender.Code.Value)
								{
									Static.Instance.RaceMailDefaultList.TryGetValue(lookup, out search);
									if (null==search)
									{
										search = new List<Hair.BinaryFlyweight>();
										Static.Instance.RaceMailDefaultList.Add(lookup, search);
									}
								}
									
								else if ("Female" == row.Gender.Code.Value)
								{
									Static.Instance.RaceFeMailDefaultList.TryGetValue(lookup, out search);
									if (null==search)
									{
										search = new List<Hair.BinaryFlyweight>();
										Static.Instance.RaceFeMailDefaultList.Add(lookup, search);
									}
								}	
									
								if (null!=search)
									search.Add(row);
							}
						}
					}
					
					// A Default flag adds the row to the gendered default list regardless of
					// whether it matched any race.
					if (true==row.Default)
					{
						if ("Male" == row.Gender.Code.Value)
							Static.Instance.maleDefaultList.Add(row);		
						else if ("Female" == row.Gender.Code.Value)
							Static.Instance.femaleDefaultList.Add(row);
					}						
				}
				
				// Asserts that at least one row was scanned. If the container was empty, the guard
				// stays null.
				Trace.Assert(Static.Instance.defaultFlyweight != null, string.Empty);
			}
		}
	}
}
