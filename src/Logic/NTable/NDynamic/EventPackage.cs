/*
 * Keeps the event-package table in a container on Static.Instance; each package has purchase
 * conditions, a count limit and dated products. Deserialize replaces the contents from a network
 * reader. Container.Load rebuilds an empty container from eventpackage.bin, and Save writes the
 * layout Load expects. Once the table and the purchase container are filled, LinkPurchase builds
 * two web-package lookups: purchase code to package, and product Description to unexpired
 * products. SelectProduct picks, for one sort, each package's product that is open at a given
 * time.
 */
namespace Logic.NTable.NDynamic
{
	using Swift.Infra;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using IO = Swift.Infra.IO;

	public class EventPackage
	{
		/// <summary>
		/// Sort is stored as an int and cast back, so member order fixes each value: NormalPackage
		/// is 0, WebPackage 8, MonthlyBattle2 13. Inserting or reordering members changes how
		/// stored numbers read back, and an out-of-range number casts without error to an unnamed
		/// value.
		/// </summary>
		public enum ESort
		{
			NormalPackage,      // 일반 패키지
			CristalCharge,      // 29/89 크리스탈 충전
			FirstPackage,       // 기본 패키지
			MonthlyPackage,     // 월정액 패키지
			GrowupPackage,      // 성장지원 패키지
			NewProductPackage,  // 신상 패키지
			CheerupPackage,     // 응원 패키지
			RoyalPackage,       // 로열 패키지
			WebPackage,         // 웹 패키지
			LevelRewardPackage, // 레벨 보상 팩키지
			LimitedLevelRewardPackage,
			MonthlyChargePackage,
			MonthlyBattle1,
			MonthlyBattle2,
		}

		public class Container
		{
			#region Tables
			/// <summary>
			/// tree is keyed by package Index. The other two maps are filled only by LinkPurchase
			/// and emptied only by Clear.
			/// </summary>
			private Dictionary<int, EventPackage> tree = new Dictionary<int, EventPackage>();
			private Dictionary<string, EventPackage> webPackagePIDTree = new Dictionary<string, EventPackage>();
			private Dictionary<string, List<Product>> webPackagePlacementTree = new Dictionary<string, List<Product>>();
			#endregion

			#region Protocol
			/// <summary>
			/// Written first in eventpackage.bin; Load ignores a file carrying any other number.
			/// </summary>
			private const int protocol = 5;
			#endregion

			#region Properties
			public string Version { get; set; }
			#endregion

			#region Properties
			public IDictionary<int, EventPackage> Tree
			{
				get { return tree; }
			}

			public Dictionary<string, EventPackage> WebPackagePIDTree
			{
				get { return webPackagePIDTree; }
			}

			public Dictionary<string, List<Product>> WebPackagePlacementTree
			{
				get { return webPackagePlacementTree; }
			}
			#endregion

			public Container()
			{
				Version = string.Empty;
			}

			#region Container
			/// <summary>
			/// Dictionary.Add throws ArgumentException if a package with the same Index is already
			/// present.
			/// </summary>
			public void Insert(EventPackage eventPackage)
			{
				tree.Add(eventPackage.Index, eventPackage);
			}

			public EventPackage Search(int index)
			{
				EventPackage eventPackage = null;
				tree.TryGetValue(index, out eventPackage);
				
				return eventPackage;
			}
			#endregion
			
			#region Table
			/// <summary>
			/// The index table and the web PID and placement maps are all cleared.
			/// </summary>
			public void Clear()
			{
				tree.Clear();
				webPackagePIDTree.Clear();
				webPackagePlacementTree.Clear();
			}
			
			/// <summary>
			/// After the protocol, version and count, each package gets eleven int fields, a
			/// product count and each product's index, begin, expire and description. Every package
			/// needs a non-null CountLimit, because its fields are read here.
			/// </summary>
			public void Save()
			{
				Directory.CreateDirectory(Static.Instance.TablePath);
				
				using (var writer = new IO.DeviceWriter(Static.Instance.TablePath + "/eventpackage.bin"))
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
						var sort = (int)i.Value.Sort;
						var conditionAccountCharacterLevel = i.Value.ConditionAccountCharacterLevel;
						var conditionCharacterLevel = i.Value.ConditionCharacterLevel;
						var conditionJob = i.Value.ConditionJob;
						var conditionGender = i.Value.ConditionGender;
						var countLimitIndex = i.Value.CountLimit.Index;
						var countLimitCount = i.Value.CountLimit.Count;
						var buyer = (int)i.Value.CountLimit.Buyer;
						var initDuration = (int)i.Value.CountLimit.InitDuration;
						var enableDuration = (int)i.Value.CountLimit.EnableDuration;
						
						writer.Write(index);
						writer.Write(sort);
						writer.Write(conditionAccountCharacterLevel);
						writer.Write(conditionCharacterLevel);
						writer.Write(conditionJob);
						writer.Write(conditionGender);
						writer.Write(countLimitIndex);
						writer.Write(countLimitCount);
						writer.Write(buyer);
						writer.Write(initDuration);
						writer.Write(enableDuration);
						
						var productCount = i.Value.ProductTree.Count;
						writer.Write(productCount);
						
						foreach (var p in i.Value.ProductTree)
						{
							var pindex = p.Value.Index;
							var begin = p.Value.Begin;
							var expire = p.Value.Expire;
							var description = p.Value.Description;
							
							writer.Write(pindex);
							writer.Write(begin);
							writer.Write(expire);
							writer.Write(description);
						}
					}
				}
			}
			
