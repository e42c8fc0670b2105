/*
 * Defines a cloth customization entry, whose suite lists item references, and a singleton facade
 * that sorts every loaded entry into lists by slot (top, bottom, other) and gender, plus per-race
 * dictionaries of those lists. Sorting is lazy: every public list getter and race lookup calls
 * UpdateLink, which walks the container, classifies each suite item by its equipment part code and
 * gender code, and records the first entry as the default. The Get*List methods return the race's
 * list when one was built and otherwise fall back to the slot's overall list. Both the cloth
 * container and the race table must be loaded before the first read.
 */
using System;
using System.Collections.Generic;

using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using Swift.Infra.IO;

namespace Logic.NTable.NFlyweight.NCustomize
{
	public class Cloth
	{
		/// <summary>
		/// One row of the cloth table. Each field is registered under its column name with this
		/// entry as owner. Race holds zero or more race codes separated by '/'.
		/// </summary>
		[Swift.Infra.NFlyweight.Flyweight("Cloth")]
		public class Flyweight : AFlyweight
		{
			#region property

			public Swift.Infra.NFlyweight.Code Code;

			public Index Index;

			public Bool Default;

			/// <summary>
			/// Each suite element references one item. UpdateLink uses that item's equipment part
			/// and gender to decide which lists this entry joins.
			/// </summary>
			public Elements<SuiteElement> Suite;

            public Text Language;

            public Text Race;

			#endregion

			public Flyweight()
			{
				this.Code = new Code("Code", this);
				this.Index = new Index("Index", this);
				this.Default = new Bool("Default", this);

				this.Suite = new Elements<SuiteElement>("Suite", this);

                this.Language = new Text("Language", this);
                this.Race = new Text("Race", this);
                // An absent Race value becomes empty, which UpdateLink treats as naming no race.
                // Such an entry can then reach the lists only through its Default flag.
                this.Race.SetDefault(string.Empty);
			}

			public class SuiteElement : AElement
			{
				public CodeRef<NItem.Item.Flyweight> ItemCode;

				public SuiteElement()
				{
					// The reference is read from the "Item" column.
					this.ItemCode = new CodeRef<NItem.Item.Flyweight>("Item", this);
				}

				#region ref property

				/// <summary>
				/// Cache for the resolved item. The lookup by ItemCode runs on first access, and
				/// again on every access for as long as it returns null.
				/// </summary>
				private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item;
				public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Item
				{
					get
					{
						if (this.item == null)
						{
							this.item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(this.ItemCode.Value);
						}
						return item;
					}
				}

				#endregion
			}
		}

		#region extend flyweight

		/// <summary>
		/// Load, link and validate hooks passed to the facade; each of them does nothing for this
		/// table.
		/// </summary>
		private class Extend : IExtend
		{
			public Extend()
			{ }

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

		#endregion

		#region static

		/// <summary>
		/// Singleton facade. The slot lists and race dictionaries below are filled only by
		/// UpdateLink, not while rows are loaded.
		/// </summary>
		public class Static : Facade<Flyweight>
		{
			private static Static instance = new Static();
			public static Static Instance
			{
				get
				{
					return instance;
				}
			}

			#region constructor

			public Static() : base(new Extend())
			{
				// A null default marks that UpdateLink has not yet found an entry. Once the
				// default is set, the lists are never rebuilt.
				this.defaultFlyweight = null;
			}

			#endregion

			#region default flyweight

			private Flyweight defaultFlyweight;

			/// <summary>
			/// Holds the first entry in the container, whether or not its Default flag is set.
			/// </summary>
			public Flyweight DefaultFlyweight
			{
				get
				{
					this.UpdateLink();
					return this.defaultFlyweight;
				}
			}

			#endregion
			
			#region male flyweight
			
			/// <summary>
			/// Holds Default entries whose suite item is neither Clothes nor Pants. The top
			/// (Clothes) and bottom (Pants) male and female lists below are filled the same way.
			/// </summary>
			private List<Flyweight> maleList = new List<Flyweight>();
			
			/// <summary>
			/// Maps a race to the entries that name it. These public dictionaries are only ever
			/// added to, never cleared.
			/// </summary>
			public Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Flyweight>> RaceMailDefaultList = new Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Flyweight>>();
			
