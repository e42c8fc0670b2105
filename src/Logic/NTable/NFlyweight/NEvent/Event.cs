/*
 * Loads five event tables and tracks, for each, which event is running at a given local time. In
 * Dice, MaeSaeng, PlayTime and RockPaperScissors, rows that share an Index are merged in
 * OnAfterLoad. The first such row is registered under its Code and its Index. Later rows only add
 * their schedule window and sub-records to that first flyweight. Every OnAfterLoad keeps its
 * table's Static.current on the scheduled event with the earliest start, and GetActive moves
 * current past ended events only when it is asked about a time. WelcomeReward does no merging by
 * Index; instead it validates each window and numbers the rewards.
 */
namespace Logic.NTable.NFlyweight.NEvent
{
	using Swift.Infra.NFlyweight; // for Flyweight, IExtend, Facade, etc
	using System.Collections.Generic; // for Dictionary

	/// <summary>
	/// Event table whose rows can each carry a schedule, a board slot and a cycle reward, merged
	/// per Index.
	/// </summary>
	public class Dice
	{
		/// <summary>
		/// Each row fills one Flyweight; the three sub-records are optional, so a row may hold any
		/// mix of them.
		/// </summary>
		[Flyweight("EventDice")]
		public class Flyweight : AFlyweight
		{
			public Text Code;
			public Integer Index;

			public ScheduleSub Schedule;
			public BoardSub Board;
			public CycleRewardSub CycleReward;

			/// <summary>
			/// Plain copies of the schedule window, written by OnAfterLoad from whichever row
			/// carries a Schedule; GetActive compares these and not the Schedule columns. Without
			/// any schedule row they stay at DateTime.MinValue.
			/// </summary>
			public System.DateTime StartTime;
			public System.DateTime EndTime;

			/// <summary>
			/// Board sub-records of every row sharing this Index, keyed by Slot. Only the
			/// first-loaded flyweight of an Index fills this tree, and a repeated Slot within one
			/// Index makes Dictionary.Add throw.
			/// </summary>
			private Dictionary<int, BoardSub> boardTree = new Dictionary<int, BoardSub>();
			public Dictionary<int, BoardSub> BoardTree { get { return boardTree; } }

			/// <summary>
			/// Keyed by arrival order: the key is the tree's Count before the insert, so cycle
			/// rewards get keys 0, 1, 2 ... in load order.
			/// </summary>
			private Dictionary<int, CycleRewardSub> cycleRewardTree = new Dictionary<int, CycleRewardSub>();
			public Dictionary<int, CycleRewardSub> CycleRewardTree { get { return cycleRewardTree; } }

			public Flyweight()
			{
				this.Code = new Text("Code", this);
				this.Index = new Integer("Index", this);
				this.Schedule = new ScheduleSub("Schedule", this);
				this.Board = new BoardSub("Board", this);
				this.CycleReward = new CycleRewardSub("CycleReward", this);

				// Nullable sub-records may be absent from a row; OnAfterLoad checks each one's
				// Null flag before reading it.
				this.Schedule.SetNullable();
				this.Board.SetNullable();
				this.CycleReward.SetNullable();
			}

			public class ScheduleSub : SubFlyweight
			{
				public DateTime StartTime;
				public DateTime EndTime;

				public ScheduleSub(string name, AFlyweight flyweight) : base(name, flyweight)
				{
					this.StartTime = new DateTime("StartTime", this);
					this.EndTime = new DateTime("EndTime", this);
				}
			}

			public class BoardSub : SubFlyweight
			{
				public Integer Slot;

				public BoardSub(string name, AFlyweight flyweight) : base(name, flyweight)
				{
					this.Slot = new Integer("Slot", this);
				}
			}

			public class CycleRewardSub : SubFlyweight
			{
				public Integer Count;

				public CycleRewardSub(string name, AFlyweight flyweight) : base(name, flyweight)
				{
					this.Count = new Integer("Count", this);
				}
			}
		}

