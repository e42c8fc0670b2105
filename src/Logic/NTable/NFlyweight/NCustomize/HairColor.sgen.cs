/*
 * Defines the HairColor table and a singleton facade that indexes its sheet rows by race and by
 * the Default flag. There is no binary form here. UpdateLink scans the facade's Container directly
 * the first time DefaultFlyweight, DefaultList or GetRaceList is used, and the lists are not split
 * by gender.
 */
namespace Logic.NTable.NFlyweight.NCustomize
{
	using System;
	using System.Collections.Generic;
	using Swift.Infra.NFlyweight;
	using Index = Swift.Infra.NFlyweight.Index;
	
	public class HairColor
	{
		/// <summary>
		/// HairColor
		/// </summary>
		[Flyweight("HairColor")]
		public class Flyweight: AFlyweight
		{
			public Code Code;
			public Index Index;
			public Bool Default;
			public Text Race;
			public Text Language;

			public Flyweight()
			{
				this.Code = new Code("Code", this);
				this.Index = new Index("Index", this);
				this.Default = new Bool("Default", this);
				this.Race = new Text("Race", this);
				this.Language = new Text("Language", this);
				
				// An empty Race string means the row joins no race list.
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
						
			HairColor.Flyweight defaultFlyweight = null;
			
			public HairColor.Flyweight DefaultFlyweight
			{
				get
				{
					this.UpdateLink();			
					return this.defaultFlyweight;
				}
			}
			
			List<HairColor.Flyweight> defaultList = new List<HairColor.Flyweight>();
			
			/// <summary>
			/// Race-to-rows index built by UpdateLink from each row's slash-separated Race text.
			/// </summary>
			public Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<HairColor.Flyweight>> RaceDefaultList = new Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<HairColor.Flyweight>>();
			
			public List<HairColor.Flyweight> DefaultList
			{
				get
				{
					this.UpdateLink();			
					return this.defaultList;
				}
			}
			/// <summary>
			/// A null race, or a race with no entry, falls back to DefaultList.
			/// </summary>
			public List<HairColor.Flyweight> GetRaceList(Logic.NTable.NFlyweight.NCharacter.Race.Flyweight flyweight)
			{
				if (null==flyweight)
					return this.DefaultList;
				
				this.UpdateLink();
				
				List<HairColor.Flyweight> code = null;
				this.RaceDefaultList.TryGetValue(flyweight, out code);
				if (null!=code)
					return code;
				else
					return this.DefaultList;
			}
			
			/// <summary>
			/// Any row that matches a race or is flagged Default overwrites defaultFlyweight, so
			/// after the scan it holds the last such row. For example, if row A has Race "Human"
			/// and row B has no race and Default true, then RaceDefaultList maps Human to [A],
			/// DefaultList is [B], and defaultFlyweight is B.
			/// </summary>
			void UpdateLink()
			{
				// The guard stays null if no row matched a race or carried the Default flag.
				if(null != this.defaultFlyweight)
					return;
				
				foreach(HairColor.Flyweight row in Static.Instance.Container)
				{				
					if(false == string.IsNullOrEmpty(row.Race.Value))
					{
						var token = row.Race.Value.Split('/');
						for (int i=0; i<token.Length; ++i)
						{
							var lookup = Logic.NTable.NFlyweight.NCharacter.Race.Static.Instance.Container.SearchCode(token[i]);
							if (null!=lookup)
							{
								List<HairColor.Flyweight> search = null;
								Static.Instance.RaceDefaultList.TryGetValue(lookup, out search);
								if (null==search)
								{
									search = new List<HairColor.Flyweight>();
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