			/// <summary>
			/// The returned list is the shared instance, so a caller that adds or removes items
			/// changes what every later caller sees.
			/// </summary>
			public List<Flyweight> MaleList
			{
				get
				{
					this.UpdateLink();
					return this.maleList;
				}
			}

			/// <summary>
			/// A null race goes straight to MaleList, whose getter runs UpdateLink. Otherwise
			/// UpdateLink runs first so the dictionary is filled. Example: a race R that no entry
			/// names returns MaleList, the same as a null race.
			/// </summary>
			public List<Flyweight> GetRaceMailList(Logic.NTable.NFlyweight.NCharacter.Race.Flyweight flyweight)
			{
				if (flyweight == null)
				{
					return MaleList;
				}
				
				this.UpdateLink();
				
				List<Flyweight> item = null;
				this.RaceMailDefaultList.TryGetValue(flyweight, out item);
				if (item != null)
				{
					return item;
				}
				
				return MaleList;
			}
			
			#endregion
			
			#region female flyweight
			
			private List<Flyweight> femaleList = new List<Flyweight>();
			
			public Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Flyweight>> RaceFeMailDefaultList = new Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Flyweight>>();
			
			public List<Flyweight> FemaleList
			{
				get
				{
					this.UpdateLink();
					return this.femaleList;
				}
			}

			/// <summary>
			/// Same fallback as GetRaceMailList, over the female dictionary and FemaleList.
			/// </summary>
			public List<Flyweight> GetRaceFeMailList(Logic.NTable.NFlyweight.NCharacter.Race.Flyweight flyweight)
			{
				if (flyweight == null)
				{
					return FemaleList;
				}
				
				this.UpdateLink();
				
				List<Flyweight> item = null;
				this.RaceFeMailDefaultList.TryGetValue(flyweight, out item);
				if (item != null)
				{
					return item;
				}
				
				return FemaleList;
			}
			
			#endregion
			
			#region top male flyweight
			
			private List<Flyweight> topMaleList = new List<Flyweight>();
			
			public Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Flyweight>> RaceTopMailDefaultList = new Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Flyweight>>();
			
			public List<Flyweight> TopMaleList
			{
				get
				{
					this.UpdateLink();
					return this.topMaleList;
				}
			}
			
			/// <summary>
			/// Same fallback over the top (Clothes) male dictionary and TopMaleList.
			/// </summary>
			public List<Flyweight> GetRaceTopMailList(Logic.NTable.NFlyweight.NCharacter.Race.Flyweight flyweight)
			{
				if (flyweight == null)
				{
					return TopMaleList;
				}
				
				this.UpdateLink();
				
				List<Flyweight> item = null;
				this.RaceTopMailDefaultList.TryGetValue(flyweight, out item);
				if (item != null)
				{
					return item;
				}
				
				return TopMaleList;
			}
			
			#endregion
			
			#region top female flyweight
			
			private List<Flyweight> topFemaleList = new List<Flyweight>();
			
			public Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Flyweight>> RaceTopFeMailDefaultList = new Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Flyweight>>();
			
			public List<Flyweight> TopFemaleList
			{
				get
				{
					this.UpdateLink();
					return this.topFemaleList;
				}
			}
			
			public List<Flyweight> GetRaceTopFeMailList(Logic.NTable.NFlyweight.NCharacter.Race.Flyweight flyweight)
			{
				if (flyweight == null)
				{
					return TopFemaleList;
				}
				
				this.UpdateLink();
				
				List<Flyweight> item = null;
				this.RaceTopFeMailDefaultList.TryGetValue(flyweight, out item);
				if (item != null)
				{
					return item;
				}
				
				return TopFemaleList;
			}
			
			#endregion
			
			#region bottom male flyweight
			
			private List<Flyweight> bottomMaleList = new List<Flyweight>();
			
			public Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Flyweight>> RaceBottomMailDefaultList = new Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Flyweight>>();
			
			public List<Flyweight> BottomMaleList
			{
				get
				{
					this.UpdateLink();
					return this.bottomMaleList;
				}
			}
			