		class Extend : IExtend
		{
			/// <summary>
			/// The flyweight registered by an earlier row with the same Index becomes lookup.
			/// Otherwise this flyweight is registered under both keys and is its own lookup.
			/// Example: rows (Index 7, Schedule), (Index 7, Board slot 1), (Index 7, Board slot 2)
			/// give one registered flyweight with a window and two BoardTree entries.
			/// </summary>
			public void OnAfterLoad (AFlyweight aFlyweight, Dictionary<string, string> row)
			{
				Flyweight flyweight = aFlyweight as Flyweight;

				Flyweight lookup = Static.Instance.Container.SearchIndex(flyweight.Index.Value);
				if (lookup == null)
				{
					lookup = flyweight;
					Static.Instance.Container.Insert(flyweight.Code.Value, flyweight);
					Static.Instance.Container.Insert(flyweight.Index.Value, flyweight);
				}

				// A later schedule row for the same Index overwrites the window set by an earlier
				// one.
				if (!flyweight.Schedule.Null)
				{
					lookup.StartTime = flyweight.Schedule.StartTime.Value;
					lookup.EndTime = flyweight.Schedule.EndTime.Value;
				}

				if (!flyweight.Board.Null)
				{
					// The incoming row's own sub-record object is stored, so rows after the first
					// are reachable only through lookup's tree.
					lookup.BoardTree.Add (flyweight.Board.Slot.Value, flyweight.Board);
				}

				if (!flyweight.CycleReward.Null)
				{
					lookup.CycleRewardTree.Add (lookup.CycleRewardTree.Count, flyweight.CycleReward);
				}

				// This runs after the window copy above, so lookup.StartTime is already set here.
				// The strict comparison keeps the earlier-loaded event on a tie of start times.
				if (!flyweight.Schedule.Null)
				{
					if (Static.Instance.current == null || Static.Instance.current.StartTime > lookup.StartTime)
						Static.Instance.current = lookup;
				}
			}

			public void OnAfterLink () {}
			public void OnAfterValidate () {}
		}

		/// <summary>
		/// Singleton facade for the table; its constructor hands the Facade an Extend so the load
		/// hook above is attached, and current is state written by both OnAfterLoad and GetActive.
		/// </summary>
		public class Static : Facade<Flyweight>
		{
			/// <summary>
			/// Cached active or upcoming event; null before any scheduled row loads and after a
			/// rescan that finds no unfinished event.
			/// </summary>
			public Flyweight current;

			public Static() : base(new Extend()) {}

			private static Static instance = new Static();
			public static Static Instance { get { return instance; } }

			/// <summary>
			/// Returns the event whose window holds localTime, or null. The fast paths trust
			/// current; a rescan happens only when current has ended. Example, A 1–5, B 3–10, C
			/// 12–15: after load current is A. At 7 the rescan skips A, picks B and returns it
			/// because 3 ≤ 7. At 11 it picks C but returns null, and current stays C, so later
			/// calls take the future branch.
			/// </summary>
			public Flyweight GetActive(System.DateTime localTime)
			{
				// 지정된 Active.Flyweight가 없을때
				if (current == null)
				{
					return null;
				}
				// 지정된 Active.Flyweight가 있을때 localtime을 넣은 시간 사이의 시간만 나온다
				if (current.StartTime <= localTime && localTime <= current.EndTime)
				{
					return current;
				}

				// 미래의 이벤트 정보일때
				if (current.StartTime > localTime)
				{
					return null;
				}

				// 지난 이벤트 정보 무시하고 가능한 active 찾기
				current = null;
				// If nothing survives this scan, current stays null and every later call returns
				// null.
				var enumerator = Instance.Container.GetEnumerator();
				while (enumerator.MoveNext())
				{
					var eventInfo = enumerator.Current as Flyweight;

					//end time 지금과 맞지 않는다면 생략
					if (localTime > eventInfo.EndTime)
						continue;

					// Picks the earliest start among unfinished events, which may still lie in the
					// future; the check after the loop decides whether it has begun.
					if (current == null || current.StartTime > eventInfo.StartTime)
						current = eventInfo;
				}

				// 위의 탐색결과 지금 없는 이벤트 정보 && start가 더 미래 에 있다면 null
				if (current == null || current.StartTime > localTime)
				{
					return null;
				}

				return current;
			}
		}
	}

