/*
 * Holds duty progress sorted by duty type: daily, daily content, weekly content, serial and
 * festival. Each type has one dictionary of in-progress tasks and one of finished duty flyweights,
 * both keyed by duty index. Task.Deserialize reads a single record and resolves its duty and task
 * flyweights from the duty table. AccountDeserialize routes records into the festival or serial
 * dictionaries, and CharacterDeserialize routes them into the daily, content or serial ones.
 * Changes made through the daily-task methods stamp LastDailyTaskModifiedFrame with Unity's frame
 * count, which lets readers notice changes.
 */
using System.Collections.Generic;
using System.Text;

using Swift.Infra;
using Swift.Infra.IO;
using Logic.NTable.NFlyweight.NDuty;

namespace Logic.NFeature.NProperty
{
	public class Duty
	{
		//! 상수/열거
		#region Enum
		public class Task
		{
			public Task() { }
			public Logic.NTable.NFlyweight.NDuty.Task.Flyweight DutyFlyweight { get; private set; }
			public Logic.NTable.NFlyweight.NDuty.Task.Flyweight TaskFlyweight { get; private set; }
			public int PassiveCount { get; set; }

			/// <summary>
			/// Starts a fresh task with a passive count of zero.
			/// </summary>
			public void Initialize(Logic.NTable.NFlyweight.NDuty.Task.Flyweight dutyFlyweight, Logic.NTable.NFlyweight.NDuty.Task.Flyweight taskFlyweight)
			{
				this.DutyFlyweight = dutyFlyweight;
				this.TaskFlyweight = taskFlyweight;
				this.PassiveCount = 0;
			}

			/// <summary>
			/// Swaps only the task step; the duty and the passive count are kept.
			/// </summary>
			public void Change(Logic.NTable.NFlyweight.NDuty.Task.Flyweight taskFlyweight)
			{
				this.TaskFlyweight = taskFlyweight;
			}

			/// <summary>
			/// Reads a short duty index, a byte sub-index and an int passive count. All three are
			/// read before any lookup, so the reader stays in line with the stream even when this
			/// record is rejected and the caller skips it.
			/// </summary>
			public bool Deserialize(AReader reader)
			{
				const bool REQUIRE = true;
				bool bResult;

				short dutyIndex;
				bResult = reader.Read(out dutyIndex); Logic.NSystem.Static.Trace.Assert(REQUIRE == bResult, string.Empty);

				byte taskSubIndex;
				bResult = reader.Read(out taskSubIndex); Logic.NSystem.Static.Trace.Assert(REQUIRE == bResult, string.Empty);

				int passiveCount;
				bResult = reader.Read(out passiveCount); Logic.NSystem.Static.Trace.Assert(REQUIRE == bResult, string.Empty);

				// Both failure paths report to Static.Error under "Duty" and return false, leaving
				// the task's properties unset.
				var dutyFlyweight = Logic.NTable.NFlyweight.NDuty.Task.Static.Instance.ParentContainer.SearchIndex(dutyIndex);

				if (dutyFlyweight == null)
				{
					Static.Error.Add("Duty", new StringBuilder().AppendFormat("Wrong Duty Index : {0}", dutyIndex).ToString());
					return false;
				}

				Logic.NTable.NFlyweight.NDuty.Task.Flyweight taskFlyweight = null;
				// The sub-index is looked up only among the tasks of the duty just found.
				if (dutyFlyweight.TaskTree.TryGetValue(taskSubIndex, out taskFlyweight) == false)
				{
					Static.Error.Add("Duty", new StringBuilder().AppendFormat("Wrong Duty SubIndex Index : {0} SubIndex : {1}", dutyIndex, taskSubIndex).ToString());
					return false;
				}

				// The properties are assigned only after both lookups have succeeded.
				this.DutyFlyweight = dutyFlyweight;
				this.TaskFlyweight = taskFlyweight;
				this.PassiveCount = passiveCount;
				return true;
			}
		}
		#endregion

		//! 프로퍼티
		#region Property
		public int LastDailyTaskModifiedFrame { get; private set; }
		#endregion
		#region Daily
		/// <summary>
		/// Dictionary.Add throws if the duty index is already present.
		/// </summary>
		public void AddDailyTask(int dutyIndex, Task task)
		{
			dailyTaskTree.Add(dutyIndex, task);
			// The frame stamp changes only through these three methods; editing DailyTaskTree
			// directly does not update it.
			LastDailyTaskModifiedFrame = UnityEngine.Time.frameCount;
		}

		public void RemoveDailyTask(int dutyIndex)
		{
			dailyTaskTree.Remove(dutyIndex);
			LastDailyTaskModifiedFrame = UnityEngine.Time.frameCount;
		}

		void ClearDailyTask()
		{
			dailyTaskTree.Clear();
			LastDailyTaskModifiedFrame = UnityEngine.Time.frameCount;
		}
		#endregion

