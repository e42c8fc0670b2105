/*
 * Keeps event roulettes in a container on Static.Instance, keyed by Index; each roulette has an
 * active flag, a time window, products and reset hours. Deserialize replaces the container
 * contents from a network reader. Container.Save writes EventRoulette.bin, and Container.Load
 * rebuilds an empty container from it. ResetHourTree is filled only by Deserialize.
 */
namespace Logic.NTable.NDynamic
{
	using System;
	using IO = Swift.Infra.IO;
	using System.Collections.Generic;
	using System.IO;
	
	public class EventRoulette
	{
		#region Property
		public int Index
		{
			get;
			set;
		}

		public bool Active
		{
			get;
			set;
		}

		public DateTime BeginTime
		{
			get;
			set;
		}

		public DateTime EndTime
		{
			get;
			set;
		}

		public Dictionary<int, Product> ProductTree
		{
			get;
			private set;
		}

		/// <summary>
		/// Key and value are both the hour read, so the dictionary works as a set; a repeated hour
		/// makes Add throw.
		/// </summary>
		public Dictionary<int, int> ResetHourTree
		{
			get;
			private set;
		}
	#endregion

		public class Container
		{
			private Dictionary<int, EventRoulette> tree = new Dictionary<int, EventRoulette>();	
	
			#region Protocol
			/// <summary>
			/// Written first in EventRoulette.bin; Load ignores a file with a different number.
			/// </summary>
			private const int protocol = 1;
			#endregion

			public Container()
			{
				Version = String.Empty;
			}
			#region Properties
			public string Version { get; set; }
	
			#endregion
	
			#region Container
			/// <summary>
			/// Dictionary.Add throws ArgumentException when the Index is already present.
			/// </summary>
			public void Insert(EventRoulette eventRoulette)
			{
				tree.Add(eventRoulette.Index, eventRoulette);
			}
	
			public EventRoulette Search(int index)
			{
				EventRoulette eventRoulette = null;
				tree.TryGetValue(index, out eventRoulette);

				return eventRoulette;
			}
			#endregion
			
			#region Table

			public void Clear()
			{
				tree.Clear();
			}
			
			/// <summary>
			/// Writes protocol, version and count. Then, for each roulette, it writes index, active
			/// flag, begin and end times, product count and each product's index and description,
			/// in the order Load reads them.
			/// </summary>
			public void Save()
			{
				Directory.CreateDirectory(Static.Instance.TablePath);
				
				using (var writer = new IO.DeviceWriter(Static.Instance.TablePath + "/EventRoulette.bin"))
				{
					// To reserve Version is not null.
					string version = Version;

					writer.Write(protocol);
					writer.Write(version);
					
					var count = tree.Count;
					writer.Write(count);

					foreach (var i in tree)
					{
						var index = i.Value.Index;
						var active = i.Value.Active;
						var beginTime = i.Value.BeginTime;
						var endTime = i.Value.EndTime;

						writer.Write(index);
						writer.Write(active);
						writer.Write(beginTime);
						writer.Write(endTime);

						var productCount = i.Value.ProductTree.Count;
						writer.Write(productCount);

						foreach (var p in i.Value.ProductTree)
						{
							var pindex = p.Value.Index;
							var description = p.Value.Description;

							writer.Write(pindex);
							writer.Write(description);
						}
					}
				}
			}

			/// <summary>
			/// Runs only when the container is empty, the file exists and the protocol matches. A
			/// duplicate roulette index or product index throws.
			/// </summary>
			public void Load()
			{
				if (tree.Count > 0) return;

				var tablePath = Static.Instance.TablePath + "/EventRoulette.bin";
				if (File.Exists(tablePath) == false) return;
				
				using (var reader = new IO.DeviceReader(tablePath))
				{
					int protocol;
					reader.Read(out protocol);
					if (protocol != Container.protocol) return;

					string version;
					reader.Read(out version);

					Version = version;

					int count;
					reader.Read(out count);

					for (int i = 0; i < count; ++i)
					{
						int index;
						bool active;
						DateTime beginTime;
						DateTime endTime;

						reader.Read(out index);
						reader.Read(out active);
						reader.Read(out beginTime);
						reader.Read(out endTime);

						var eventRoulette = new EventRoulette();
						eventRoulette.Index = index;
						eventRoulette.Active = active;
						eventRoulette.BeginTime = beginTime;
						eventRoulette.EndTime = endTime;

						int productCount;
						reader.Read(out productCount);

						for (int j = 0; j < productCount; ++j)
						{
							int pindex;
							string description;
							reader.Read(out pindex);
							reader.Read(out description);
							var product = new EventRoulette.Product(pindex, description);
							eventRoulette.ProductTree.Add(pindex, product);
						}

						tree.Add(index, eventRoulette);
					}
				}
			}
			#endregion

			#region Properties
			public Dictionary<int, EventRoulette> Tree
			{
				get { return tree; }
			}
			#endregion
		}

		/// <summary>
		/// Pairs a product index with its description; neither changes after construction.
		/// </summary>
		public class Product 
		{
			#region Property
			public int Index
			{
				get; private set;
			}

			public string Description
			{
				get; private set;
			}

			#endregion

			public Product(int index, string description)
			{
				Index = index;
				Description = description;
			}
		}
		
		/// <summary>
		/// Creates the empty dictionaries that Load and Deserialize fill.
		/// </summary>
		public EventRoulette()
		{
			ProductTree = new Dictionary<int, Product>();
			ResetHourTree = new Dictionary<int, int>();
		}

		/// <summary>
		/// Returns unchanged when the flag can't be read or is false; otherwise it clears and
		/// refills the container. Counts here are unsigned, unlike the signed counts in the file.
		/// </summary>
		public static void Deserialize(IO.AReader reader)
		{
			bool exist;
			if (reader.Read(out exist) == false) return;
			if (exist == false) return;

			string version;
			reader.Read(out version);

			Static.Instance.EventRouletteContainer.Clear();
			Static.Instance.EventRouletteContainer.Version = version;

			uint containersSize;
			reader.Read(out containersSize);
			for (int containerIndex = 0; containerIndex < containersSize; ++containerIndex)
			{
				var roulette = new EventRoulette();

				int index;
				reader.Read(out index);
				bool active;
				reader.Read(out active);
				DateTime beginTime;
				reader.Read(out beginTime);
				DateTime endTime;
				reader.Read(out endTime);

				roulette.Index = index;
				roulette.Active = active;
				roulette.BeginTime = beginTime;
				roulette.EndTime = endTime;

				uint productCount;
				reader.Read(out productCount);
				for (int productIndex = 0; productIndex < productCount; ++productIndex)
				{
					int pindex;
					reader.Read(out pindex);
					string description;
					reader.Read(out description);

					var product = new Product(pindex, description);
					roulette.ProductTree.Add(pindex, product);
				}

				// Within each roulette in the stream, the reset hours come after the products.
				uint hourCounts;
				reader.Read(out hourCounts);
				for (int hourIndex = 0; hourIndex < hourCounts; ++hourIndex)
				{
					int hour;
					reader.Read(out hour);

					roulette.ResetHourTree.Add(hour, hour);
				}

				Static.Instance.EventRouletteContainer.Insert(roulette);
			}

			Static.Instance.PurchaseContainer.Save();
		}
	}
}
