/*
 * Describes each world both as a sheet row (World.Flyweight) and as a compact binary record
 * (World.BinaryFlyweight), and converts between them. Serialize methods write a sheet row's
 * scalars, then its Emigrater and StarForce sub-records, then four count-prefixed index lists. The
 * matching Deserialize methods read the same sequence back, so the two must stay in step field by
 * field. Binary records keep only codes and indices, and each property turns them into objects on
 * first read by looking them up in the containers of other tables. The Static singleton holds the
 * emigrater type register and a binary container that forwards lookups to ClientLogic's World
 * table.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Swift.Infra.IO;

namespace Logic.NTable.NFlyweight.NWorld
{
	public class World
	{
		/// <summary>
		/// One sheet row per world. Each column field is created in the constructor with a name and
		/// this row as owner. WarpList, WarpList_In, AllowWorldList and ArrangeList start empty
		/// here and are not columns built in the constructor.
		/// </summary>
		[Flyweight ("World")]
		/// 월드
		public class Flyweight : AFlyweight
		{
			public Code Code;
			public Index Index;
			public TEmigrater Emigrater;
			public List<Warp.Flyweight> WarpList = new List<Warp.Flyweight> ();
			/// 다른 World에서 이 World로 들어오는 Warp Flyweight 리스트
			public List<Warp.Flyweight> WarpList_In = new List<Warp.Flyweight> ();
			public CodeRef<Logic.NTable.NFlyweight.NBattle.Rule.Flyweight> BattleRule;
			public CodeRef<Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight> CashRevive;
			public Integer ReviveCount;
			public Bool EnableControl;
			public Bool UnlimitAutoPlay;
			public Integer RequiredLevel;
			public Bool CanUseNavigation;
			public Bool CanUseItemTeleport;
			public List<World.Flyweight> AllowWorldList = new List<World.Flyweight> ();
			public TStarForce StarForce;
			public Bool Tutorial;
			List<Place.Flyweight> placeList;

			/// placeIndex를 가지고 있는 Place의 리스트
			public List<Place.Flyweight> PlaceList {
				get {
					// The first read looks up this world's code in Place's WorldPlaceList. On a
					// miss an empty list is stored instead, so every later read returns that same
					// list with no further lookup.
					if (placeList == null) {
						Place.Static.Instance.WorldPlaceList.TryGetValue (Code.Value, out placeList);
						if (placeList == null) {
							placeList = new List<Place.Flyweight> ();
						}
					}
					return placeList;
				}
			}

			WorldGroup.Flyweight worldGroup;

			public WorldGroup.Flyweight WorldGroup {

				get {

					// A miss leaves worldGroup null, so each read retries the lookup.
					// WorldGroupTree is only filled in WorldGroup's OnAfterValidate, so reads
					// before then return null.
					if (worldGroup == null) {
						Logic.NTable.NFlyweight.NWorld.WorldGroup.Static.Instance.WorldGroupTree.TryGetValue (Code.Value, out worldGroup);
					}

					return worldGroup;	
				}
			}

			/// <summary>
			/// BinaryFlyweight.Serialize writes each element's HandleIndex.
			/// </summary>
			public List<NTable.NFlyweight.NDummy.Arrange.Flyweight> ArrangeList { get; private set; }

			public Flyweight ()
			{

				Code = new Code ("Code", this);
				Index = new Index ("Index", this);
				Emigrater = new TEmigrater ("Emigrater", this);
				BattleRule = new CodeRef<Logic.NTable.NFlyweight.NBattle.Rule.Flyweight> ("BattleRule", this);
				CashRevive = new CodeRef<Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight> ("CashRevive", this);
				ReviveCount = new Integer ("ReviveCount", this);
				EnableControl = new Bool ("EnableControl", this);
				UnlimitAutoPlay = new Bool ("UnlimitAutoPlay", this);
				RequiredLevel = new Integer ("RequiredLevel", this);
				CanUseNavigation = new Bool ("CanUseNavigation", this);
				CanUseItemTeleport = new Bool ("CanUseItemTeleport", this);
				StarForce = new TStarForce ("StarForce", this);
				Tutorial = new Bool ("Tutorial", this);

				// BattleRule, EnableControl, UnlimitAutoPlay and RequiredLevel get neither a
				// default nor nullability, unlike the fields set up below.
				CashRevive.SetNullable ();
				ReviveCount.SetDefault (0);
				CanUseNavigation.SetDefault (true);
				CanUseItemTeleport.SetDefault (true);
				StarForce.SetNullable ();
				Tutorial.SetDefault (false);

				ArrangeList = new List<NTable.NFlyweight.NDummy.Arrange.Flyweight> ();
			}

			/// <summary>
			/// eType is not a column. In this file it is set only by Extend.OnAfterLoad, from the
			/// text of Type.
			/// </summary>
			public class TEmigrater : SubFlyweight
			{
				public StrategyRef Type;
				public Integer MaxUser;

				/// <summary>
				/// BinaryFlyweight.TEmigrater.EType repeats these members in the same order.
				/// Unknown is returned for any text that neither GetType switch lists.
				/// </summary>
				public enum EType
				{
					Unknown,
					MultiField,
					WaitRoom,
					EliteDungeon,
					ExpeditionDungeon,
					GuildAgit,
					MiniDungeon,
					PartyDungeon,
					QuestField,
					SingleDungeon,
					ExpeditionWaitRoom,
					ThemaWaitRoom,
					ThemaDungeon
				};

				public EType eType;

				public TEmigrater (string name, AFlyweight flyweight)
					: base (name, flyweight)
				{
					// Reading Static.Instance here means building any row first creates the
					// singleton, and with it the filled EmigraterRegister.
					Type = new StrategyRef ("Type", this, Static.Instance.EmigraterRegister);
					MaxUser = new Integer ("MaxUser", this);
				}
			}

			public class TStarForce : SubFlyweight
			{
				public Integer Count;
				public Integer RecommendationLevel;
				public Bool IsConnectStarForce;
				public Integer RespawnTimeLength;
				public CodeRef<World.Flyweight> connectWorldCode;

				World.BinaryFlyweight world;

				public World.BinaryFlyweight ConnectWorldCode {
					get {

						// The lookup goes by the linked world's code through the binary container,
						// so it yields a binary record rather than a sheet row. A null result is
						// not kept, so the search repeats on the next read.
						if (world == null) {
							world = World.Static.Instance.BinaryContainer.SearchCode (connectWorldCode.Value);
						}

						return world;	
					}
				}

				public TStarForce (string name, AFlyweight flyweight)
					: base (name, flyweight)
				{
					Count = new Integer ("Count", this);
					RecommendationLevel = new Integer ("RecommendationLevel", this);
					IsConnectStarForce = new Bool ("IsConnectStarForce", this);
					RespawnTimeLength = new Integer ("RespawnTimeLength", this);
					connectWorldCode = new CodeRef<World.Flyweight> ("ConnectWorldCode", this);

					Count.SetDefault (0);
					RecommendationLevel.SetDefault (0);
					IsConnectStarForce.SetDefault (false);
					RespawnTimeLength.SetDefault (0);
					connectWorldCode.SetNullable ();

				}
			}

		}

		/// <summary>
		/// Load hooks handed to Facade by the Static constructor; only OnAfterLoad does any work.
		/// </summary>
		class Extend : IExtend
		{
			#region IExtend implementation

			public Extend ()
			{

			}

			/// <summary>
			/// Maps emigrater type text to EType by exact, case-sensitive match. For example,
			/// "SingleField" and "TutorialField" are accepted by the register but are not listed
			/// here, so they map to Unknown.
			/// </summary>
			Flyweight.TEmigrater.EType GetType (string type)
			{

				switch (type) {

				case   "MultiField"        :   return Flyweight.TEmigrater.EType.MultiField;
				
				case   "WaitRoom"          :   return Flyweight.TEmigrater.EType.WaitRoom;
				
				case   "EliteDungeon"      :   return Flyweight.TEmigrater.EType.EliteDungeon;
				
				case   "ExpeditionDungeon" :   return Flyweight.TEmigrater.EType.ExpeditionDungeon;
				
				case   "GuildAgit"         :   return Flyweight.TEmigrater.EType.GuildAgit;
				
				case   "MiniDungeon"       :   return Flyweight.TEmigrater.EType.MiniDungeon;
				
				case   "PartyDungeon"      :   return Flyweight.TEmigrater.EType.PartyDungeon;
				
				case   "QuestField"        :   return Flyweight.TEmigrater.EType.QuestField;
				
				case   "SingleDungeon"     :   return Flyweight.TEmigrater.EType.SingleDungeon;

				case   "ExpeditionWaitRoom":   return Flyweight.TEmigrater.EType.ExpeditionWaitRoom;

				case   "ThemaWaitRoom"     :   return Flyweight.TEmigrater.EType.ThemaWaitRoom;

				case   "ThemaDungeon"      :   return Flyweight.TEmigrater.EType.ThemaDungeon;

				default                    :   return Flyweight.TEmigrater.EType.Unknown;

				}

			}

			public void OnAfterLoad (AFlyweight aflyweight, Dictionary<string, string> row)
			{
				var flyweight=aflyweight as World.Flyweight;

				// Derives eType from the Type text already loaded for this row, so the enum always
				// matches the text.
				flyweight.Emigrater.eType=GetType(flyweight.Emigrater.Type.Text);
			}

			public void OnAfterLink ()
			{
			}

			public void OnAfterValidate ()
			{
			}

			#endregion
		}

		/// <summary>
		/// Runtime form of a world read from a binary stream. References are stored as codes or
		/// indices, and each is resolved on the first read of its property.
		/// </summary>
		public class BinaryFlyweight
		{
			public object pair;
			public string Code;
			public ushort Index;
			public string BattleRuleCode;
			public Logic.NTable.NFlyweight.NBattle.Rule.Flyweight battleRule;

			public Logic.NTable.NFlyweight.NBattle.Rule.Flyweight BattleRule {
				get {

					// Looked up by code in the Rule table's container. A null result is not kept,
					// so a missing rule is searched for again on every read.
					if (battleRule == null) {

						battleRule = Logic.NTable.NFlyweight.NBattle.Rule.Static.Instance.Container.SearchCode (BattleRuleCode);
					}

					return battleRule;	
				}
			}

			/// <summary>
			/// Index of the CashRevive row; Serialize writes 0 when the sheet row has none.
			/// </summary>
			public ushort CashReviceIndex;

			Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight cashRevive;

			public Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight CashRevive {
				get {

					if (cashRevive == null) {
						// Resolved by index rather than by code, and kept once found.
						cashRevive = Logic.NTable.NFlyweight.NShop.CashRevive.Static.Instance.Container.SearchIndex (CashReviceIndex);
					}

					return cashRevive;	
				}
			}

			public int ReviveCount;
			public bool EnableControl;
			public bool UnlimitAutoPlay;
			public int RequiredLevel;
			public bool CanUseNavigation;
			public bool CanUseItemTeleport;
			public TEmigrater Emigrater = new TEmigrater ();
			public List<ushort> WarpIndexList = new List<ushort> ();
			List<Warp.Flyweight> warpList = new List<Warp.Flyweight> ();

			public List<Warp.Flyweight> WarpList {
				get {
					// While the counts differ, each stored index is resolved through Warp's
					// container and appended in order, even when the lookup returns null. After
					// the first fill the counts match, and the same list is returned.
					if (WarpIndexList.Count != warpList.Count) {

						foreach (var idx in WarpIndexList) {
							var code = Warp.Static.Instance.Container.SearchIndex (idx);
							warpList.Add (code);
						}
					}
					return warpList;
				}
			}


			public List<ushort> WarpInIndexList = new List<ushort> ();
			List<Warp.Flyweight> warpList_In = new List<Warp.Flyweight> ();

			/// 다른 World에서 이 World로 들어오는 Warp Flyweight 리스트
			public List<Warp.Flyweight> WarpList_In {

				get {
					// Same resolve-once scheme as WarpList, applied to the incoming warp indices.
					if (WarpInIndexList.Count != warpList_In.Count) {

						foreach (var idx in WarpInIndexList) {
							var code = Warp.Static.Instance.Container.SearchIndex (idx);
							warpList_In.Add (code);
						}
					}
					return warpList_In;
				}
			}

			/// Warp가 아닌 시트의 참조
			public List<ushort> AllowWorldIndexList = new List<ushort> ();
			List<World.BinaryFlyweight> allowWorldList = new List<World.BinaryFlyweight> ();

			/// Warp가 아닌 시트의 참조
			public List<World.BinaryFlyweight> AllowWorldList {
				get {
					// Same scheme, but each index is resolved through this table's own binary
					// container, so the entries are other worlds' binary records.
					if (AllowWorldIndexList.Count != allowWorldList.Count) {

						foreach (var idx in AllowWorldIndexList) {
							var code = World.Static.Instance.BinaryContainer.SearchIndex (idx);
							allowWorldList.Add (code);
						}
					}
					return allowWorldList;
				}
			}

			List<Place.Flyweight> placeList;

			/// placeIndex를 가지고 있는 Place의 리스트
			public List<Place.Flyweight> PlaceList {
				get {
					// Same lookup as the sheet PlaceList, keyed on the Code string. Deserialize
					// does not set Code, so it must hold a value before this is read.
					if (placeList == null) {
						Place.Static.Instance.WorldPlaceList.TryGetValue (Code, out placeList);
						if (placeList == null) {
							placeList = new List<Place.Flyweight> ();
						}
					}
					return placeList;
				}
			}

			public TStarForce StarForce = new TStarForce ();
			public bool Tutorial;

			public class TEmigrater
			{
				/// <summary>
				/// Wraps the raw type text read from the stream.
				/// </summary>
				public StrategyType Type = default(StrategyType);
				public int MaxUser;
				public EType eType;

				public struct StrategyType
				{

					public string Type;

				}

				public enum EType
				{
					Unknown,
					MultiField,
					WaitRoom,
					EliteDungeon,
					ExpeditionDungeon,
					GuildAgit,
					MiniDungeon,
					PartyDungeon,
					QuestField,
					SingleDungeon,
					ExpeditionWaitRoom,
					ThemaWaitRoom,
					ThemaDungeon
				}

				/// <summary>
				/// Same text-to-EType mapping as Extend.GetType, used when a record is read back
				/// from binary.
				/// </summary>
				public static EType GetType (string type)
				{

					switch (type) {

					case    "MultiField"        :   return EType.MultiField;
					
					case    "WaitRoom"          :   return EType.WaitRoom;
					
					case    "EliteDungeon"      :   return EType.EliteDungeon;
					
					case    "ExpeditionDungeon" :   return EType.ExpeditionDungeon;
					
					case    "GuildAgit"         :   return EType.GuildAgit;
					
					case    "MiniDungeon"       :   return EType.MiniDungeon;
					
					case    "PartyDungeon"      :   return EType.PartyDungeon;
					
					case    "QuestField"        :   return EType.QuestField;
					
					case    "SingleDungeon"     :   return EType.SingleDungeon;

					case   "ExpeditionWaitRoom" :   return EType.ExpeditionWaitRoom;

					case   "ThemaWaitRoom"     :   return EType.ThemaWaitRoom;

					case   "ThemaDungeon"      :   return EType.ThemaDungeon;

					default                     :   return EType.Unknown;

					}

				}

				/// <summary>
				/// Writes the Type text, then MaxUser; Deserialize reads them in that order.
				/// </summary>
				public static void Serialize (World.Flyweight.TEmigrater flyweight, AWriter writer)
				{

					var Type = flyweight.Type.Text;
					var MaxUser = flyweight.MaxUser.Value;

					writer.Write (Type);
					writer.Write (MaxUser);

				}

				public static void Deserialize (World.BinaryFlyweight.TEmigrater flyweight, AReader reader)
				{

					string Type;
					reader.Read (out Type);

					int MaxUser;
					reader.Read (out MaxUser);

					flyweight.Type.Type = Type;
					// eType is not stored in the stream. It is rebuilt from the text, so text with
					// no case here comes back as Unknown.
					flyweight.eType = GetType (Type);
					flyweight.MaxUser = MaxUser;

				}
			}

			public class TStarForce
			{
				/// <summary>
				/// True when the sheet row had no StarForce. In that case nothing else was stored,
				/// and the other fields keep their zero defaults.
				/// </summary>
				public bool Null;
				public int Count;
				public int RecommendationLevel;
				public bool IsConnectStarForce;
				public int RespawnTimeLength;
				/// <summary>
				/// Row index of the linked world; 0 when the row had none.
				/// </summary>
				private ushort ConnectWorldCodeIndex;
				private World.BinaryFlyweight connectWorldCode;

				public World.BinaryFlyweight ConnectWorldCode {
					get {

						if (connectWorldCode == null) {
							// Resolved by index; a null result is not kept, so the search repeats.
							connectWorldCode = World.Static.Instance.BinaryContainer.SearchIndex (ConnectWorldCodeIndex);
						}

						return connectWorldCode;	
					}
				}


				public static void Serialize (World.Flyweight.TStarForce flyweight, AWriter writer)
				{

					// The flag is written first. When it is set, it is the only value written, so
					// a missing StarForce takes a single bool in the stream.
					var Null=flyweight.Null;

					writer.Write(Null);

					if (Null==true) {

						return;		
					}

					var Count = flyweight.Count.Value;
					var RecommendationLevel = flyweight.RecommendationLevel.Value;
					var IsConnectStarForce = flyweight.IsConnectStarForce.Value;
					var RespawnTimeLength = flyweight.RespawnTimeLength.Value;
					// Stores the linked world's row index rather than its code, and 0 when the
					// reference resolves to no row.
					var ConnectWorldCodeIndex = flyweight.connectWorldCode.Flyweight == null ? (ushort)0 : flyweight.connectWorldCode.Flyweight.Index.Value;

					writer.Write (Count);
					writer.Write (RecommendationLevel);
					writer.Write (IsConnectStarForce);
					writer.Write (RespawnTimeLength);
					writer.Write (ConnectWorldCodeIndex);

				}

				public static void Deserialize (World.BinaryFlyweight.TStarForce flyweight, AReader reader)
				{

					bool Null;
					reader.Read (out Null);

					flyweight.Null=Null;

					// Stops after the flag, matching Serialize, because the remaining fields were
					// never written.
					if (flyweight.Null==true) {

						return;
					}
					int Count;
					reader.Read (out Count);

					int RecommendationLevel;
					reader.Read (out RecommendationLevel);

					bool IsConnectStarForce;
					reader.Read (out IsConnectStarForce);

					int RespawnTimeLength;
					reader.Read (out RespawnTimeLength);

					ushort ConnectWorldCodeIndex;
					reader.Read (out ConnectWorldCodeIndex);

					flyweight.Count = Count;
					flyweight.RecommendationLevel = RecommendationLevel;
					flyweight.IsConnectStarForce = IsConnectStarForce;
					flyweight.RespawnTimeLength = RespawnTimeLength;
					flyweight.ConnectWorldCodeIndex = ConnectWorldCodeIndex;

				}
			}

			/// <summary>
			/// Writes one world in this order: BattleRule code, CashRevive index, seven scalars,
			/// Emigrater, StarForce, then four lists (outgoing warps, incoming warps, allowed
			/// worlds, arrange handles). Each list is an int count followed by that many indices.
			/// Code and Index are not written by this method.
			/// </summary>
			public static void Serialize (World.Flyweight flyweight, AWriter writer)
			{

				var BattleRuleCode = flyweight.BattleRule.Value;
				// 0 stands for no CashRevive, matching the CashReviceIndex default on the reading
				// side.
				ushort CashReviceIndex = flyweight.CashRevive.Flyweight==null?(ushort)0:flyweight.CashRevive.Flyweight.Index.Value;
				var ReviveCount = flyweight.ReviveCount.Value;
				var EnableControl = flyweight.EnableControl.Value;
				var UnlimitAutoPlay = flyweight.UnlimitAutoPlay.Value;
				var RequiredLevel = flyweight.RequiredLevel.Value;
				var CanUseNavigation = flyweight.CanUseNavigation.Value;
				var CanUseItemTeleport = flyweight.CanUseItemTeleport.Value;
				var Tutorial = flyweight.Tutorial.Value;

				writer.Write (BattleRuleCode);
				writer.Write (CashReviceIndex);
				writer.Write (ReviveCount);
				writer.Write (EnableControl);
				writer.Write (UnlimitAutoPlay);
				writer.Write (RequiredLevel);
				writer.Write (CanUseNavigation);
				writer.Write (CanUseItemTeleport);
				writer.Write (Tutorial);

				TEmigrater.Serialize (flyweight.Emigrater, writer);

				TStarForce.Serialize (flyweight.StarForce, writer);

				// Each list is prefixed with its count. For example, two warps with indices 3 and
				// 7 write 2, then 3, then 7.
				var WarpCount = flyweight.WarpList.Count;
				writer.Write (WarpCount);

				foreach (var warp in flyweight.WarpList) {
					var WarpIndex = warp.Index.Value;
					writer.Write (WarpIndex);
				}

				var WarpInCount = flyweight.WarpList_In.Count;
				writer.Write (WarpInCount);

				foreach (var warp in flyweight.WarpList_In) {
					var WarpIndex = warp.Index.Value;
					writer.Write (WarpIndex);
				}

				var AllowWorldCount = flyweight.AllowWorldList.Count;
				writer.Write (AllowWorldCount);

				foreach (var allowWorld in flyweight.AllowWorldList) {
					var AllowWorldIndex = allowWorld.Index.Value;
					writer.Write (AllowWorldIndex);
				}

				var ArrangeCount = flyweight.ArrangeList.Count;
				writer.Write (ArrangeCount);

				foreach (var arrange in flyweight.ArrangeList) {
					// Arranges are referenced by HandleIndex. Deserialize reads these into
					// ArrangeIndexList, and ArrangeList resolves them through Arrange's binary
					// container.
					var ArrangeIndex = arrange.HandleIndex;
					writer.Write (ArrangeIndex);
				}
			}


			/// <summary>
			/// Filled only by Deserialize and read only by ArrangeList.
			/// </summary>
			List<ushort> ArrangeIndexList = new List<ushort> ();
			List<Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight> arrangeList = new List<Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight> ();

			public List<Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight> ArrangeList {
				get {

					// Whenever the counts differ, the list is cleared and rebuilt in index order.
					// Any null lookup result is added and counted.
					if (arrangeList.Count != ArrangeIndexList.Count) {

						arrangeList.Clear ();

						foreach (var idx in ArrangeIndexList) {
							arrangeList.Add (Logic.NTable.NFlyweight.NDummy.Arrange.Static.Instance.BinaryContainer.SearchIndex (idx));
						}
					}

					return arrangeList;
				}
			}

			WorldGroup.Flyweight worldGroup;

			public WorldGroup.Flyweight WorldGroup {

				get {

					// Same retry-on-miss lookup as the sheet row's WorldGroup, keyed on the Code
					// string.
					if (worldGroup == null) {
						Logic.NTable.NFlyweight.NWorld.WorldGroup.Static.Instance.WorldGroupTree.TryGetValue (Code, out worldGroup);
					}

					return worldGroup;	
				}
			}

			/// <summary>
			/// Reads fields in exactly the order Serialize writes them; changing one without the
			/// other misreads every later field. Indices are appended to the existing lists, so
			/// reading into a record that already holds data would add to its lists.
			/// </summary>
			public static void Deserialize (World.BinaryFlyweight flyweight, AReader reader)
			{

				string BattleRuleCode;
				reader.Read (out BattleRuleCode);

				ushort CashReviceIndex;
				reader.Read (out CashReviceIndex);

				int ReviveCount;
				reader.Read (out ReviveCount);

				bool EnableControl;
				reader.Read (out EnableControl);

				bool UnlimitAutoPlay;
				reader.Read (out UnlimitAutoPlay);

				int RequiredLevel;
				reader.Read (out RequiredLevel);

				bool CanUseNavigation;
				reader.Read (out CanUseNavigation);

				bool CanUseItemTeleport;
				reader.Read (out CanUseItemTeleport);

				bool Tutorial;
				reader.Read (out Tutorial);

				flyweight.BattleRuleCode = BattleRuleCode;
				flyweight.CashReviceIndex = CashReviceIndex;
				flyweight.ReviveCount = ReviveCount;
				flyweight.EnableControl = EnableControl;
				flyweight.UnlimitAutoPlay = UnlimitAutoPlay;
				flyweight.RequiredLevel = RequiredLevel;
				flyweight.CanUseNavigation = CanUseNavigation;
				flyweight.CanUseItemTeleport = CanUseItemTeleport;
				flyweight.Tutorial = Tutorial;

				TEmigrater.Deserialize (flyweight.Emigrater, reader);

				TStarForce.Deserialize (flyweight.StarForce, reader);

				int WarpCount;
				reader.Read (out WarpCount);
				// Each count drives its loop. A count of 0 reads no indices and leaves that list
				// empty.
				for (int i = 0; i < WarpCount; i++) {
					ushort WarpIndex;
					reader.Read (out WarpIndex);
					flyweight.WarpIndexList.Add (WarpIndex);
				}

				int WarpInCount;
				reader.Read (out WarpInCount);
				for (int i = 0; i < WarpInCount; i++) {
					ushort WarpIndex;
					reader.Read (out WarpIndex);
					flyweight.WarpInIndexList.Add (WarpIndex);
				}

				int AllowWorldCount;
				reader.Read (out AllowWorldCount);
				for (int i = 0; i < AllowWorldCount; i++) {
					ushort AllowWorldIndex;
					reader.Read (out AllowWorldIndex);
					flyweight.AllowWorldIndexList.Add (AllowWorldIndex);
				}

				int ArrangeCount;
				reader.Read (out ArrangeCount);
				for (int i = 0; i < ArrangeCount; i++) {
					ushort ArrangeIndex;
					reader.Read (out ArrangeIndex);
					flyweight.ArrangeIndexList.Add (ArrangeIndex);
				}
			}
		}

		public class Serializer:ISerializer
		{

			#region ISerializer implementation

			public void Serialize (AWriter writer)
			{
			}

			public void Deserialize (AReader reader)
			{
			}

			#endregion

			#region ISerializer implementation

			public void Link ()
			{
			}

			public void Validate ()
			{
			}

			#endregion
		}

		/// static
		public class Static : Facade<Flyweight>
		{
			/// <summary>
			/// Created on first use of Static. Its constructor fills the register before any row's
			/// TEmigrater reads it.
			/// </summary>
			private static readonly Static instance = new Static ();

			public static Static Instance {
				get{ return instance; }
			}

			public Register EmigraterRegister = new Register ();

			public Static () : base (new Extend ())
			{
				
				// The names a row's Emigrater Type can refer to through its StrategyRef.
				EmigraterRegister.Regist ("MultiField");
				EmigraterRegister.Regist ("PartyDungeon");
				EmigraterRegister.Regist ("SingleDungeon");
				EmigraterRegister.Regist ("SingleField");
				EmigraterRegister.Regist ("WaitRoom");
				EmigraterRegister.Regist ("EliteDungeon");
				EmigraterRegister.Regist ("GuildAgit");
				EmigraterRegister.Regist ("QuestField");
				EmigraterRegister.Regist ("TutorialField");
				EmigraterRegister.Regist ("ExpeditionWaitRoom");
				EmigraterRegister.Regist ("ThemaWaitRoom");
				EmigraterRegister.Regist ("ThemaDungeon");

				DefaultStrategy = new TDefaultStrategy ();

				BinaryContainer = new CodeIndexContainer ();

				SetSerializer (new Serializer ());
			}

			public TDefaultStrategy DefaultStrategy {
				get;
				private set;
			}
			public CodeIndexContainer BinaryContainer {
				get;
				private set;
			}

			/// <summary>
			/// Holds no data of its own. Each lookup goes to ClientLogic's World binary container
			/// and returns the Logic record of the match, or null when there is none.
			/// </summary>
			public class CodeIndexContainer
			{
				#region define function

				public BinaryFlyweight SearchIndex (int index)
				{
					// The cast keeps only the low 16 bits; for example, 65537 looks up index 1.
					return SearchIndex ((ushort)index);
				}

				public BinaryFlyweight SearchIndex (ushort index)
				{

					var clientLogic = ClientLogic.Table.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex (index);

					if (clientLogic == null) {
						return null;
					}

					return clientLogic.Logic;
				}

				public BinaryFlyweight SearchCode (string code)
				{

					var clientLogic = ClientLogic.Table.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchCode (code);
					
					if (clientLogic == null) {
						return null;
					}

					return clientLogic.Logic;
				}

				#endregion

			}

			/// default strategy
			public class TDefaultStrategy : IStrategy
			{
				#region IStrategy implementation

				/// <summary>
				/// The strategy type reported as "Default".
				/// </summary>
				public string Type {
					get{ return "Default"; }
				}

				#endregion
			}
		}
	}
}