	/// <summary>
	/// Same merge-by-Index and activation scheme as Dice, with an optional Box sub-record per row.
	/// </summary>
	public class MaeSaeng
	{
		[Flyweight("EventMaeSaeng")]
		public class Flyweight : AFlyweight
		{
			public Text Code;
			public Integer Index;

			public ScheduleSub Schedule;
			public BoxSub Box;

			public System.DateTime StartTime;
			public System.DateTime EndTime;

			/// <summary>
			/// Box sub-records keyed by Slot; a repeated Slot within one Index makes Dictionary.Add
			/// throw.
			/// </summary>
			private Dictionary<int, BoxSub> boxTree = new Dictionary<int, BoxSub>();
			public Dictionary<int, BoxSub> BoxTree { get { return boxTree; } }

			public Flyweight()
			{
				this.Code = new Text("Code", this);
				this.Index = new Integer("Index", this);
				this.Schedule = new ScheduleSub("Schedule", this);
				this.Box = new BoxSub("Box", this);

				this.Schedule.SetNullable();
				this.Box.SetNullable();
			}

			public class ScheduleSub : SubFlyweight
			{
				public DateTime StartTime;
				public DateTime EndTime;

				public ScheduleSub(string name, AFlyweight flyweight) : base(name, flyweight)
				{
					this.StartTime = new DateTime("StartTime", this);
					this.EndTime = new DateTime("EndTime", this);
				}
			}

			public class BoxSub : SubFlyweight //개별 구성요소
			{
				public Integer Slot;
				public Text RequireItemCode;
				public BoxSub(string name, AFlyweight flyweight) : base(name, flyweight)
				{
					this.Slot = new Integer("Slot", this);
					this.RequireItemCode = new Text("RequireItemCode", this);
				}
			}
		}

		class Extend : IExtend
		{
			public void OnAfterLoad (AFlyweight aFlyweight, Dictionary<string, string> row)
			{
				Flyweight flyweight = aFlyweight as Flyweight;

				Flyweight lookup = Static.Instance.Container.SearchIndex(flyweight.Index.Value);
				if (lookup == null)
				{
					lookup = flyweight;
					Static.Instance.Container.Insert(flyweight.Code.Value, flyweight);
					Static.Instance.Container.Insert(flyweight.Index.Value, flyweight);
				}

				if (!flyweight.Schedule.Null)
				{
					lookup.StartTime = flyweight.Schedule.StartTime.Value;
					lookup.EndTime = flyweight.Schedule.EndTime.Value;
				}

				if (!flyweight.Box.Null)
				{
					lookup.BoxTree.Add (flyweight.Box.Slot.Value, flyweight.Box);
				}

				if (!flyweight.Schedule.Null)
				{
					if (Static.Instance.current == null || Static.Instance.current.StartTime > lookup.StartTime)
						Static.Instance.current = lookup;
				}
			}

			public void OnAfterLink () {}
			public void OnAfterValidate () {}
		}

		public class Static : Facade<Flyweight>
		{
			public Flyweight current;

			public Static() : base(new Extend()) {}

			private static Static instance = new Static();
			public static Static Instance { get { return instance; } }