		//! 함수
		#region Property
		public int DailyTaskCount { get { return dailyTaskTree.Count; } }
		#endregion
		#region Daily
		/// <summary>
		/// Sets task to null and returns false when no daily task exists for the index.
		/// </summary>
		public bool SearchDailyTask(int dutyIndex, out Task task)
		{
			task = null;

			return dailyTaskTree.TryGetValue(dutyIndex, out task);
		}

		/// <summary>
		/// The enumerator is invalidated if dailyTaskTree changes while it is in use.
		/// </summary>
		public Dictionary<int, Task>.Enumerator GetDailyTaskEnumerator()
		{
			return dailyTaskTree.GetEnumerator();
		}
		#endregion
		/// <summary>
		/// These properties return the live dictionaries, not copies.
		/// </summary>
		public Dictionary<int, Task> DailyTaskTree { get { return dailyTaskTree; } }
		public Dictionary<int, Task> SerialTaskTree { get { return serialTaskTree; } }
		public Dictionary<int, Logic.NTable.NFlyweight.NDuty.Task.Flyweight> DailyHistoryTree { get { return dailyHistoryTree; } }
		public Dictionary<int, Logic.NTable.NFlyweight.NDuty.Task.Flyweight> SerialHistoryTree { get { return serialHistoryTree; } }
		public Dictionary<int, Task> FestivalTaskTree { get { return festivalTaskTree; } }
		public Dictionary<int, Logic.NTable.NFlyweight.NDuty.Task.Flyweight> FestivalHistoryTree { get { return festivalHistoryTree; } }
		public Dictionary<int, Task> DailyContentTaskTree { get { return dailyContentTaskTree; } }
		public Dictionary<int, Logic.NTable.NFlyweight.NDuty.Task.Flyweight> DailyContentHistoryTree { get { return dailyContentHistoryTree; } }
		public Dictionary<int, Task> WeeklyContentTaskTree { get { return weeklyContentTaskTree; } }
		public Dictionary<int, Logic.NTable.NFlyweight.NDuty.Task.Flyweight> WeeklyContentHistoryTree { get { return weeklyContentHistoryTree; } }
		public int DevFestivalDays { get; set; }

		//! 변수
		#region Var
		Dictionary<int, Task> dailyTaskTree = new Dictionary<int, Task>();
		Dictionary<int, Task> serialTaskTree = new Dictionary<int, Task>();

		Dictionary<int, Logic.NTable.NFlyweight.NDuty.Task.Flyweight> dailyHistoryTree = new Dictionary<int, Logic.NTable.NFlyweight.NDuty.Task.Flyweight>();
		Dictionary<int, Logic.NTable.NFlyweight.NDuty.Task.Flyweight> serialHistoryTree = new Dictionary<int, Logic.NTable.NFlyweight.NDuty.Task.Flyweight>();
		Dictionary<int, Task> festivalTaskTree = new Dictionary<int, Task>();
		Dictionary<int, Logic.NTable.NFlyweight.NDuty.Task.Flyweight> festivalHistoryTree = new Dictionary<int, Logic.NTable.NFlyweight.NDuty.Task.Flyweight>();

		Dictionary<int, Task> dailyContentTaskTree = new Dictionary<int, Task>();
		Dictionary<int, Logic.NTable.NFlyweight.NDuty.Task.Flyweight> dailyContentHistoryTree = new Dictionary<int, Logic.NTable.NFlyweight.NDuty.Task.Flyweight>();

		Dictionary<int, Task> weeklyContentTaskTree = new Dictionary<int, Task>();
		Dictionary<int, Logic.NTable.NFlyweight.NDuty.Task.Flyweight> weeklyContentHistoryTree = new Dictionary<int, Logic.NTable.NFlyweight.NDuty.Task.Flyweight>();
		#endregion

		//! 함수
		public Duty()
		{

		}

		/// <summary>
		/// Reads a short task count with its task records, then a short history count with that
		/// many short duty indexes. Nothing is cleared first, so entries from an earlier call
		/// remain and repeated keys behave as the Add calls below allow.
		/// </summary>
		public void AccountDeserialize(AReader reader)
		{
			const bool REQUIRE = true;
			bool bResult;

			short serialDutyCount, serialHistoryDutyCount;

			bResult = reader.Read(out serialDutyCount); Logic.NSystem.Static.Trace.Assert(REQUIRE == bResult, string.Empty);

			for (uint i = 0; i < serialDutyCount; i++)
			{
				Task task = new Task();

				// Rejected records are skipped; Task.Deserialize has already consumed their bytes.
				if (task.Deserialize(reader) == false)
					continue;

				// Festival tasks replace any existing entry for the same index. Every other type
				// goes to SerialTaskTree through Add, which throws on a repeated index.
				if(string.Equals( task.DutyFlyweight.DutyType.Text,"Festival"))
				{
					if (FestivalTaskTree.ContainsKey((int)task.DutyFlyweight.Index.Value))
						FestivalTaskTree[(int)task.DutyFlyweight.Index.Value] = task;
					else
					FestivalTaskTree.Add((int)task.DutyFlyweight.Index.Value, task);
				}
				else
				{
					this.SerialTaskTree.Add((int)task.DutyFlyweight.Index.Value, task);
				}
			}

			bResult = reader.Read(out serialHistoryDutyCount); Logic.NSystem.Static.Trace.Assert(REQUIRE == bResult, string.Empty);

			for (short i = 0; i < serialHistoryDutyCount; i++)
			{
				short index;
				bResult = reader.Read(out index); Logic.NSystem.Static.Trace.Assert(REQUIRE == bResult, string.Empty);
				
				// The cast yields null when the entry is not a Task.Flyweight, and that case is
				// reported and skipped like a missing index.
				var flyweight = Logic.NTable.NFlyweight.NDuty.Task.Static.Instance.Container.Parent.Search(index) as Logic.NTable.NFlyweight.NDuty.Task.Flyweight;

				if(flyweight == null)
				{
					Static.Error.Add("Duty", new StringBuilder().AppendFormat("History Duty Index : {0}", index).ToString());
					continue;
				}
				// History follows the same festival-or-serial split, but uses Add for both
				// dictionaries.
				if(string.Equals( flyweight.DutyType.Text,"Festival"))
				{
					this.FestivalHistoryTree.Add(index, flyweight);
				}
				else
				{
					this.SerialHistoryTree.Add(index, flyweight);
				}
			}
		}

