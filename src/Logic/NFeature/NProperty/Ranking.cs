/*
 * Holds client-side character property state: quick-slot item and skill assignments, ranking lists
 * grouped by job, friend and guild rankings, a servant's reference to its master, and a set of
 * boolean block flags. QuickSlot, ServantMaster and Setup are filled from a Swift.Infra.IO.AReader
 * stream and check each read with Swift.Infra.Trace.Assert. Ranking is a lazily created shared
 * instance: its per-job dictionaries are sized once from the job table, then filled through
 * AddRank, AddFriend and AddGuild and emptied by Release. ServantMaster resolves its master handle
 * to an agent on demand and caches the result.
 */
using System.Collections.Generic;

namespace Logic.NFeature.NProperty {
	public class QuickSlot {
		public QuickSlot(){
		}

		//---------------------------------------------------------------------
		// Public
		//---------------------------------------------------------------------

		private Dictionary<byte, NTable.NFlyweight.NItem.Item.BinaryFlyweight> itemTree = new Dictionary<byte, NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
		/// <summary>
		/// Returns the live dictionary, keyed by slot index, so callers can change the slot
		/// contents directly.
		/// </summary>
		public Dictionary<byte, NTable.NFlyweight.NItem.Item.BinaryFlyweight> ItemTree { get { return this.itemTree; } }

		private Dictionary<byte, NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight> skillTree = new Dictionary<byte, NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight>();
		public Dictionary<byte, NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight> SkillTree { get { return this.skillTree; } }

		/// <summary>
		/// Read from the stream between the item section and the skill section; Serialize does not
		/// write it.
		/// </summary>
		public int ActiveSkillSet { get; set; }

		// Etc
		public void Clear() {
			this.itemTree.Clear();
			this.skillTree.Clear();
		}

		//---------------------------------------------------------------------
		// Deserialize
		//---------------------------------------------------------------------
		
		public void Deserialize(Swift.Infra.IO.AReader reader) {
			bool assertion = true;
			bool assert;
			{
				byte c;
				// Stream layout: a byte count, then count pairs of (byte slot, ushort item index),
				// then an int active skill set, then a byte count and count pairs of (byte slot,
				// ushort skill index).
				assert = reader.Read(out c);
				Swift.Infra.Trace.Assert(assertion == assert);
				
				for (
					ushort j = 0;
					j < c;
					++j
				) {
					byte slotIndex;
					assert = reader.Read(out slotIndex);
					
					ushort itemIndex;
					assert = reader.Read(out itemIndex);
					Swift.Infra.Trace.Assert(assertion == assert);
					
					// Indexes not found in the static table are skipped, but their bytes have
					// already been read, so the stream stays aligned for the next pair.
					NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex);
					// Entries are added to whatever the tree already holds, so a slot index that
					// is already present makes Dictionary.Add throw ArgumentException.
					if(itemFlyweight != null)
						this.itemTree.Add(slotIndex, itemFlyweight);
				}
			}

			int activeSkillSet;
			assert = reader.Read(out activeSkillSet);
			this.ActiveSkillSet = activeSkillSet;

			{
				byte c;
				assert = reader.Read(out c);
				Swift.Infra.Trace.Assert(assertion == assert);
				
				for (
					ushort j = 0;
					j < c;
					++j
				) {
					byte slotIndex;
					assert = reader.Read(out slotIndex);
					
					ushort skillIndex;
					assert = reader.Read(out skillIndex);
					Swift.Infra.Trace.Assert(assertion == assert);
					
					NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skillFlyweight = NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(skillIndex);
					if(skillFlyweight != null)
						this.skillTree.Add(slotIndex, skillFlyweight);
				}
			}
		}

		//---------------------------------------------------------------------
		// Serialize
		//---------------------------------------------------------------------
		