			/// <summary>
			/// Same fallback over the bottom (Pants) male dictionary and BottomMaleList.
			/// </summary>
			public List<Flyweight> GetRaceBottomMailList(Logic.NTable.NFlyweight.NCharacter.Race.Flyweight flyweight)
			{
				if (flyweight == null)
				{
					return BottomMaleList;
				}
				
				this.UpdateLink();
				
				List<Flyweight> item = null;
				this.RaceBottomMailDefaultList.TryGetValue(flyweight, out item);
				if (item != null)
				{
					return item;
				}
				
				return BottomMaleList;
			}
			
			#endregion
			
			#region bottom female flyweight
			
			private List<Flyweight> bottomFemaleList = new List<Flyweight>();
			
			public Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Flyweight>> RaceBottomFeMailDefaultList = new Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<Flyweight>>();
			
			public List<Flyweight> BottomFemaleList
			{
				get
				{
					this.UpdateLink();
					return this.bottomFemaleList;
				}
			}
			
			public List<Flyweight> GetRaceBottomFeMailList(Logic.NTable.NFlyweight.NCharacter.Race.Flyweight flyweight)
			{
				if (flyweight == null)
				{
					return BottomFemaleList;
				}
				
				this.UpdateLink();
				
				List<Flyweight> item = null;
				this.RaceBottomFeMailDefaultList.TryGetValue(flyweight, out item);
				if (item != null)
				{
					return item;
				}
				
				return BottomFemaleList;
			}
			
			#endregion
			
			#region helper
			