			/// <summary>
			/// Same algorithm as Dice.Static.GetActive, over this table's own container and
			/// current.
			/// </summary>
			public Flyweight GetActive(System.DateTime localTime)
			{
				// 지정된 Active.Flyweight가 없을때
				if (current == null)
				{
					return null;
				}
				// 지정된 Active.Flyweight가 있을때 localtime을 넣은 시간 사이의 시간만 나온다
				if (current.StartTime <= localTime && localTime <= current.EndTime)
				{
					return current;
				}

				// 미래의 이벤트 정보일때
				if (current.StartTime > localTime)
				{
					return null;
				}

				// 지난 이벤트 정보 무시하고 가능한 active 찾기
				current = null;
				var enumerator = Instance.Container.GetEnumerator();
				while (enumerator.MoveNext())
				{
					var eventInfo = enumerator.Current as Flyweight;

					//end time 지금과 맞지 않는다면 생략
					if (localTime > eventInfo.EndTime)
						continue;

					if (current == null || current.StartTime > eventInfo.StartTime)
						current = eventInfo;
				}

				// 위의 탐색결과 지금 없는 이벤트 정보 && start가 더 미래 에 있다면 null
				if (current == null || current.StartTime > localTime)
				{
					return null;
				}

				return current;
			}
		}
	}

	/// <summary>
	/// Same scheme as Dice, with reward sub-records keyed by their Minutes value.
	/// </summary>
	public class PlayTime
	{
		[Flyweight("EventPlayTime")]
		public class Flyweight : AFlyweight
		{
			public Text Code;
			public Integer Index;

			public ScheduleSub Schedule;
			public RewardSub Reward;

			public System.DateTime StartTime;
			public System.DateTime EndTime;

			/// <summary>
			/// Two reward rows with equal Minutes in one Index make Dictionary.Add throw.
			/// </summary>
			private Dictionary<int, RewardSub> rewardTree = new Dictionary<int, RewardSub>();
			public Dictionary<int, RewardSub> RewardTree { get { return rewardTree; } }

			public Flyweight()
			{
				this.Code = new Text("Code", this);
				this.Index = new Integer("Index", this);
				this.Schedule = new ScheduleSub("Schedule", this);
				this.Reward = new RewardSub("Reward", this);

				this.Schedule.SetNullable();
				this.Reward.SetNullable();
			}

			public class ScheduleSub : SubFlyweight
			{
				public DateTime StartTime;
				public DateTime EndTime;

				public ScheduleSub(string name, AFlyweight flyweight) : base(name, flyweight)
				{
					this.StartTime = new DateTime("StartTime", this);
					this.EndTime = new DateTime("EndTime", this);
				}
			}

			public class RewardSub : SubFlyweight
			{
				public Integer Minutes;
				public Text EventReward;
				public RewardSub(string name, AFlyweight flyweight) : base(name, flyweight)
				{
					this.Minutes = new Integer("Minutes", this);
					this.EventReward = new Text("EventReward", this);
				}
			}
		}

		class Extend : IExtend
		{
			public void OnAfterLoad (AFlyweight aFlyweight, Dictionary<string, string> row)
			{
				Flyweight flyweight = aFlyweight as Flyweight;

				Flyweight lookup = Static.Instance.Container.SearchIndex(flyweight.Index.Value);
				if (lookup == null)
				{
					lookup = flyweight;
					Static.Instance.Container.Insert(flyweight.Code.Value, flyweight);
					Static.Instance.Container.Insert(flyweight.Index.Value, flyweight);
				}

				if (!flyweight.Schedule.Null)
				{
					lookup.StartTime = flyweight.Schedule.StartTime.Value;
					lookup.EndTime = flyweight.Schedule.EndTime.Value;
				}

				if (!flyweight.Reward.Null)
				{
					lookup.RewardTree.Add (flyweight.Reward.Minutes.Value, flyweight.Reward);
				}

				if (!flyweight.Schedule.Null)
				{
					if (Static.Instance.current == null || Static.Instance.current.StartTime > lookup.StartTime)
						Static.Instance.current = lookup;
				}
			}

