/*
 * Defines an ear customization entry, its compact binary form, and a singleton facade that groups
 * binary entries by race and by Default flag. BinaryFlyweight writes and reads only Default and
 * Race, in that order, so its two methods must stay in step. On first use, UpdateLink walks
 * BinaryContainer. It adds each entry to the list of every race code the entry names, and to
 * DefaultList when the entry is flagged. The first entry that names a race or is flagged becomes
 * DefaultFlyweight.
 */
using System;
using System.Collections.Generic;

using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using Swift.Infra.IO;

namespace Logic.NTable.NFlyweight.NCustomize
{
	public class Ear
	{
		[Swift.Infra.NFlyweight.Flyweight("Ear")]
		public class Flyweight : AFlyweight
		{
			#region property

			public Code Code;

			public Index Index;

			public Bool Default;

            public Text Race;

			#endregion

			public Flyweight()
			{
				this.Code = new Code("Code", this);
				this.Index = new Index("Index", this);
				this.Default = new Bool("Default", this);

                this.Race = new Text("Race", this);
                this.Race.SetDefault(string.Empty);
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

		#region binary

		public class BinaryFlyweight
		{
			public object pair;
			public string Code;
			public ushort Index;
			public bool Default;
			public string Race;
			
			/// <summary>
			/// Code, Index and pair are not written here; only the two values below are, Default
			/// first.
			/// </summary>
			public static void Serialize(Logic.NTable.NFlyweight.NCustomize.Ear.Flyweight flyweight, AWriter writer)
			{
				bool defaultValue = flyweight.Default.Value;

				string raceValue = flyweight.Race.Value;



				writer.Write(defaultValue);
				writer.Write(raceValue);

			}
			
			/// <summary>
			/// Reads in the order Serialize writes: Default, then Race.
			/// </summary>
			public static void Deserialize(Logic.NTable.NFlyweight.NCustomize.Ear.BinaryFlyweight flyweight, AReader reader)
			{
				bool defaultValue;
				reader.Read(out defaultValue);

				string raceValue;
				reader.Read(out raceValue);

				flyweight.Default = defaultValue;
				flyweight.Race = raceValue;
			}
		}
		
		/// <summary>
		/// Table-level serializer handed to the facade; all four of its steps do nothing.
		/// </summary>
		public class Serializer : Swift.Infra.NSheet.ISerializer
		{
			public Serializer()
			{ }
			
			public void Serialize(AWriter writer)
			{
			}
			
			public void Deserialize(AReader reader)
			{
			}
			
			public void Link()
			{
			}
			
			public void Validate()
			{
			}
		}

		#endregion

		#region static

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
				// Both collections exist from construction, so DefaultList is an empty list, not
				// null, before UpdateLink runs.
				this.DefaultList = new List<BinaryFlyweight>();
				this.BinaryContainer = new BinaryContainer<BinaryFlyweight>();

				this.SetSerializer(new Serializer());
			}

			#endregion

			#region default flyweight

			private BinaryFlyweight defaultFlyweight;

			public BinaryFlyweight DefaultFlyweight
			{
				get
				{
					this.UpdateLink();
					return this.defaultFlyweight;
				}
			}
			
			#endregion

			#region default list

			/// <summary>
			/// This list is not filled until a getter that calls UpdateLink has run, such as
			/// GetRaceList or DefaultFlyweight.
			/// </summary>
			public List<BinaryFlyweight> DefaultList
			{
				get;
				private set;
			}
			
			public Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<BinaryFlyweight>> RaceDefaultList = new Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, List<BinaryFlyweight>>();
			
			/// <summary>
			/// A null race, or a race without entries, returns DefaultList.
			/// </summary>
			public List<BinaryFlyweight> GetRaceList(Logic.NTable.NFlyweight.NCharacter.Race.Flyweight flyweight)
			{
				// Runs before the null check, so the DefaultList returned for a null race is
				// already filled.
				this.UpdateLink();
				if (flyweight == null) 
				{
					return DefaultList;
				}

				List<BinaryFlyweight> item = null;
				this.RaceDefaultList.TryGetValue(flyweight, out item);
				if (item != null) 
				{
					return item;
				} 
				
				return DefaultList;
			}

			#endregion

			#region binary

			public BinaryContainer<BinaryFlyweight> BinaryContainer
			{
				get;
				private set;
			}

			#endregion
			
			private void UpdateLink()
			{
				// The default doubles as the built marker. If no entry names a race or carries the
				// Default flag, the walk repeats on each call and adds nothing.
				if (defaultFlyweight != null) return;

				foreach (BinaryFlyweight flyweight in Static.Instance.BinaryContainer)
				{
					// race
					if (!string.IsNullOrEmpty(flyweight.Race))
					{
						// Example: Race "A/B" adds the entry to A's list and B's list. Codes
						// absent from the race table are skipped, and a repeated code adds the
						// entry twice.
						string[] raceArray = flyweight.Race.Split('/');
						for (int raceIdx=0; raceIdx<raceArray.Length; ++raceIdx)
						{
							Logic.NTable.NFlyweight.NCharacter.Race.Flyweight raceFlyweight = Logic.NTable.NFlyweight.NCharacter.Race.Static.Instance.Container.SearchCode(raceArray[raceIdx]);
							if (raceFlyweight != null)
							{
								List<BinaryFlyweight> item = null;
								
								Static.Instance.RaceDefaultList.TryGetValue(raceFlyweight, out item);
								if (item == null)
								{
									item = new List<BinaryFlyweight>();
									Static.Instance.RaceDefaultList.Add(raceFlyweight, item);
								}
								item.Add(flyweight);
							}
						}
						// The first entry with a non-empty Race becomes the default, even when its
						// Default flag is false.
						if (defaultFlyweight == null)
						{
							Static.Instance.defaultFlyweight = flyweight;
						}
					}

					// default
					if (flyweight.Default)
					{
						if (defaultFlyweight == null)
						{
							Static.Instance.defaultFlyweight = flyweight;
						}
						Static.Instance.DefaultList.Add(flyweight);
					}
				}
			}
		}

		#endregion
	}
}