			/// <summary>
			/// Runs only on an empty container with an existing file whose protocol matches. A
			/// repeated package index, or a repeated product index within one package, makes Add
			/// throw. The web lookups are not built here.
			/// </summary>
			public void Load()
			{
				if (tree.Count > 0) return;

				var tablePath = Static.Instance.TablePath + "/eventpackage.bin";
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
						int sort;
						int conditionAccountCharacterLevel;
						int conditionCharacterLevel;
						int conditionJob;
						int conditionGender;
						int countLimitIndex;
						int countLimitCount;
						int buyer;
						int initDuration;
						int enableDuration;
						reader.Read(out index);
						reader.Read(out sort);
						reader.Read(out conditionAccountCharacterLevel);
						reader.Read(out conditionCharacterLevel);
						reader.Read(out conditionJob);
						reader.Read(out conditionGender);
						reader.Read(out countLimitIndex);
						reader.Read(out countLimitCount);
						reader.Read(out buyer);
						reader.Read(out initDuration);
						reader.Read(out enableDuration);
						var eventPackage = new EventPackage();
						eventPackage.Index = index;
						eventPackage.Sort = (ESort)sort;
						eventPackage.ConditionAccountCharacterLevel = conditionAccountCharacterLevel;
						eventPackage.ConditionCharacterLevel = conditionCharacterLevel;
						eventPackage.ConditionJob = conditionJob;
						eventPackage.ConditionGender = conditionGender;
						eventPackage.CountLimit = new CountLimit.SubFlyweight();
						eventPackage.CountLimit.Index = countLimitIndex;
						eventPackage.CountLimit.Count = countLimitCount;
						eventPackage.CountLimit.Buyer = (CountLimit.SubFlyweight.EBuyer)buyer;
						eventPackage.CountLimit.InitDuration = (CountLimit.SubFlyweight.EInitDuration)initDuration;
						eventPackage.CountLimit.EnableDuration = (CountLimit.SubFlyweight.EEnableDuration)enableDuration;
						
						int productCount;
						reader.Read(out productCount);
						
						for (int j = 0; j < productCount; ++j)
						{
							int pindex;
							DateTime begin;
							DateTime expire;
							string description;
							reader.Read(out pindex);
							reader.Read(out begin);
							reader.Read(out expire);
							reader.Read(out description);
							// Each product keeps a reference to its package, so a product found in
							// a placement list leads back to its package.
							var product = new Product(pindex, begin, expire, description, eventPackage);
							eventPackage.ProductTree.Add(pindex, product);
						}
						
						tree.Add(index, eventPackage);
					}
				}
			}
			#endregion

			/// <summary>
			/// Returns at once when no purchase records exist for event packages. For each
			/// WebPackage with a purchase record under the same index, it maps the purchase Code to
			/// the package. It then files each unexpired product that has a Description under that
			/// Description. A second call without Clear finds every code already present and adds
			/// nothing.
			/// </summary>
			public void LinkPurchase()
			{
				if (Static.Instance.PurchaseContainer.EventPackageTree.Count == 0) return;

				// Expire values are compared against the server clock converted to local time.
				var now = Swift.Infra.Clock.Static.ServerTime.LocalTime();

				foreach (var eventPackageNode in tree)
				{
					var eventPackage = eventPackageNode.Value;

					if (ESort.WebPackage != eventPackage.Sort) continue;

					Purchase purchase = null;
					if (Static.Instance.PurchaseContainer.EventPackageTree.TryGetValue(eventPackage.Index, out purchase) == false) continue;

					// When two packages share a code, the first one met in dictionary order keeps
					// it. The later one is traced, and none of its products are filed.
					if (webPackagePIDTree.ContainsKey(purchase.Code))
					{
						Trace.WriteLine("Duplicate WebPackage PID - " + purchase.Code);
						continue;
					}

					webPackagePIDTree.Add(purchase.Code, eventPackage);

					foreach (var productNode in eventPackage.ProductTree)
					{
						var product = productNode.Value;

						// Checking expired date
						if (product.Expire < now) continue;

						// A product expiring exactly at now is still filed, since only Expire <
						// now is skipped.
						string placement = product.Description;
						if (string.IsNullOrEmpty(placement)) continue;

						List<Product> productList = null;
						// A placement's list is created on first use, so products from different
						// packages with the same Description share one list.
						if (webPackagePlacementTree.TryGetValue(placement, out productList) == false)
						{
							productList = new List<Product>();
							webPackagePlacementTree.Add(placement, productList);
						}

						productList.Add(product);
					}
				}
			}

			/// <summary>
			/// Clears the caller's list, then adds at most one product per package of the given
			/// sort. That product is the first, in dictionary order, with Begin &lt;= dateTime &lt;
			/// Expire. With Begin 10:00 and Expire 12:00, a dateTime of 10:00 selects it and 12:00
			/// does not.
			/// </summary>
			public void SelectProduct(DateTime dateTime, ESort sort, List<Product> productList)
			{
				productList.Clear();

				foreach (var node in tree)
				{
					var eventPackage = node.Value;

					if (eventPackage.Sort != sort) continue;

					foreach (var childNode in eventPackage.ProductTree)
					{
						var child = childNode.Value;

						if (child.Expire <= dateTime) continue;
						if (child.Begin > dateTime) continue;

						productList.Add(child);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Description also serves as the placement key in LinkPurchase.
		/// </summary>
		public class Product
		{
			#region Properties
			public int Index { get; private set; }
			public DateTime Begin { get; private set; }
			public DateTime Expire { get; private set; }
			public string Description { get; private set; }

			public EventPackage Package { get; private set; }
			#endregion

			public Product(int index, DateTime begin, DateTime expire, string description, EventPackage package)
			{
				Index = index;
				Begin = begin;
				Expire = expire;
				Description = description;

				Package = package;
			}
		}

		#region Properties
		/// <summary>
		/// Only Index, Sort and CountLimit can be set from outside; the condition fields are set by
		/// Load and Deserialize.
		/// </summary>
		public int Index { get; set; }
		public ESort Sort { get; set; }
		public CountLimit.SubFlyweight CountLimit { get; set; }
		public Dictionary<int, Product> ProductTree { get; private set; }
		public int ConditionAccountCharacterLevel { get; private set; }
		public int ConditionCharacterLevel { get; private set; }
		public int ConditionJob { get; private set; }
		public int ConditionGender { get; private set; }
		#endregion
		
		public EventPackage()
		{
			ProductTree = new Dictionary<int, Product>();
		}
		
		/// <summary>
		/// Returns unchanged when the flag can't be read or is false. Otherwise it reads packages
		/// in the file's field order, except that the package and product counts are unsigned. A
		/// duplicate package or product index throws.
		/// </summary>
		public static void Deserialize(IO.AReader reader)
		{
			bool exist;
			if (reader.Read(out exist) == false) return;
			if (exist == false) return;

			string version;
			reader.Read(out version);

			// Clear also empties the web lookups, so they stay empty until LinkPurchase runs
			// again.
			Static.Instance.EventPackageContainer.Clear();
			Static.Instance.EventPackageContainer.Version = version;

			uint containersSize;
			reader.Read(out containersSize);
			for (int containerIndex = 0; containerIndex < containersSize; ++containerIndex)
			{
				var eventPackage = new EventPackage();

				int index;
				reader.Read(out index);
				int sort;
				reader.Read(out sort);
				int conditionAccountCharacterLevel;
				reader.Read(out conditionAccountCharacterLevel);
				int conditionCharacterLevel;
				reader.Read(out conditionCharacterLevel);
				int conditionJob;
				reader.Read(out conditionJob);
				int conditionGeneder;
				reader.Read(out conditionGeneder);
				int countLimitIndex;
				reader.Read(out countLimitIndex);
				int countLimitCount;
				reader.Read(out countLimitCount);
				int buyer;
				reader.Read(out buyer);
				int initDuration;
				reader.Read(out initDuration);
				int enableDuration;
				reader.Read(out enableDuration);

				eventPackage.Index = index;
				eventPackage.Sort = (ESort)sort;
				eventPackage.ConditionAccountCharacterLevel = conditionAccountCharacterLevel;
				eventPackage.ConditionCharacterLevel = conditionCharacterLevel;
				eventPackage.ConditionJob = conditionJob;
				eventPackage.ConditionGender = conditionGeneder;
				eventPackage.CountLimit = new CountLimit.SubFlyweight();
				eventPackage.CountLimit.Index = countLimitIndex;
				eventPackage.CountLimit.Count = countLimitCount;
				eventPackage.CountLimit.Buyer = (CountLimit.SubFlyweight.EBuyer)buyer;
				eventPackage.CountLimit.InitDuration = (CountLimit.SubFlyweight.EInitDuration)initDuration;
				eventPackage.CountLimit.EnableDuration = (CountLimit.SubFlyweight.EEnableDuration)enableDuration;

				uint productCount;
				reader.Read(out productCount);
				for (int productIndex = 0; productIndex < productCount; ++productIndex)
				{
					int pindex;
					reader.Read(out pindex);
					DateTime begin;
					reader.Read(out begin);
					DateTime expire;
					reader.Read(out expire);
					string description;
					reader.Read(out description);

					var product = new Product(pindex, begin, expire, description, eventPackage);
					eventPackage.ProductTree.Add(pindex, product);
				}

				Static.Instance.EventPackageContainer.Insert(eventPackage);
			}

			Static.Instance.PurchaseContainer.Save();
		}
	}
}