		public void Serialize(System.Xml.XmlWriter xmlWriter) {
			// The outer formatter wraps the whole quick slot; each entry gets its own nested
			// formatter that is disposed before the next entry is written. Items are written
			// first, then skills, each as a slot index and the flyweight's Index.
			using(new XmlFormatter(xmlWriter, this)) {
				foreach(KeyValuePair<byte, NTable.NFlyweight.NItem.Item.BinaryFlyweight> i in this.itemTree) {
					using(XmlFormatter xForm = new XmlFormatter(xmlWriter, this)) {
						xForm.Write("ItemSlotIndex", i.Key);
						xForm.Write("ItemIndex", i.Value.Index);
					}
				}

				foreach(KeyValuePair<byte, NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight> i in this.skillTree) {
					using(XmlFormatter xForm = new XmlFormatter(xmlWriter, this)) {
						xForm.Write("SkillSlotIndex", i.Key);
						xForm.Write("SkillIndex", i.Value.Index);	
					}
				}
			}
		}
	}

	public class Ranking {

		/// <summary>
		/// Created on the first GetRanking call and kept for later calls; Release empties its
		/// contents but keeps the instance.
		/// </summary>
		private static Ranking ranking;
		
		/// <summary>
		/// Highest job index in the job table, used as the upper bound of dataList.
		/// </summary>
		private int LastJobIndex = 0;
		
		public Ranking()
		{
			// Finds the largest job index. For example, jobs with indexes 1, 3 and 7 give
			// LastJobIndex 7, so dataList gets eight dictionaries (0..7) and a job index can be
			// used directly as an array index. With no jobs the value stays 0 and one dictionary
			// is made.
			foreach(NTable.NFlyweight.NCharacter.Job.Flyweight job in NTable.NFlyweight.NCharacter.Job.Static.Instance.Container)
			{
				ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight jobInfo = job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
				
				if( LastJobIndex < jobInfo.Index.Value )
					LastJobIndex = jobInfo.Index.Value;
			}
			
			if( dataList != null )
				dataList = null;
			
			dataList = new Dictionary<ulong, Data>[LastJobIndex + 1];

			for (int i = 0; i < LastJobIndex + 1; i++) {
				Dictionary<ulong, Data> newDic = new Dictionary<ulong, Data>();
				
				this.dataList[i] = newDic;
			}
		}
		
		public static Ranking GetRanking()
		{
			if( ranking == null )
				ranking = new Ranking();
			
			return ranking;
		}
		
		// Static Instance End

		public void Release()
		{
			// Empties every per-job dictionary and the friend, guild and dummy lists, then resets
			// the view state to job 0 and search type 0 (SearchType_Total).
			ClearDataList();
			this.FriendRanking.Clear();
			this.GuildRanking.Clear();
			this.dummyList.Clear();
			
			this.GetRankingState().CurrentJobType = 0;
			this.GetRankingState().CurrentSearchType = 0;
		}

		public void ClearDataList()
		{
			for(int i = 0; i < LastJobIndex + 1; i++)
			{
				// Slots can be null only if set that way from outside through DataList, which
				// exposes the array itself.
				if( this.dataList[i] == null )
					continue;
				
				Dictionary<ulong, Data> curDataList = this.dataList[i];
				curDataList.Clear();
			}
		}
		
		private RankingState rankingState;
		
		/// <summary>
		/// Exposed through DummyList; in this class it is only cleared, by Release.
		/// </summary>
		private List<Data> dummyList = new List<Data>();
		
		/// <summary>
		/// One dictionary per job index, keyed by a ulong entry key.
		/// </summary>
		private Dictionary<ulong, Data>[] dataList;
		
		private Dictionary<ulong, Data> friendRanking = new Dictionary<ulong, Data>();
		
		private Dictionary<ulong, Data> guildRanking = new Dictionary<ulong, Data>();
		
		
		//---------------------------------------------------------------------
		// Getter, Setter
		//---------------------------------------------------------------------

		public RankingState GetRankingState()
		{
			// Created on first request, so Release and callers always get a non-null state.
			if(rankingState == null)
				rankingState = new RankingState();

			return rankingState;
		}

		public List<Data> DummyList
		{
			get { return dummyList; }
		}

		public Dictionary<ulong, Data>[] DataList
		{
			get { return dataList; }
		}	
		
		public void AddRank(int jobIndex, ulong key, Data values)
		{		
			// jobIndex must lie in 0..LastJobIndex; outside that range the array access throws
			// IndexOutOfRangeException.
			Dictionary<ulong, Data> curList = DataList[jobIndex];
			
			if( curList == null )
			{
				DataList[jobIndex] = new Dictionary<ulong, Data>();
				curList = DataList[jobIndex];
			}
			
			Data outData = null;
			// An existing entry for the key is replaced, so the newest data wins.
			if( curList.TryGetValue(key, out outData) == true )
				curList.Remove(key);
			
			curList.Add(key, values);
		}

		public Dictionary<ulong, Data> FriendRanking
		{
			get { return this.friendRanking; }
		}		

		public void AddFriend(ulong key, Data values)
		{
			Data curData = null;
			// Unlike AddRank, an existing non-null entry is kept and the new data is dropped. Only
			// a key mapped to null is replaced.
			if( this.friendRanking.TryGetValue(key, out curData) == true )
			{
				if( curData == null )
					this.friendRanking.Remove(key);
				else
				{
					values = null;
					return;
				}
			}
			
			this.friendRanking.Add(key, values);
		}

		public Dictionary<ulong, Data> GuildRanking
		{
			get { return this.guildRanking; }
		}		

		public void AddGuild(ulong key, Data values)
		{
			Data curData = null;
			// Same rule as AddFriend: the first non-null entry for a key stays, and a null entry
			// is overwritten.
			if( this.guildRanking.TryGetValue(key, out curData) == true )
			{
				if( curData == null )
					this.guildRanking.Remove(key);
				else
				{
					values = null;
					return;
				}
			}
			
			this.guildRanking.Add(key, values);
		}

		/// <summary>
		/// One ranking row: rank position, nickname, job, level, guild name and character number.
		/// </summary>
		public class Data
		{
			public Data(long rankNum, string nickName, int job, int level, string guildName, ulong charNo)
			{
				this.RankNum = rankNum;
				this.NickName = nickName;
				this.Job = job;
				this.Level = level;
				this.GuildName = guildName;
				this.CharNo = charNo;
			}
			
			public long RankNum { get; set;}
			public string NickName { get; set;}
			public int Job { get; set;}
			public int Level { get; set;}
			public string GuildName { get; set;}
			public ulong CharNo { get; set; }
		}

		/// <summary>
		/// Tracks which job and which search type the ranking view is showing; both start at 0.
		/// </summary>
		public class RankingState
		{
			public RankingState()
			{
				this.CurrentJobType = 0;
				this.CurrentSearchType = 0;
			}

			public ushort CurrentJobType { get; set;}
			public ushort CurrentSearchType { get; set;}

			/// <summary>
			/// Values of CurrentSearchType: the whole ranking, friends only, guild members only.
			/// </summary>
			public class SearchType
			{
				public const ushort SearchType_Total = 0;
				public const ushort SearchType_Friend = 1;
				public const ushort SearchType_Guild = 2;
			}
		}
	}

	public class ServantMaster {
		/// <summary>
		/// 0 means there is no master; MasterAgent then returns null.
		/// </summary>
		private uint masterHandle;
		private bool baseServant;
		/// <summary>
		/// Cached result of the lookup in MasterAgent; DeserializeEnter clears it when a new handle
		/// arrives.
		/// </summary>
		private IAgent masterAgent;
		public NPhysics.NMatrix.Coordinate.Absolute masterPositionAbsolute;
		public NPhysics.NMatrix.Coordinate.Relative masterPositionRelative;

		public ServantMaster() {
		}

		//---------------------------------------------------------------------
		// Getter, Setter
		//---------------------------------------------------------------------

		public uint MasterHandle {
			get { return this.masterHandle; }
		}

		public bool BaseServant
		{
			get { return this.baseServant; }
		}

		public IAgent MasterAgent {
			get {
				// Resolution order: no master, then the cached agent, then the local user, then a
				// linear scan of the agent container by handle. A failed lookup is not cached, so
				// the next access searches again.
				if(this.masterHandle == 0)
					return null;

				if(this.masterAgent != null)
					return this.masterAgent;
			
				if(this.masterHandle == Static.Entity.User.Handle){
					this.masterAgent = Static.Entity.User;
					return this.masterAgent; 
				}

				foreach(System.Collections.Generic.KeyValuePair<uint, IAgent> i in NFeature.NAgent.Static.Container) {
					if(i.Key == this.masterHandle){
						this.masterAgent =  i.Value;
						return this.masterAgent; 
					}
				}

				return null;
			} 
		}

		public NPhysics.NMatrix.Coordinate.Absolute MasterPositionAbsolute {
			get { return this.masterPositionAbsolute; }
			set { this.masterPositionAbsolute = value; }
		}

		public NPhysics.NMatrix.Coordinate.Relative MasterPositionRelative {
			get { return this.masterPositionRelative; }
			set { this.masterPositionRelative = value; }
		}
		
		//---------------------------------------------------------------------
		// Deserialize
		//---------------------------------------------------------------------
		
		public void DeserializeEnter(Swift.Infra.IO.AReader reader) {
			// Reads the master handle and then the base-servant flag; only the second read is
			// asserted.
			bool a = reader.Read(out this.masterHandle);
			bool assertion = true;
			a = reader.Read(out this.baseServant);
			Swift.Infra.Trace.Assert(assertion == a);

			// Drops the cached agent so that the next MasterAgent access resolves the newly read
			// handle.
			this.masterAgent = null;
		}
	}
	
	public class Setup {
		/// <summary>
		/// Maps each flag to its on/off value; a flag with no entry reads as false through
		/// GetValue.
		/// </summary>
		private System.Collections.Generic.Dictionary<
			EFlag.Enum
			, bool
		> tree = new System.Collections.Generic.Dictionary<
		EFlag.Enum
		, bool
		>();

		public Setup() {
		}

		//---------------------------------------------------------------------
		// Getter, Setter
		//---------------------------------------------------------------------
		
		public System.Collections.Generic.Dictionary<
			EFlag.Enum
			, bool
		> Tree {
			get { return this.tree; }
		}

		//---------------------------------------------------------------------
		// Common
		//---------------------------------------------------------------------
		
		private bool IsValidType(int type) {
			// Accepts any int below __Max__ (5).
			if(type >= (int)EFlag.Enum.__Max__)
				return false;
			
			return true;
		}
		
		//---------------------------------------------------------------------
		// Public
		//---------------------------------------------------------------------

		public bool Insert(
			int type
			, bool value
		) {
			// An out-of-range type is rejected with false and nothing is stored; a valid type is
			// added or overwritten and returns true.
			if(!this.IsValidType(type))
				return false;
			
			EFlag.Enum key = (EFlag.Enum)type;
			if(this.tree.ContainsKey(key)){
				this.tree[key] = value;
				return true;
			}
			
			this.tree.Add(
				key
				, value
			);
			return true;
		}

		public bool GetValue(EFlag.Enum type) {
			bool retVal;
			// TryGetValue leaves retVal false when the flag is absent, so a missing flag means not
			// blocked.
			this.tree.TryGetValue(type, out retVal);
			return retVal;
		}
		
		// Etc
		public void Clear() {
			this.tree.Clear();
		}
		
		//---------------------------------------------------------------------
		// Deserialize
		//---------------------------------------------------------------------
		
		public void Deserialize(Swift.Infra.IO.AReader reader) {
			bool assertion = true;
			bool assert;
			
			int c;
			// Stream layout: an int count, then count pairs of (int flag type, bool value).
			assert = reader.Read(out c);
			Swift.Infra.Trace.Assert(assertion == assert);
			
			for(
				int i = 0, j = c;
				i < j;
				++i
			) {
				int          type;
				assert = reader.Read(out type);
				Swift.Infra.Trace.Assert(assertion == assert);
				
				bool         value;
				assert = reader.Read(out value);
				Swift.Infra.Trace.Assert(assertion == assert);
				
				// The range check is only asserted; the cast and insert below run either way.
				bool valid = this.IsValidType(type);
				Swift.Infra.Trace.Assert(assertion == valid);
				EFlag.Enum key = (EFlag.Enum)type;
				// On a duplicate flag, reading stops at once and the remaining pairs are left
				// unread in the stream.
				if(this.tree.ContainsKey(key)) {
					Swift.Infra.Trace.Assert(assertion == assert);
					return;
				}
				this.tree.Add(
					key
					, value
				);
			}
		}
		
		/// <summary>
		/// Flag identifiers; __Max__ is the exclusive upper bound used by IsValidType.
		/// </summary>
		public struct EFlag {
			public enum Enum {
				BlockFriendRequest = 0,
				BlockPartyRequest = 1,
				BlockWhisper = 2,
				BlockGuildRequest = 3,
				BlockSkillEffect = 4,
				__Max__ = 5
			}
		}
	}
}