			public void OnAfterLink () {}
			public void OnAfterValidate () {}
		}

		public class Static : Facade<Flyweight>
		{
			public Flyweight current;

			public Static() : base(new Extend()) {}

			private static Static instance = new Static();
			public static Static Instance { get { return instance; } }

			public Flyweight GetActive(System.DateTime localTime)
			{
				// 지정된 Active.Flyweight가 없을때
				if (current == null)
				{
					return null;
				}
				// 지정된 Active.Flyweight가 있을때 localtime을 넣은 시간 사이의 시간만 나온다
				if (current.StartTime <= localTime && localTime <= current.EndTime)
				{
					return current;
				}

				// 미래의 이벤트 정보일때
				if (current.StartTime > localTime)
				{
					return null;
				}

				// 지난 이벤트 정보 무시하고 가능한 active 찾기
				current = null;
				var enumerator = Instance.Container.GetEnumerator();
				while (enumerator.MoveNext())
				{
					var eventInfo = enumerator.Current as Flyweight;

					//end time 지금과 맞지 않는다면 생략
					if (localTime > eventInfo.EndTime)
						continue;

					if (current == null || current.StartTime > eventInfo.StartTime)
						current = eventInfo;
				}

				// 위의 탐색결과 지금 없는 이벤트 정보 && start가 더 미래 에 있다면 null
				if (current == null || current.StartTime > localTime)
				{
					return null;
				}

				return current;
			}
		}
	}

	/// <summary>
	/// Same scheme as Dice, and it also records the smallest and largest PlayCount among each
	/// Index's PlayGame rows.
	/// </summary>
	public class RockPaperScissors
	{
		[Flyweight("EventRockPaperScissors")]
		public class Flyweight : AFlyweight
		{
			public Text Code;
			public Integer Index;

			public System.DateTime StartTime;
			public System.DateTime EndTime;

			public Integer AvailableTimeMinute;
			public Text RequireItemCode;
			public Integer RequireItemCount;
			public Integer PlayTimeSecond;

			public bool ApplyGlobal { get; set; }

			public ScheduleSub Schedule;
			public PlayGameSub PlayGame;

			/// <summary>
			/// Bounds of the PlayGameTree keys, updated in OnAfterLoad; until a PlayGame row
			/// arrives, firstGameIndex (int.MaxValue) is greater than lastGameIndex (0).
			/// </summary>
			public int lastGameIndex;
			public int firstGameIndex;


			private Dictionary<int, PlayGameSub> playGameTree = new Dictionary<int, PlayGameSub>();
			public Dictionary<int, PlayGameSub> PlayGameTree { get { return playGameTree; } }

			public Flyweight()
			{
				this.Code = new Text("Code", this);
				this.Index = new Integer("Index", this);
				this.PlayTimeSecond = new Integer("PlayTimeSecond", this);
				this.RequireItemCode = new Text("RequireItemCode", this);
				this.RequireItemCount = new Integer("RequireItemCount", this);
				this.PlayGame = new PlayGameSub("PlayGame", this);
				this.Schedule = new ScheduleSub("Schedule", this);

				this.PlayGame.SetNullable();
				this.Schedule.SetNullable();
				lastGameIndex = 0;
				firstGameIndex = int.MaxValue;
			}

			public class ScheduleSub : SubFlyweight
			{
				public DateTime StartTime;
				public DateTime EndTime;

				public ScheduleSub(string name, AFlyweight flyweight) : base(name, flyweight)
				{
					this.StartTime = new DateTime("StartTime", this);
					this.EndTime = new DateTime("EndTime", this);
				}
			}

			public class PlayGameSub : SubFlyweight
			{
				public Integer PlayCount;
				public Text DescCode;
				public PlayGameSub(string name, AFlyweight flyweight) : base(name, flyweight)
				{
					this.PlayCount = new Integer("PlayCount", this);
					this.DescCode = new Text("DescCode", this);
				}
			}
		}

