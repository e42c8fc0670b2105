/*
 * Tracks quest progress: active tasks keyed by quest index, each with counters per passive
 * element, and a history of quest indices with their creation times. Quest.Deserialize reads a
 * task count, then each Task, then a history count and its entries, all from one AReader in that
 * order; Task.Deserialize in turn reads its passives. Quest and task indices are resolved through
 * the static quest table's parent container and each quest's TaskTree. Serialize writes the same
 * trees back out as nested XML elements.
 */
using System.Collections.Generic;
using System.Xml;
using Swift.Infra;
using Swift.Infra.IO;

namespace Logic.NFeature.NProperty
{
	public class Quest
	{
		/// <summary>
		/// Counter for one passive element of a task, paired with its table element and its owning
		/// Task; index and count come from Initialize or Deserialize, not from the constructor.
		/// </summary>
		public class Passive
		{
			public global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight.PassiveElement Flyweight
			{
				get;
				private set;
			}
			private byte index;
			public byte Index
			{
				get
				{
					return index;
				}
			}
			public int Count
			{
				get;
				set;
			}
			public Task Task
			{
				get;
				private set;
			}
			public Passive(global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight.PassiveElement flyweight, Task task)
			{
				Flyweight = flyweight;
				Task = task;
			}
			public void Initialize(byte index, int count)
			{
				this.index = index;
				Count = count;
			}
			/// <summary>
			/// The index comes from the stream, not from the element's position in the task, so the
			/// key in Task's PassiveTree follows the numbering in the record.
			/// </summary>
			public void Deserialize(AReader reader)
			{
				bool result = true;
				byte index;
				result = reader.Read(out index);
				Trace.Assert(result == true);
				int count;
				result = reader.Read(out count);
				Trace.Assert(result == true);
				this.index = index;
				Count = count;
			}
		}

		public class TEventTarget
		{
			public global::Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight FromWorld { get; set; }
			public ushort UserLevel { get; set; }
			public global::Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight TargetDummy { get; set; }
		}

		public class Task
		{
			private Dictionary<byte, Passive> passiveTree = new Dictionary<byte, Passive>();

			public Dictionary<byte, Passive> PassiveTree
			{
				get
				{
					return passiveTree;
				}
			}
			/// <summary>
			/// Both properties have the same table type: QuestFlyweight is the parent quest row and
			/// TaskFlyweight is the sub task found in its TaskTree.
			/// </summary>
			public global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight TaskFlyweight { get; set; }
			public global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight QuestFlyweight { get; set; }
			public System.DateTime LastUpdateTime { get; private set; }
			public ulong CharNo { get; private set; }
			public TEventTarget eventTarget = new TEventTarget();
			public TEventTarget EventTarget
			{
				get
				{
					return eventTarget;
				}
			}

			public Task()
			{
				passiveTree.Clear();
				QuestFlyweight = null;
				TaskFlyweight = null;
			}
			/// <summary>
			/// Builds passives from the task's elements in order, numbering them 0, 1, 2 and so on,
			/// and takes each count from values at the same index, so values needs at least one
			/// entry per element. Example: three elements with values {5, 0, 2} give keys 0, 1, 2
			/// with counts 5, 0, 2.
			/// </summary>
			public void Initialize(global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight questFlyweight, global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight, int[] values, ulong charNo)
			{	
				QuestFlyweight = questFlyweight;
				TaskFlyweight = taskFlyweight;
				CharNo = charNo;
				passiveTree.Clear();
				byte index = 0;

				foreach(global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight.PassiveElement iFlyweight in taskFlyweight.Passive)
				{	
					Trace.Assert(index < values.Length);

					var iPassive = new Passive(iFlyweight, this);
					iPassive.Initialize(index, values[index]);
					++index;
					passiveTree.Add(iPassive.Index, iPassive);
				}
			}
			/// <summary>
			/// Reads the quest index, task index, passive count, each passive, then the update time
			/// and character number; a task unknown for that quest, or a count that differs from
			/// the table, is reported through Trace.Fail.
			/// </summary>
			public void Deserialize(AReader reader)
			{
				bool result = true;

				short questIndex;
				result = reader.Read(out questIndex);
				Trace.Assert(result == true);
				byte taskIndex;
				result = reader.Read(out taskIndex);
				Trace.Assert(result == true);
				QuestFlyweight = global::Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.BinaryParentContainer.SearchIndex((int)questIndex);
				Trace.Assert(null != QuestFlyweight);

				global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
				QuestFlyweight.TaskTree.TryGetValue(taskIndex, out task);
				if(task == null)
				{
					Logic.NSystem.Static.Trace.Fail("Wrong Task SubIndex : " + taskIndex);
				}

				TaskFlyweight = task;
				byte passiveCount;
				result = reader.Read(out passiveCount);
				Trace.Assert(result == true);

				if(passiveCount != task.Passive.Count)
				{
					Logic.NSystem.Static.Trace.Fail("PassiveCount Mismatch : " + QuestFlyweight.QuestCode + " " + taskIndex + " " + passiveCount + "/" + task.Passive.Count);
				}
					
				// Passives are created from the table's element list, not from passiveCount, so
				// the record must carry exactly as many entries as the table defines; a repeated
				// index in the record makes Add throw.
				foreach(global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight.PassiveElement iFlyweight in task.Passive)
				{
					var iPassive = new Passive(iFlyweight, this);
					iPassive.Deserialize(reader);
					passiveTree.Add(iPassive.Index, iPassive);
				}
	
				System.DateTime lastUpdateTime;
				result = reader.Read(out lastUpdateTime);
				Trace.Assert(result == true);
				LastUpdateTime = lastUpdateTime;
				ulong charNo;
				result = reader.Read(out charNo);
				Trace.Assert(result == true);
				CharNo = charNo;
			}
		}

