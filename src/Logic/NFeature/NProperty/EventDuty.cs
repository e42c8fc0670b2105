/*
 * Holds event duty progress keyed by event duty index, with each task's count and received flag.
 * Each Task resolves its flyweight from the dynamic event duty container on first access and
 * caches it. Deserialize clears the table and then reads a short count followed by (index, count,
 * received) records.
 */
#region usings...
using System;
using System.Collections.Generic;

using Logic.NFeature.NResult;
using Logic.NTable.NDynamic;

using Swift.Infra;
using Swift.Infra.IO;
#endregion

namespace Logic.NFeature.NProperty
{
	public class EventDuty
	{
		public Dictionary<int, Task> TaskTree { get; private set; }
		public class Task
		{
			Logic.NTable.NDynamic.EventDuty flyweight;
			public int Index { get; set; }
			public Logic.NTable.NDynamic.EventDuty Flyweight
			{
				get
				{
					// A lookup that returns null is not cached, so the next access searches again.
					if (this.flyweight == null)
					{
						this.flyweight = NTable.NDynamic.Static.Instance.EventDutyContainer.Search(Index) as Logic.NTable.NDynamic.EventDuty;
					}
					return this.flyweight;
				}
			}

			public int Count { get; set; }
			public bool Received { get; set; }
		}
		public EventDuty()
		{
			TaskTree = new Dictionary<int, Task>();
		}

		public void Deserialize(AReader reader)
		{
			bool bResult;
			
			Clear();
			
			short totalCount;
			
			bResult = reader.Read(out totalCount);
			// The short count and ushort counter are compared as ints, so a negative count reads
			// nothing. A repeated index throws in Add below.
			for( ushort i = 0; i < totalCount; i++)
			{
				int index;
				bResult = reader.Read(out index);
				int count;
				bResult = reader.Read(out count);
				bool received;
				bResult = reader.Read(out received);
				Task task = new Task();
				task.Index = index;
				task.Count = count;
				task.Received = received;
				TaskTree.Add(task.Index, task);
			}
		}
		public void Clear()
		{
			TaskTree.Clear();
		}
	}
}