		class Extend : IExtend
		{
			public void OnAfterLoad (AFlyweight aFlyweight, Dictionary<string, string> row)
			{
				Flyweight flyweight = aFlyweight as Flyweight;

				Flyweight lookup = Static.Instance.Container.SearchIndex(flyweight.Index.Value);
				if (lookup == null)
				{
					lookup = flyweight;
					Static.Instance.Container.Insert(flyweight.Code.Value, flyweight);
					Static.Instance.Container.Insert(flyweight.Index.Value, flyweight);
				}

				if (!flyweight.Schedule.Null)
				{
					lookup.StartTime = flyweight.Schedule.StartTime.Value;
					lookup.EndTime = flyweight.Schedule.EndTime.Value;
				}

				if (!flyweight.PlayGame.Null)
				{
					// Keyed by PlayCount; a duplicate within one Index throws here, before the
					// bounds below are updated.
					lookup.PlayGameTree.Add (flyweight.PlayGame.PlayCount.Value, flyweight.PlayGame);
				}

				if (!flyweight.Schedule.Null)
				{
					if (Static.Instance.current == null || Static.Instance.current.StartTime > lookup.StartTime)
						Static.Instance.current = lookup;
				}

				// Example: PlayCounts 3, 1, 5 for one Index leave firstGameIndex 1 and
				// lastGameIndex 5. Because lastGameIndex starts at 0, it stays 0 when every
				// PlayCount is zero or negative.
				if(!flyweight.PlayGame.Null&&lookup!=null)
				{
					if(lookup.firstGameIndex > flyweight.PlayGame.PlayCount.Value)
						lookup.firstGameIndex = flyweight.PlayGame.PlayCount.Value;

					if(lookup.lastGameIndex < flyweight.PlayGame.PlayCount.Value)
						lookup.lastGameIndex = flyweight.PlayGame.PlayCount.Value;
				}
			}

			public void OnAfterLink () {}
			public void OnAfterValidate () {}
		}

		public class Static : Facade<Flyweight>
		{
			public Flyweight current;

			public Static() : base(new Extend()) {}

			private static Static instance = new Static();
			public static Static Instance { get { return instance; } }

			public Flyweight GetActive(System.DateTime localTime)
			{
				// 지정된 Active.Flyweight가 없을때
				if (current == null)
				{
					return null;
				}
				// 지정된 Active.Flyweight가 있을때 localtime을 넣은 시간 사이의 시간만 나온다
				if (current.StartTime <= localTime && localTime <= current.EndTime)
				{
					return current;
				}

				// 미래의 이벤트 정보일때
				if (current.StartTime > localTime)
				{
					return null;
				}

				// 지난 이벤트 정보 무시하고 가능한 active 찾기
				current = null;
				var enumerator = Instance.Container.GetEnumerator();
				while (enumerator.MoveNext())
				{
					var eventInfo = enumerator.Current as Flyweight;

					//end time 지금과 맞지 않는다면 생략
					if (localTime > eventInfo.EndTime)
						continue;

					if (current == null || current.StartTime > eventInfo.StartTime)
						current = eventInfo;
				}

				// 위의 탐색결과 지금 없는 이벤트 정보 && start가 더 미래 에 있다면 null
				if (current == null || current.StartTime > localTime)
				{
					return null;
				}

				return current;
			}
		}
	}

	/// <summary>
	/// The schedule columns sit directly on each flyweight and rewards arrive as an element list;
	/// no rows are merged by Index.
	/// </summary>
	public class WelcomeReward
	{
		[Flyweight("EventWelcomeReward")]
		public class Flyweight : AFlyweight
		{
			public Code Code;
			public Index Index;

			public DateTime StartTime;
			public DateTime EndTime;

			public Elements<RewardElement> Reward;

			public Text Title;
			public Text Background;
			public Text Description1;
			public Text Description2;
			public Text Description3;