		/// <summary>
		/// Quest row and time read from one history entry.
		/// </summary>
		public class History
		{
			public global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight flyweight;
			public System.DateTime createTime;

			public History(global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight flyweight, System.DateTime createTime)
			{
				this.flyweight = flyweight;
				this.createTime = createTime;
			}
		}

		private Dictionary<ushort, Task> taskTree = new Dictionary<ushort, Task>();
		public Dictionary<ushort, Task> TaskTree
		{
			get
			{
				return taskTree;
			}
		}
		private Dictionary<ushort, History> historyTree = new Dictionary<ushort, History>();
		public Dictionary<ushort, History> HistoryTree
		{
			get
			{
				return historyTree;
			}
		}

		/// <summary>
		/// Quest.Deserialize only adds entries, so Clear must run before reading again; otherwise
		/// repeated keys make Dictionary.Add throw.
		/// </summary>
		public void Clear()
		{
			taskTree.Clear();
			historyTree.Clear();
		}
		public void Deserialize(AReader reader)
		{
			bool result = true;
			ushort questTaskCount;
			result = reader.Read(out questTaskCount);
			Trace.Assert(result == true);

			for(ushort i = 0; i < questTaskCount; ++i)
			{
				var task = new Task();
				task.Deserialize(reader);
				// Keyed by the parent quest index, so the record can hold at most one task per
				// quest.
				taskTree.Add(task.QuestFlyweight.QuestIndex, task);
			}

			ushort historyCount;
			result = reader.Read(out historyCount);
			Trace.Assert(result == true);
			for(ushort i = 0; i < historyCount; ++i)
			{
				ushort questIndex;
				result = reader.Read(out questIndex);
				System.DateTime createTime;
				result = reader.Read(out createTime);
				Trace.Assert(result == true);
				var flyweight = global::Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.BinaryParentContainer.SearchIndex(questIndex);
				if(flyweight == null)
				{
					Logic.NSystem.Static.Trace.Fail("Wrong History QuestIndex : " + questIndex);
				}

				// Keyed by the index read from the record; a repeated index makes Add throw.
				historyTree.Add(questIndex, new History(flyweight, createTime));
			}
		}

		/// <summary>
		/// Writes one TaskTree element per task holding QuestIndex, SubIndex and a PassiveTree of
		/// Index and Count pairs, then one HistoryTree element per history entry with QuestIndex
		/// and CreateTime.
		/// </summary>
		public void Serialize(XmlWriter xmlWriter)
		{
			using (var xmlFormatter = new XmlFormatter (xmlWriter, this))
			{
				foreach(var iKeyValue in taskTree)
				{
					using (var xmlTaskFormatter = new XmlFormatter (xmlWriter, "TaskTree"))
					{
						xmlTaskFormatter.Write("QuestIndex", iKeyValue.Value.QuestFlyweight.QuestIndex);
						xmlTaskFormatter.Write("SubIndex", iKeyValue.Value.TaskFlyweight.Quest.SubIndex);	

						using (var xmlPassiveFormatter = new XmlFormatter (xmlWriter, "PassiveTree"))
						{
							foreach(var iPassive in iKeyValue.Value.PassiveTree)
							{
								xmlPassiveFormatter.Write("Index", iPassive.Key);
								xmlPassiveFormatter.Write("Count", iPassive.Value.Count);
							}
						}
					}
				}

				foreach(var iKeyValue in historyTree)
				{
					using (var xmlHistoryFormatter = new XmlFormatter (xmlWriter, "HistoryTree"))
					{
						xmlHistoryFormatter.Write("QuestIndex", iKeyValue.Key);
						xmlHistoryFormatter.Write("CreateTime", iKeyValue.Value.createTime);
					}
				}
			}
		}
	}
}