			/// <summary>
			/// Classifies every cloth entry into the slot lists and race dictionaries; it is
			/// reached only through the getters above.
			/// </summary>
			private void UpdateLink()
			{
				// With an empty container the default stays null, so the walk repeats on every
				// call.
				if (Static.Instance.defaultFlyweight != null) return;
				
				// Walks and fills the singleton's fields, even when called on another Static
				// instance.
				foreach (AFlyweight element in Static.Instance.Container)
				{
					Flyweight flyweight = element as Flyweight;
				
					// Only the first entry becomes the default.
					if (Static.Instance.defaultFlyweight == null)
					{
						Static.Instance.defaultFlyweight = flyweight;
					}
					
					// item element
					foreach (Flyweight.SuiteElement item in flyweight.Suite)
					{
						// The part code picks the slot: Clothes goes to the top collections, Pants
						// to the bottom ones, anything else to the general ones. The three
						// branches otherwise follow the same steps.
						if (item.Item.Equip.Parts.Code.Value == "Clothes")
						{
							// race
							if (!string.IsNullOrEmpty(flyweight.Race.Value))
							{
								// Example: Race "A/B" yields codes A and B. Each code found in the
								// race table gets this entry, and unknown codes are skipped. This
								// step runs for every suite element the walk reaches. An entry
								// with two Clothes items can therefore land twice in a race's
								// list, unless the default step below breaks out first.
								string[] raceArray = flyweight.Race.Value.Split('/');
								for (int raceIdx=0; raceIdx<raceArray.Length; ++raceIdx)
								{
									Logic.NTable.NFlyweight.NCharacter.Race.Flyweight raceFlyweight = Logic.NTable.NFlyweight.NCharacter.Race.Static.Instance.Container.SearchCode(raceArray[raceIdx]);
									if (raceFlyweight != null)
									{
										// A Male or Female gender code picks one dictionary. No
										// gender reference puts the entry in both. Any other
										// gender code adds nothing.
										if (item.Item.Equip.GenderRef != null)
										{
											if ("Male" == item.Item.Equip.GenderRef.Code.Value)
											{
												List<Flyweight> cloths = null;
												Static.Instance.RaceTopMailDefaultList.TryGetValue(raceFlyweight, out cloths);
												if (cloths == null)
												{
													cloths = new List<Flyweight>();
													Static.Instance.RaceTopMailDefaultList.Add(raceFlyweight, cloths);
												}
												cloths.Add(flyweight);
												continue;
											}
											else if ("Female" == item.Item.Equip.GenderRef.Code.Value)
											{
												List<Flyweight> cloths = null;
												Static.Instance.RaceTopFeMailDefaultList.TryGetValue(raceFlyweight, out cloths);
												if (cloths == null)
												{
													cloths = new List<Flyweight>();
													Static.Instance.RaceTopFeMailDefaultList.Add(raceFlyweight, cloths);
												}
												cloths.Add(flyweight);
												continue;
											}
										}
										else
										{
											List<Flyweight> cloths = null;
											
											Static.Instance.RaceTopMailDefaultList.TryGetValue(raceFlyweight, out cloths);
											if (cloths == null)
											{
												cloths = new List<Flyweight>();
												Static.Instance.RaceTopMailDefaultList.Add(raceFlyweight, cloths);
											}
											cloths.Add(flyweight);
											
											
											Static.Instance.RaceTopFeMailDefaultList.TryGetValue(raceFlyweight, out cloths);
											if (cloths == null)
											{
												cloths = new List<Flyweight>();
												Static.Instance.RaceTopFeMailDefaultList.Add(raceFlyweight, cloths);
											}
											cloths.Add(flyweight);

											continue;
										}
									}
								}
							}

							// default
							if (flyweight.Default.Value)
							{
								// Whatever its race, an entry flagged Default joins the gendered
								// top list. The break then ends the suite walk, so later suite
								// items of this entry are not classified. A gender code other than
								// Male or Female adds nothing and lets the walk go on.
								if (item.Item.Equip.GenderRef != null)
								{
									if ("Male" == item.Item.Equip.GenderRef.Code.Value)
									{
										Static.Instance.topMaleList.Add(flyweight);
										break;
									}
									else if ("Female" == item.Item.Equip.GenderRef.Code.Value)
									{
										Static.Instance.topFemaleList.Add(flyweight);
										break;
									}
								}
								else
								{
									Static.Instance.topMaleList.Add(flyweight);
									Static.Instance.topFemaleList.Add(flyweight);
									break;
								}
							}
						}
						else if (item.Item.Equip.Parts.Code.Value == "Pants")
						{
							// race
							if (!string.IsNullOrEmpty(flyweight.Race.Value))
							{
								// Same race step as the Clothes branch, into the bottom race
								// dictionaries.
								string[] raceArray = flyweight.Race.Value.Split('/');
								for (int raceIdx=0; raceIdx<raceArray.Length; ++raceIdx)
								{
									Logic.NTable.NFlyweight.NCharacter.Race.Flyweight raceFlyweight = Logic.NTable.NFlyweight.NCharacter.Race.Static.Instance.Container.SearchCode(raceArray[raceIdx]);
									if (raceFlyweight != null)
									{
										if (item.Item.Equip.GenderRef != null)
										{
											if ("Male" == item.Item.Equip.GenderRef.Code.Value)
											{
												List<Flyweight> cloths = null;
												Static.Instance.RaceBottomMailDefaultList.TryGetValue(raceFlyweight, out cloths);
												if (cloths == null)
												{
													cloths = new List<Flyweight>();
													Static.Instance.RaceBottomMailDefaultList.Add(raceFlyweight, cloths);
												}
												cloths.Add(flyweight);
												continue;
											}
											else if ("Female" == item.Item.Equip.GenderRef.Code.Value)
											{
												List<Flyweight> cloths = null;
												Static.Instance.RaceBottomFeMailDefaultList.TryGetValue(raceFlyweight, out cloths);
												if (cloths == null)
												{
													cloths = new List<Flyweight>();
													Static.Instance.RaceBottomFeMailDefaultList.Add(raceFlyweight, cloths);
												}
												cloths.Add(flyweight);
												continue;
											}
										}
										else
										{
											List<Flyweight> cloths = null;
											
											Static.Instance.RaceBottomMailDefaultList.TryGetValue(raceFlyweight, out cloths);
											if (cloths == null)
											{
												cloths = new List<Flyweight>();
												Static.Instance.RaceBottomMailDefaultList.Add(raceFlyweight, cloths);
											}
											cloths.Add(flyweight);

											Static.Instance.RaceBottomFeMailDefaultList.TryGetValue(raceFlyweight, out cloths);
											if (cloths == null)
											{
												cloths = new List<Flyweight>();
												Static.Instance.RaceBottomFeMailDefaultList.Add(raceFlyweight, cloths);
											}
											cloths.Add(flyweight);

											continue;
										}
									}
								}
							}

							// default
							if (flyweight.Default.Value)
							{
								
								// Same default rule as the Clothes branch, into bottomMaleList and
								// bottomFemaleList, which back the bottom getters.
								if (item.Item.Equip.GenderRef != null)
								{
									if ("Male" == item.Item.Equip.GenderRef.Code.Value)
									{
										Static.Instance.bottomMaleList.Add(flyweight);
										break;
									}
									else if ("Female" == item.Item.Equip.GenderRef.Code.Value)
									{
										Static.Instance.bottomFemaleList.Add(flyweight);
										break;
									}
								}
								else
								{
									Static.Instance.bottomMaleList.Add(flyweight);
									Static.Instance.bottomFemaleList.Add(flyweight);
									break;
								}
							}
						}
						else
						{
							// race
							if (!string.IsNullOrEmpty(flyweight.Race.Value))
							{
								// Same race step, into RaceMailDefaultList and
								// RaceFeMailDefaultList, which GetRaceMailList and
								// GetRaceFeMailList read.
								string[] raceArray = flyweight.Race.Value.Split('/');
								for (int raceIdx=0; raceIdx<raceArray.Length; ++raceIdx)
								{
									Logic.NTable.NFlyweight.NCharacter.Race.Flyweight raceFlyweight = Logic.NTable.NFlyweight.NCharacter.Race.Static.Instance.Container.SearchCode(raceArray[raceIdx]);
									if (raceFlyweight != null)
									{
										if (item.Item.Equip.GenderRef != null)
										{
											if ("Male" == item.Item.Equip.GenderRef.Code.Value)
											{
												List<Flyweight> cloths = null;
												Static.Instance.RaceMailDefaultList.TryGetValue(raceFlyweight, out cloths);
												if (cloths == null)
												{
													cloths = new List<Flyweight>();
													Static.Instance.RaceMailDefaultList.Add(raceFlyweight, cloths);
												}
												cloths.Add(flyweight);
												continue;
											}
											else if ("Female" == item.Item.Equip.GenderRef.Code.Value)
											{
												List<Flyweight> cloths = null;
												Static.Instance.RaceFeMailDefaultList.TryGetValue(raceFlyweight, out cloths);
												if (cloths == null)
												{
													cloths = new List<Flyweight>();
													Static.Instance.RaceFeMailDefaultList.Add(raceFlyweight, cloths);
												}
												cloths.Add(flyweight);
												continue;
											}
										}
										else
										{
											List<Flyweight> cloths = null;
											
											Static.Instance.RaceMailDefaultList.TryGetValue(raceFlyweight, out cloths);
											if (cloths == null)
											{
												cloths = new List<Flyweight>();
												Static.Instance.RaceMailDefaultList.Add(raceFlyweight, cloths);
											}
											cloths.Add(flyweight);
											
											Static.Instance.RaceFeMailDefaultList.TryGetValue(raceFlyweight, out cloths);
											if (cloths == null)
											{
												cloths = new List<Flyweight>();
												Static.Instance.RaceFeMailDefaultList.Add(raceFlyweight, cloths);
											}
											cloths.Add(flyweight);
											
											continue;
										}
									}
								}
							}

							// default
							if (flyweight.Default.Value)
							{
								// Default entries land in maleList and femaleList, the fallbacks
								// of GetRaceMailList and GetRaceFeMailList.
								if (item.Item.Equip.GenderRef != null)
								{
									if ("Male" == item.Item.Equip.GenderRef.Code.Value)
									{
										Static.Instance.maleList.Add(flyweight);
										break;
									}
									else if ("Female" == item.Item.Equip.GenderRef.Code.Value)
									{
										Static.Instance.femaleList.Add(flyweight);
										break;
									}
								}
								else
								{
									Static.Instance.maleList.Add(flyweight);
									Static.Instance.femaleList.Add(flyweight);
									break;
								}
							}
						}
					}
				}
				
				// Checks that the container supplied at least one entry; the message is empty.
				Logic.NSystem.Static.Trace.Assert(null != Static.Instance.defaultFlyweight, string.Empty);
			}
			
			#endregion
		}

		#endregion
	}
}
