/*
 * Holds the event-duty table keyed by index. Deserialize fills it from a network reader and
 * Container.Load rebuilds it from the cached eventduty.bin file. Deserialize replaces the contents
 * of the shared container on Static.Instance, then calls Save so the file mirrors what was
 * received. Load only runs on an empty container. The stream starts with an existence flag, a
 * version and an unsigned count; the file starts with a protocol number, the version and a signed
 * count. The per-entry field order is the same in Deserialize, Save and Load, so a new field must
 * go into all three at the same position.
 */
namespace Logic.NTable.NDynamic
{
	using Logic.NTable.NFlyweight.NReward;
	using Swift.Infra;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using IO = Swift.Infra.IO;

	public class EventDuty
	{
		/// <summary>
		/// When the leading flag is false this returns before touching the container, so the
		/// previous entries and version stay. Otherwise the container is cleared first, so the
		/// result holds only what this stream carries.
		/// </summary>
		public static void Deserialize(IO.AReader reader)
		{
			bool exist;
			reader.Read(out exist);
			if (!exist) return;

			string version;
			reader.Read(out version);

			Static.Instance.EventDutyContainer.Clear();
			Static.Instance.EventDutyContainer.Version = version;

			uint containersSize;
			reader.Read(out containersSize);
			// containerIndex is int and containersSize is uint, so the comparison is done in long.
			// A count of zero leaves the container empty, and Save still writes a file with a zero
			// count.
			for (int containerIndex = 0; containerIndex < containersSize; ++containerIndex)
			{
				var eventDuty = new EventDuty();

				// Each Read consumes the next value, so these reads must follow the sender's field
				// order exactly; one missing or reordered read shifts every later field.
				int index;
				reader.Read(out index);
				bool daily;
				reader.Read(out daily);
				bool weekly;
				reader.Read(out weekly);
				DateTime openTime;
				reader.Read(out openTime);
				DateTime closeTime;
				reader.Read(out closeTime);
				int type;
				reader.Read(out type);
				int targetIndex;
				reader.Read(out targetIndex);
				int targetCount;
				reader.Read(out targetCount);
				DateTime targetEndTime;
				reader.Read(out targetEndTime);
				int sort;
				reader.Read(out sort);
				int rewardType;
				reader.Read(out rewardType);
				long rewardKey;
				reader.Read(out rewardKey);
				int rewardValue;
				reader.Read(out rewardValue);
				int tabOrder;
				reader.Read(out tabOrder);
				int icon;
				reader.Read(out icon);
				bool isEventTab;
				reader.Read(out isEventTab);
				string completeEffect;
				reader.Read(out completeEffect);
				string title;
				reader.Read(out title);
				string desc;
				reader.Read(out desc);

				eventDuty.Index = index;
				eventDuty.Daily = daily;
				eventDuty.Weekly = weekly;
				eventDuty.StartTime = openTime;
				eventDuty.EndTime = closeTime;
				eventDuty.TargetType = type;
				eventDuty.TargetIndex = targetIndex;
				eventDuty.TargetCount = targetCount;
				eventDuty.TargetEndTime = targetEndTime;
				eventDuty.Sort = sort;
				eventDuty.Type = rewardType;
				eventDuty.Key = rewardKey;
				eventDuty.Value = rewardValue;
				eventDuty.TabOrder = tabOrder;
				eventDuty.Icon = icon;
				eventDuty.IsEventTab = isEventTab;
				eventDuty.CompleteEffect = completeEffect;
				eventDuty.Title = title;
				eventDuty.Desc = desc;
				// The reward is resolved once, here, from the reward table, so that table must
				// already be loaded. Key is held as a long but narrowed to int for the lookup.
				eventDuty.RewardFlyweight = Reward.Static.Instance.Container.SearchIndex((int)eventDuty.Key);

				Static.Instance.EventDutyContainer.Insert(eventDuty);
			}

			// Saving after the loop makes eventduty.bin hold the whole table just received, so
			// Load can later rebuild it without the network.
			Static.Instance.EventDutyContainer.Save();
		}

		#region Properties
		public int Index { get; private set; }
		public bool Daily { get; private set; }
		public bool Weekly { get; private set; }
		public DateTime StartTime { get; private set; }
		public DateTime EndTime { get; private set; }
		public int TargetType { get; private set; }
		public int TargetIndex { get; private set; }
		public int TargetCount { get; private set; }
		public DateTime TargetEndTime { get; private set; }
		public int Sort { get; private set; }
		public int Type { get; private set; }
		public long Key { get; private set; }
		public int Value { get; private set; }
		public int TabOrder { get; private set; }
		public int Icon { get; private set; }
		public bool IsEventTab { get; private set; }
		public string CompleteEffect { get; private set; }
		public string Title { get; private set; }
		public string Desc { get; private set; }

		/// <summary>
		/// Never written to the file; Load and Deserialize both look it up again from Key.
		/// </summary>
		public Reward.Flyweight RewardFlyweight { get; private set; }
		#endregion
		
		/// <summary>
		/// Private, so entries come only from Deserialize and Container.Load, which set every
		/// property.
		/// </summary>
		private EventDuty()
		{
		}

		#region Nested Classes
		public class Container
		{
			#region Protocol
			/// <summary>
			/// Written first in eventduty.bin. Load ignores a file with a different number, so this
			/// must change whenever the file layout changes.
			/// </summary>
			private const int protocol = 6;
			#endregion

			/// <summary>
			/// Tree returns this same dictionary, so callers can change the table without going
			/// through Insert.
			/// </summary>
			private Dictionary<int, EventDuty> tree = new Dictionary<int, EventDuty>();
			

			#region Properties
			public string Version { get; set; }
			#endregion

			public Container()
			{
				Version = string.Empty;
			}