			private Dictionary<int, RewardElement> rewardTree = new Dictionary<int, RewardElement>();
			public Dictionary<int, RewardElement> RewardTree { get { return rewardTree; } }

			public Flyweight()
			{
				Code = new Code("Code", this);
				Index = new Index("Index", this);
				StartTime = new DateTime("StartTime", this);
				EndTime = new DateTime("EndTime", this);
				Reward = new Elements<RewardElement>("Reward", this);
				Title = new Text("Title", this);
				Background = new Text("Background", this);
				Description1 = new Text("Description1", this);
				Description2 = new Text("Description2", this);
				Description3 = new Text("Description3", this);

				Description1.SetDefault(string.Empty);
				Description2.SetDefault(string.Empty);
				Description3.SetDefault(string.Empty);
			}

			public class RewardElement : AElement
			{
				public Text Icon;
				public Text Description;
				/// <summary>
				/// This element's position in its flyweight's Reward list, assigned in OnAfterLoad;
				/// -1 until then.
				/// </summary>
				public int offset;

				public RewardElement()
				{
					Icon = new Text("Icon", this);
					Description = new Text("Description", this);
					Description.SetDefault(string.Empty);
					offset = -1;
				}
			}
		}

		private class Extend : IExtend
		{
			public void OnAfterLoad (AFlyweight aFlyweight, Dictionary<string, string> row)
			{
				Flyweight flyweight = aFlyweight as Flyweight;

				// An empty or reversed window is reported as a critical load failure, and the row
				// skips both the current update and the reward numbering.
				if (flyweight.StartTime.Value >= flyweight.EndTime.Value)
				{
					Swift.Infra.NSheet.Static.Error.CriticalLoadFail (flyweight.Code.Value, "Wrong WelcomeReward Time", "Wrong WelcomeReward Time");
					return;
				}

				// Same earliest-start rule as the other tables, but every row with a valid window
				// takes part.
				if (Static.Instance.current == null ||
				    Static.Instance.current.StartTime.Value > flyweight.StartTime.Value)
					Static.Instance.current = flyweight;

				// Numbers rewards 0, 1, 2 ... in list order and stores each number both on the
				// element and as its RewardTree key.
				int offset = 0;
				foreach (var element in flyweight.Reward)
				{
					element.offset = offset;
					flyweight.RewardTree.Add(offset, element);
					offset++;
				}
			}

			public void OnAfterLink () {}
			public void OnAfterValidate () {}
		}

		public class Static : Facade<Flyweight>
		{
			public Flyweight current;

			public Static() : base(new Extend()) {}

			private static Static instance = new Static();
			public static Static Instance { get { return instance; } }

			/// <summary>
			/// Same algorithm as Dice.Static.GetActive, reading the window through the column
			/// Values.
			/// </summary>
			public Flyweight GetActive(System.DateTime localTime)
			{
				if (current == null)
				{
					return null;
				}

				if (current.StartTime.Value <= localTime && localTime <= current.EndTime.Value)
				{
					return current;
				}

				// 미래의 이벤트 정보
				if (current.StartTime.Value > localTime)
				{
					return null;
				}

				// 지난 이벤트 정보 무시하고 가능한 active 찾기
				current = null;
				var enumerator = Instance.Container.GetEnumerator();
				while (enumerator.MoveNext())
				{
					var eventInfo = enumerator.Current as Flyweight;

					//end time 지금과 맞지 않는다면 생략
					if (localTime > eventInfo.EndTime.Value)
						continue;

					if (current == null || current.StartTime.Value > eventInfo.StartTime.Value)
						current = eventInfo;
				}

				// 위의 탐색결과 지금 없는 이벤트 정보 && start가 더 미래 에 있다면 null
				if (current == null || current.StartTime.Value > localTime)
				{
					return null;
				}

				return current;
			}
		}
	}
}
