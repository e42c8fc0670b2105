/*
 * Declares the Place table, with each place given by terrain, X and width inside a World, and
 * groups places by world after validation. Extend.OnAfterValidate walks the container once and
 * appends each row to WorldPlaceList under its world code, creating the list the first time a code
 * appears. World resolves lazily from the World binary container.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;

namespace Logic.NTable.NFlyweight.NWorld
{
	public class Place
	{
		[Flyweight("Place")]
		public class Flyweight : AFlyweight
		{
			public Code Code;
			public Index Index;
			
			public CodeRef<World.Flyweight> SheetWorld;
			public World.BinaryFlyweight world;

			public Integer Terrain;
			public Integer X;
			public Integer Width;

			public Bool Direction; //맵 방향

			public Flyweight()
			{
				Code = new Code("Code", this);
				Index = new Index("Index", this);
				
				SheetWorld = new CodeRef<World.Flyweight>("World", this);

				Terrain = new Integer("Terrain", this);
				X = new Integer("X", this);
				Width = new Integer("Width", this);
				
				Direction = new Bool("Direction", this);
			}

			/// <summary>
			/// Cached after the first successful lookup; the backing field is public, so a value
			/// set directly skips the lookup.
			/// </summary>
			public World.BinaryFlyweight World
			{
				get
				{
					if (world == null)
					{
						world = NWorld.World.Static.Instance.BinaryContainer.SearchCode(SheetWorld.Value);
					}

					return world;
				}
			}
		}
		
		private class Extend : IExtend
		{
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
			}

			public void OnAfterLink()
			{
			}

			public void OnAfterValidate()
			{
				var enumerator = Static.Instance.Container.GetEnumerator();
				while (enumerator.MoveNext())
				{
					var flyweight = enumerator.Current as Flyweight;
					// Rows keep container order within each list; for example, places A and B in
					// world W1 and C in W2 give W1 with A and B, and W2 with C.
					if (!Static.Instance.WorldPlaceList.TryGetValue(flyweight.SheetWorld.Value, out var list))
					{
						list = new List<Flyweight>();
						Static.Instance.WorldPlaceList.Add(flyweight.SheetWorld.Value, list);
					}

					list.Add(flyweight);
				}
			}
		}

		public class Static : Facade<Place.Flyweight>
		{
			private static Static instance = new Static();

			public static Static Instance
			{
				get { return instance; }
			}
			
			/// <summary>
			/// Keyed by the world code string, not by the World row, and empty until
			/// OnAfterValidate runs.
			/// </summary>
			public Dictionary<string, List<Place.Flyweight>> WorldPlaceList { get; private set; }
			
			public Static() : base(new Extend())
			{
				WorldPlaceList = new Dictionary<string, List<Flyweight>>();
			}
		}
	}
}