			/// <summary>
			/// Returns false and keeps the existing entry when the Index is already present, so the
			/// first entry for an index wins without an exception.
			/// </summary>
			public bool Insert(EventDuty eventDuty)
			{
				if (tree.ContainsKey(eventDuty.Index))
				{
					return false;
				}

				tree.Add(eventDuty.Index, eventDuty);
				return true;
			}

			public EventDuty Search(int index)
			{
				EventDuty eventDuty;
				if (tree.TryGetValue(index, out eventDuty) == false)
				{
					return null;
				}

				return eventDuty;
			}
			
			public void Clear()
			{
				tree.Clear();
			}
			
			/// <summary>
			/// Creates the table directory if needed, then overwrites eventduty.bin with the
			/// protocol, the version, the count and each entry's fields in the order Load reads
			/// them.
			/// </summary>
			public void Save()
			{
				Directory.CreateDirectory(Static.Instance.TablePath);
				
				using (var writer = new IO.DeviceWriter(Static.Instance.TablePath + "/eventduty.bin"))
				{
					// To reserve Version is not null.
					string version = Version;
					
					writer.Write(protocol);
					writer.Write(version);
					
					var count = tree.Count;
					writer.Write(count);
					
					foreach (var item in tree)
					{
						var index = item.Value.Index;
						var daily = item.Value.Daily;
						var weekly = item.Value.Weekly;
						var openTime = item.Value.StartTime;
						var closeTime = item.Value.EndTime;
						var type = item.Value.TargetType;
						var targetIndex = item.Value.TargetIndex;
						var targetCount = item.Value.TargetCount;
						var targetEndTime = item.Value.TargetEndTime;
						var sort = item.Value.Sort;
						var rewardType = item.Value.Type;
						var rewardKey = item.Value.Key;
						var rewardValue = item.Value.Value;
						var tabOrder = item.Value.TabOrder;
						var icon = item.Value.Icon;
						var isEventTab = item.Value.IsEventTab;
						var completeEffect = item.Value.CompleteEffect;
						var title = item.Value.Title;
						var desc = item.Value.Desc;
						
						writer.Write(index);
						writer.Write(daily);
						writer.Write(weekly);
						writer.Write(openTime);
						writer.Write(closeTime);
						writer.Write(type);
						writer.Write(targetIndex);
						writer.Write(targetCount);
						writer.Write(targetEndTime);
						writer.Write(sort);
						writer.Write(rewardType);
						writer.Write(rewardKey);
						writer.Write(rewardValue);
						writer.Write(tabOrder);
						writer.Write(icon);
						writer.Write(isEventTab);
						writer.Write(completeEffect);
						writer.Write(title);
						writer.Write(desc);
					}
				}
			}

			/// <summary>
			/// Does nothing when entries already exist, the file is absent or the protocol differs.
			/// In the last case Version also stays unchanged.
			/// </summary>
			public void Load()
			{
				if (tree.Count > 0) return;
				
				var tablePath = Static.Instance.TablePath + "/eventduty.bin";
				if (File.Exists(tablePath) == false) return;
				
				using (var reader = new IO.DeviceReader(tablePath))
				{
					int protocol;
					string version;
					
					reader.Read(out protocol);
					if (protocol != Container.protocol) return;
					
					reader.Read(out version);
					Version = version;
					
					int count;
					reader.Read(out count);
					
					for (int i = 0; i < count; ++i)
					{
						var eventDuty = new EventDuty();
					
						int index;
						bool daily;
						bool weekly;
						DateTime openTime;
						DateTime closeTime;
						int type;
						int targetIndex;
						int targetCount;
						DateTime targetEndTime;
						int sort;
						int rewardType;
						long rewardKey;
						int rewardValue;
						int tabOrder;
						int icon;
						bool isEventTab;
						string completeEffect;
						string title;
						string desc;
						
						reader.Read(out index);
						reader.Read(out daily);
						reader.Read(out weekly);
						reader.Read(out openTime);
						reader.Read(out closeTime);
						reader.Read(out type);
						reader.Read(out targetIndex);
						reader.Read(out targetCount);
						reader.Read(out targetEndTime);
						reader.Read(out sort);
						reader.Read(out rewardType);
						reader.Read(out rewardKey);
						reader.Read(out rewardValue);
						reader.Read(out tabOrder);
						reader.Read(out icon);
						reader.Read(out isEventTab);
						reader.Read(out completeEffect);
						reader.Read(out title);
						reader.Read(out desc);
						
						eventDuty.Index = index;
						eventDuty.Daily = daily;
						eventDuty.Weekly = weekly;
						eventDuty.StartTime = openTime;
						eventDuty.EndTime = closeTime;
						eventDuty.TargetType = type;
						eventDuty.TargetIndex = targetIndex;
						eventDuty.TargetCount = targetCount;
						eventDuty.TargetEndTime = targetEndTime;
						eventDuty.Sort = sort;
						eventDuty.Type = rewardType;
						eventDuty.Key = rewardKey;
						eventDuty.Value = rewardValue;
						eventDuty.TabOrder = tabOrder;
						eventDuty.Icon = icon;
						eventDuty.IsEventTab = isEventTab;
						eventDuty.CompleteEffect = completeEffect;
						eventDuty.Title = title;
						eventDuty.Desc = desc;
						eventDuty.RewardFlyweight = Reward.Static.Instance.Container.SearchIndex((int)eventDuty.Key);
						
						// Going through Insert means a duplicate index in the file keeps the first
						// entry instead of throwing.
						Insert(eventDuty);
					}
				}
			}

			#region Properties
			public Dictionary<int, EventDuty> Tree
			{
				get { return tree; }
			}
			#endregion
		}
		#endregion
	}
}
