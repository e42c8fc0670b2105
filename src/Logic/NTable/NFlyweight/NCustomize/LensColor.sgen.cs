/*
 * Defines the LensColor table and a singleton facade that groups its sheet rows by race and
 * collects the rows flagged Default. UpdateLink reads the sheet Container on first access through
 * DefaultFlyweight, DefaultList or GetRaceList. It fills RaceDefaultList and the default list, and
 * it picks a default row.
 */
namespace Logic.NTable.NFlyweight.NCustomize
{
	using System;
	using System.Collections.Generic;
	using Swift.Infra.NFlyweight;
	using Index = Swift.Infra.NFlyweight.Index;
	
	public class LensColor
	{
		/// <summary>
		/// LensColor
		/// </summary>
		[Flyweight("LensColor")]
		public class Flyweight: AFlyweight
		{
			public Code Code;
			public Index Index;
			public Bool Default;
			public Text Race;

			public Flyweight()
			{
				this.Code = new Code("Code", this);
				this.Index = new Index("Index", this);
				this.Default = new Bool("Default", this);
				this.Race = new Text("Race", this);
				
				// A missing Race value becomes empty, and UpdateLink then skips the race step for
				// that row.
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

		public class Static: Facade<Flyweight>
		{	
			public Static(): base(new Extend())
			{				
				this.defaultFlyweight = null;
			}
			
			static Static instance = new Static();
			
			public static Static Instance
			{
				get
				{
					return Static.instance;
				}
			}
						
			LensColor.Flyweight defaultFlyweight = null;
			
			public LensColor.Flyweight DefaultFlyweight
			{
				get
				{
					this.UpdateLink();			
					return this.defaultFlyweight;
				}
			}
			
			List<LensColor.Flyweight> defaultList = new List<LensColor.Flyweight>();
			
			/// <summary>
			/// Maps each race to the rows whose slash-separated Race text names it.
			/// </summary>
			public Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<LensColor.Flyweight>> RaceDefaultList = new Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<LensColor.Flyweight>>();
			
			public List<LensColor.Flyweight> DefaultList
			{
				get
				{
					this.UpdateLink();			
					return this.defaultList;
				}
			}
			/// <summary>
			/// Falls back to DefaultList for a null race or a race absent from the dictionary.
			/// </summary>
			public List<LensColor.Flyweight> GetRaceList(Logic.NTable.NFlyweight.NCharacter.Race.Flyweight flyweight)
			{
				if (null==flyweight)
					return this.DefaultList;
				
				this.UpdateLink();
				
				List<LensColor.Flyweight> code = null;
				this.RaceDefaultList.TryGetValue(flyweight, out code);
				if (null!=code)
					return code;
				else
					return this.DefaultList;
			}
			
			/// <summary>
			/// The default row is overwritten by every race match and every Default row. For
			/// example, with rows X (Race "Elf/Human") and Y (Default true) in that order, X is
			/// filed under both races and defaultFlyweight ends as Y.
			/// </summary>
			void UpdateLink()
			{
				// Stays null, and so does not stop the scan, when no row matched a race or had
				// Default set.
				if(null != this.defaultFlyweight)
					return;
				
				foreach(LensColor.Flyweight row in Static.Instance.Container)
				{				
					if(false == string.IsNullOrEmpty(row.Race.Value))
					{
						var token = row.Race.Value.Split('/');
						for (int i=0; i<token.Length; ++i)
						{
							var lookup = Logic.NTable.NFlyweight.NCharacter.Race.Static.Instance.Container.SearchCode(token[i]);
							if (null!=lookup)
							{
								List<LensColor.Flyweight> search = null;
								Static.Instance.RaceDefaultList.TryGetValue(lookup, out search);
								if (null==search)
								{
									search = new List<LensColor.Flyweight>();
									Static.Instance.RaceDefaultList.Add(lookup, search);
								}

								this.defaultFlyweight = row;
								search.Add(row);
							}
						}
					}
					
					if (true==row.Default.Value)
					{
						this.defaultFlyweight = row;
						this.defaultList.Add(row);		
					}						
				}
			}
		}
	}
}