		/// <summary>
		/// Uses the same stream layout as AccountDeserialize but routes each record by duty type,
		/// and by duty kind within a type.
		/// </summary>
		public void CharacterDeserialize(AReader reader)
		{
			const bool REQUIRE = true;
			bool bResult;

			short serialDutyCount, serialHistoryDutyCount;

			bResult = reader.Read(out serialDutyCount); Logic.NSystem.Static.Trace.Assert(REQUIRE == bResult, string.Empty);

			for (uint i = 0; i < serialDutyCount; i++)
			{
				Task task = new Task();

				if (task.Deserialize(reader) == false)
					continue;

				// Daily tasks of kind "Contents" go to DailyContentTaskTree; other daily tasks go
				// through AddDailyTask, which also stamps the frame.
				if ("Daily" == task.DutyFlyweight.DutyType.Text)
				{
					if("Contents" == task.DutyFlyweight.DutyKind.Value)
					{
						this.DailyContentTaskTree.Add((int)task.DutyFlyweight.Index.Value, task);
					}
					else
					{
						this.AddDailyTask((int)task.DutyFlyweight.Index.Value, task);
					}
				}
				else if("Weekly" == task.DutyFlyweight.DutyType.Text)
				{
					// Weekly tasks whose kind is not "Contents" are read but kept nowhere.
					if("Contents" == task.DutyFlyweight.DutyKind.Value)
					{
						this.WeeklyContentTaskTree.Add((int)task.DutyFlyweight.Index.Value, task);
					}
				}
				else
				{
					// Every type other than Daily or Weekly, including Festival, lands in
					// SerialTaskTree here.
					this.SerialTaskTree.Add((int)task.DutyFlyweight.Index.Value, task);
				}
			}

			bResult = reader.Read(out serialHistoryDutyCount); Logic.NSystem.Static.Trace.Assert(REQUIRE == bResult, string.Empty);

			for (short i = 0; i < serialHistoryDutyCount; i++)
			{
				short index;
				bResult = reader.Read(out index); Logic.NSystem.Static.Trace.Assert(REQUIRE == bResult, string.Empty);
				
				var flyweight = Logic.NTable.NFlyweight.NDuty.Task.Static.Instance.ParentContainer.SearchIndex(index);

				if(flyweight == null)
				{
					Static.Error.Add("Duty", new StringBuilder().AppendFormat("History Duty Index : {0}", index).ToString());
					continue;
				}
				
				// History uses the same routing as tasks; weekly history whose kind is not
				// "Contents" is dropped.
				if ("Daily" == flyweight.DutyType.Text)
				{
					if("Contents" == flyweight.DutyKind.Value)
						this.DailyContentHistoryTree.Add(index, flyweight);
					else
						this.DailyHistoryTree.Add(index, flyweight);
				}
				else if ("Weekly" == flyweight.DutyType.Text)
				{
					if ("Contents" == flyweight.DutyKind.Value)
						this.WeeklyContentHistoryTree.Add(index, flyweight);
				}
				else
				{
					this.SerialHistoryTree.Add(index, flyweight);
				}
			}
		}

		#region Clear
		/// <summary>
		/// Goes through ClearDailyTask so the daily frame stamp also changes; DevFestivalDays is
		/// reset here as well.
		/// </summary>
		public void Clear()
		{
			ClearDailyTask();
			this.SerialTaskTree.Clear();

			this.DailyHistoryTree.Clear();
			this.SerialHistoryTree.Clear();
			this.FestivalTaskTree.Clear();
			this.FestivalHistoryTree.Clear();

			this.DailyContentTaskTree.Clear();
			this.DailyContentHistoryTree.Clear();

			this.WeeklyContentTaskTree.Clear();
			this.WeeklyContentHistoryTree.Clear();
			DevFestivalDays = 0;
		}
		#endregion
	}
}
