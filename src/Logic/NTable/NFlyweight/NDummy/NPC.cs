/*
 * Defines an NPC table entry in two forms: an editable Flyweight tree of named, typed fields, and
 * a compact BinaryFlyweight copy that is written and read as a flat binary stream.
 * BinaryFlyweight.Serialize reads values from an NPC.Flyweight and writes them; Deserialize reads
 * the same sequence back into a BinaryFlyweight. Each level, and each of the six sub-parts, starts
 * with a Null flag, and its other values are written only when that flag is false. References to
 * other tables travel as integer row indexes and are turned back into objects through those
 * tables' static containers. Serialize and Deserialize must keep exactly the same order of values.
 */
namespace Logic.NTable.NFlyweight.NDummy
{
	public class NPC
	{
		/// <summary>
		/// Editable form of an NPC entry. Every field is a child node that receives this instance
		/// as its parent, so the base class can reach them by the names passed in.
		/// </summary>
		public class Flyweight : Swift.Infra.NFlyweight.SubFlyweight
		{
			/// <summary>
			/// Created empty in the constructor and exposed only through a getter; no code here
			/// adds to it, and the binary methods neither write nor read it.
			/// </summary>
			private System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.Flyweight> questActiveList;

			public System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.Flyweight> QuestActiveList
			{
				get { return this.questActiveList; }
			}
			/// <summary>
			/// Not part of the binary layout: Serialize never writes it.
			/// </summary>
			public System.Collections.Generic.List<Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight> TransferList = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight>();
			public Flyweight.ShopSub Shop = null;
			/// <summary>
			/// CodeRef fields point at a row of another table; Serialize stores the referenced
			/// row's Index, or 0 when nothing is referenced.
			/// </summary>
			public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NWorld.Place.Flyweight> GoldLeafGate = null;
			public Swift.Infra.NFlyweight.Bool Storage = null;
			public Swift.Infra.NFlyweight.Bool Upgrade = null;
			public Swift.Infra.NFlyweight.Bool EliteDungeon = null;
			public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NWorld.Place.Flyweight> GuildAgit = null;
			public Swift.Infra.NFlyweight.Bool GuildSeal = null;
			public Swift.Infra.NFlyweight.Bool GuildGuardian = null;
			public Swift.Infra.NFlyweight.Bool GuildBanquet = null;
			public Flyweight.LockRotationSub LockRotation = null;
			public Flyweight.QuestHiddenSub QuestHidden = null;
			public Flyweight.BeautyShopSub BeautyShop = null;
			public Flyweight.BeautyShopGateSub BeautyShopGate = null;
			public Swift.Infra.NFlyweight.Bool ExpeditionOpen = null;
			public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NWorld.Expedition.Flyweight> Expedition = null;
			public Swift.Infra.NFlyweight.Bool MiniDungeonOpen = null;
			public Swift.Infra.NFlyweight.Bool Auction = null;
			public Flyweight.RuneSub Rune = null;
			public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NStore.Store.Flyweight> Store = null;
            /// <summary>
            /// Builds every child first and only then sets its options, so each SetNullable or
            /// SetDefault call acts on an object that already exists.
            /// </summary>
            public Flyweight(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
			{
                this.Shop = new NPC.Flyweight.ShopSub("Shop", this);
                this.GoldLeafGate = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NWorld.Place.Flyweight>("GoldLeafGate", this);
                this.Storage = new Swift.Infra.NFlyweight.Bool("Storage", this);
                this.Upgrade = new Swift.Infra.NFlyweight.Bool("Upgrade", this);
                this.EliteDungeon = new Swift.Infra.NFlyweight.Bool("EliteDungeon", this);
                this.GuildAgit = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NWorld.Place.Flyweight>("GuildAgit", this);
                this.GuildSeal = new Swift.Infra.NFlyweight.Bool("GuildSeal", this);
                this.GuildGuardian = new Swift.Infra.NFlyweight.Bool("GuildGuardian", this);
                this.GuildBanquet = new Swift.Infra.NFlyweight.Bool("GuildBanquet", this);
                this.LockRotation = new NPC.Flyweight.LockRotationSub("LockRotation", this);
                this.QuestHidden = new NPC.Flyweight.QuestHiddenSub("QuestHidden", this);
                this.BeautyShop = new NPC.Flyweight.BeautyShopSub("BeautyShop", this);
                this.BeautyShopGate = new NPC.Flyweight.BeautyShopGateSub("BeautyShopGate", this);
                this.ExpeditionOpen = new Swift.Infra.NFlyweight.Bool("ExpeditionOpen", this);
                this.Expedition = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NWorld.Expedition.Flyweight>("Expedition", this);
                this.MiniDungeonOpen = new Swift.Infra.NFlyweight.Bool("MiniDungeonOpen", this);
                this.Auction = new Swift.Infra.NFlyweight.Bool("Auction", this);
                this.Rune = new NPC.Flyweight.RuneSub("Rune", this);
                this.Store = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NStore.Store.Flyweight>("Store", this);
                // Sub-parts and table references are marked nullable, while flags default to
                // false; RuneSub sets its own inner defaults in the same way.
                this.Shop.SetNullable();
                this.GoldLeafGate.SetNullable();
                this.Storage.SetDefault(false);
                this.Upgrade.SetDefault(false);
                this.EliteDungeon.SetDefault(false);
                this.GuildAgit.SetNullable();
                this.GuildSeal.SetDefault(false);
                this.GuildGuardian.SetDefault(false);
                this.GuildBanquet.SetDefault(false);
                this.LockRotation.SetNullable();
                this.QuestHidden.SetNullable();
                this.BeautyShop.SetNullable();
                this.BeautyShopGate.SetNullable();
                this.ExpeditionOpen.SetDefault(false);
                this.Expedition.SetNullable();
                this.MiniDungeonOpen.SetDefault(false);
                this.Auction.SetDefault(false);
                this.Rune.SetNullable();
                this.Store.SetNullable();
				this.questActiveList = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.Flyweight>();
			}
			/// <summary>
			/// Links the Expiration reference of Shop and BeautyShop to the expiration container of
			/// the matching static table. A part whose Null is set is skipped, so an NPC without a
			/// shop never touches ShopList. The static containers must already be loaded when this
			/// runs.
			/// </summary>
			public void OnAfterLink(Logic.NTable.NFlyweight.NDummy.Dummy.Flyweight owner) {
				if (false == this.Shop.Null) {
                    this.Shop.Expiration.OnAfterLink(Logic.NTable.NFlyweight.NShop.ShopList.Static.Instance.ExpirationContainer);
				}
				if (false == this.BeautyShop.Null) {
                    this.BeautyShop.Expiration.OnAfterLink(Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Static.Instance.ExpirationContainer);
				}
			}
			/// <summary>
			/// Optional shop part whose only field is an Expiration reference; that reference is
			/// resolved later in OnAfterLink against ShopList's expiration container.
			/// </summary>
			public class ShopSub : Swift.Infra.NFlyweight.SubFlyweight
			{
				public Logic.NTable.NSubFlyweight.Expiration.Reference Expiration = null;
                public ShopSub(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
				{
                    this.Expiration = new Logic.NTable.NSubFlyweight.Expiration.Reference("Expiration", this);
				}
			}
			/// <summary>
			/// Same shape as ShopSub, but OnAfterLink resolves its Expiration against the
			/// BeautyShop table instead.
			/// </summary>
			public class BeautyShopSub : Swift.Infra.NFlyweight.SubFlyweight
			{
				public Logic.NTable.NSubFlyweight.Expiration.Reference Expiration = null;
                public BeautyShopSub(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
				{
                    this.Expiration = new Logic.NTable.NSubFlyweight.Expiration.Reference("Expiration", this);
				}
			}
			/// <summary>
			/// Holds a target Place reference and a popup text; on the binary side these become a
			/// Place object and a plain string.
			/// </summary>
			public class BeautyShopGateSub : Swift.Infra.NFlyweight.SubFlyweight
			{
				public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NWorld.Place.Flyweight> Gate = null;
				public Swift.Infra.NFlyweight.Text EnterPopupDesc = null;
                public BeautyShopGateSub(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
				{
                    this.Gate = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NWorld.Place.Flyweight>("Gate", this);
                    this.EnterPopupDesc = new Swift.Infra.NFlyweight.Text("EnterPopupDesc", this);
				}
			}
			public class LockRotationSub : Swift.Infra.NFlyweight.SubFlyweight
			{
				public Swift.Infra.NFlyweight.Bool Direction = null;
                public LockRotationSub(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
				{
                    this.Direction = new Swift.Infra.NFlyweight.Bool("Direction", this);
				}
			}
			public class QuestHiddenSub : Swift.Infra.NFlyweight.SubFlyweight
			{
				public Swift.Infra.NFlyweight.Bool DefaultHide = null;
                public QuestHiddenSub(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
				{
                    this.DefaultHide = new Swift.Infra.NFlyweight.Bool("DefaultHide", this);
				}
			}
			/// <summary>
			/// The two integers default to 0 and the flags to false, so a rune part with no
			/// explicit values serializes as zeros.
			/// </summary>
			public class RuneSub : Swift.Infra.NFlyweight.SubFlyweight
			{
				public Swift.Infra.NFlyweight.Bool IsRune = null;
				public Swift.Infra.NFlyweight.Integer Rate = null;
				public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.Buff.Flyweight> BuffCode = null;
				public Swift.Infra.NFlyweight.Integer TimeLength = null;
				public Swift.Infra.NFlyweight.Bool KillAllMonster = null;
                public RuneSub(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
				{
                    this.IsRune = new Swift.Infra.NFlyweight.Bool("IsRune", this);
                    this.Rate = new Swift.Infra.NFlyweight.Integer("Rate", this);
                    this.BuffCode = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.Buff.Flyweight>("BuffCode", this);
                    this.TimeLength = new Swift.Infra.NFlyweight.Integer("TimeLength", this);
                    this.KillAllMonster = new Swift.Infra.NFlyweight.Bool("KillAllMonster", this);
                    this.IsRune.SetDefault(false);
                    this.Rate.SetDefault(0);
                    this.BuffCode.SetNullable();
                    this.TimeLength.SetDefault(0);
                    this.KillAllMonster.SetDefault(false);
				}
			}
		}
		/// <summary>
		/// Compact form filled by Deserialize. Plain bools and resolved objects take the place of
		/// the typed nodes; field order here has no effect on the stream order.
		/// </summary>
		public class BinaryFlyweight
		{
			/// <summary>
			/// No code in the binary methods fills this list or TransferList.
			/// </summary>
			private System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> questActiveList = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();

			public System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> QuestActiveList
			{
				get { return this.questActiveList; }
			}
			public System.Collections.Generic.List<Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight> TransferList = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight>();
            /// <summary>
            /// Sub-parts are created up front so the sub Deserialize methods can fill them in
            /// place. When a part's Null flag is read as true, its fields keep these initial
            /// values.
            /// </summary>
            public NPC.BinaryFlyweight.ShopSub Shop = new NPC.BinaryFlyweight.ShopSub();
			public bool Storage = false;
			public bool Upgrade = false;
			public bool EliteDungeon = false;
			public Logic.NTable.NFlyweight.NWorld.Place.Flyweight GoldLeafGate = null;
			public bool GuildSeal = false;
			public bool GuildGuardian = false;
			public bool GuildBanquet = false;
			public NPC.BinaryFlyweight.LockRotationSub LockRotation = new NPC.BinaryFlyweight.LockRotationSub();
			public NPC.BinaryFlyweight.QuestHiddenSub QuestHidden = new NPC.BinaryFlyweight.QuestHiddenSub();
			public NPC.BinaryFlyweight.BeautyShopSub BeautyShop = new NPC.BinaryFlyweight.BeautyShopSub();
			public NPC.BinaryFlyweight.BeautyShopGateSub BeautyShopGate = new NPC.BinaryFlyweight.BeautyShopGateSub();
			public bool ExpeditionOpen = false;
			public Logic.NTable.NFlyweight.NWorld.Expedition.Flyweight Expedition = null;
			public bool MiniDungeonOpen = false;
			public bool Auction = false;
			public NPC.BinaryFlyweight.RuneSub Rune = new NPC.BinaryFlyweight.RuneSub();
			public Logic.NTable.NFlyweight.NStore.Store.Flyweight Store = null;
			/// <summary>
			/// Copied from the first bool in the stream. When it is true, Deserialize reads nothing
			/// else for this entry.
			/// </summary>
			public bool Null = false;
			public Logic.NTable.NFlyweight.NWorld.Place.Flyweight GuildAgit = null;
			/// <summary>
			/// Stream layout: Null flag; if false, nine bools (Storage through Auction), four int
			/// indexes (GoldLeafGate, GuildAgit, Expedition, Store), then the six sub-parts in the
			/// order Shop, LockRotation, BeautyShop, BeautyShopGate, QuestHidden, Rune.
			/// </summary>
			public static void Serialize(Logic.NTable.NFlyweight.NDummy.NPC.Flyweight flyweight, Swift.Infra.IO.AWriter writer) {
				var nullCheck = flyweight.Null;
				writer.Write(nullCheck);
				if (false == nullCheck) {
					var a0 = flyweight.Storage.Value;
					var a1 = flyweight.Upgrade.Value;
					var a2 = flyweight.EliteDungeon.Value;
					var a3 = flyweight.GuildSeal.Value;
					var a4 = flyweight.GuildGuardian.Value;
					var a5 = flyweight.GuildBanquet.Value;
					var a6 = flyweight.ExpeditionOpen.Value;
					var a7 = flyweight.MiniDungeonOpen.Value;
					var a8 = flyweight.Auction.Value;
					// An empty reference is written as 0. For example, a GoldLeafGate pointing at
					// the Place with Index 12 writes 12, and no gate writes 0.
					var a9 = flyweight.GoldLeafGate.Flyweight == null ? 0 : flyweight.GoldLeafGate.Flyweight.Index.Value;
					var a10 = flyweight.GuildAgit.Flyweight == null ? 0 : flyweight.GuildAgit.Flyweight.Index.Value;
					var a11 = flyweight.Expedition.Flyweight == null ? 0 : flyweight.Expedition.Flyweight.Index.Value;
					var a12 = flyweight.Store.Flyweight == null ? 0 : flyweight.Store.Flyweight.Index.Value;
					writer.Write(a0);
					writer.Write(a1);
					writer.Write(a2);
					writer.Write(a3);
					writer.Write(a4);
					writer.Write(a5);
					writer.Write(a6);
					writer.Write(a7);
					writer.Write(a8);
					writer.Write(a9);
					writer.Write(a10);
					writer.Write(a11);
					writer.Write(a12);
					// Each sub-part writes its own Null flag and then its fields. Deserialize
					// calls the sub-parts in this same order, so reordering either list breaks
					// every value that follows.
					NPC.BinaryFlyweight.ShopSub.Serialize(flyweight.Shop, writer);
					NPC.BinaryFlyweight.LockRotationSub.Serialize(flyweight.LockRotation, writer);
					NPC.BinaryFlyweight.BeautyShopSub.Serialize(flyweight.BeautyShop, writer);
					NPC.BinaryFlyweight.BeautyShopGateSub.Serialize(flyweight.BeautyShopGate, writer);
					NPC.BinaryFlyweight.QuestHiddenSub.Serialize(flyweight.QuestHidden, writer);
					NPC.BinaryFlyweight.RuneSub.Serialize(flyweight.Rune, writer);
				}
			}
			/// <summary>
			/// Mirrors Serialize value for value: each local is read in stream order and only then
			/// copied to its field. Reads run strictly in sequence, so one missing or extra read
			/// shifts every later value.
			/// </summary>
			public static void Deserialize(Logic.NTable.NFlyweight.NDummy.NPC.BinaryFlyweight flyweight, Swift.Infra.IO.AReader reader) {
				var nullCheck = false;
				reader.Read(out nullCheck);
				flyweight.Null = nullCheck;
				if (false == flyweight.Null) {
					var a0 = false;
					var a1 = false;
					var a2 = false;
					var a3 = false;
					var a4 = false;
					var a5 = false;
					var a6 = false;
					var a7 = false;
					var a8 = false;
					var a9 = 0;
					var a10 = 0;
					var a11 = 0;
					var a12 = 0;
					reader.Read(out a0);
					reader.Read(out a1);
					reader.Read(out a2);
					reader.Read(out a3);
					reader.Read(out a4);
					reader.Read(out a5);
					reader.Read(out a6);
					reader.Read(out a7);
					reader.Read(out a8);
					reader.Read(out a9);
					reader.Read(out a10);
					reader.Read(out a11);
					reader.Read(out a12);
					flyweight.Storage = a0;
					flyweight.Upgrade = a1;
					flyweight.EliteDungeon = a2;
					flyweight.GuildSeal = a3;
					flyweight.GuildGuardian = a4;
					flyweight.GuildBanquet = a5;
					flyweight.ExpeditionOpen = a6;
					flyweight.MiniDungeonOpen = a7;
					flyweight.Auction = a8;
					// Indexes are turned back into objects through the static Place, Expedition
					// and Store containers, so those tables must be loaded before NPC data is
					// read. The index is passed as read, including 0.
					flyweight.GoldLeafGate = Logic.NTable.NFlyweight.NWorld.Place.Static.Instance.Container.SearchIndex(a9);
					flyweight.GuildAgit = Logic.NTable.NFlyweight.NWorld.Place.Static.Instance.Container.SearchIndex(a10);
					flyweight.Expedition = Logic.NTable.NFlyweight.NWorld.Expedition.Static.Instance.Container.SearchIndex(a11);
					flyweight.Store = Logic.NTable.NFlyweight.NStore.Store.Static.Instance.Container.SearchIndex(a12);
					// Fills the pre-created sub-objects in place, in the same order Serialize
					// wrote them.
					NPC.BinaryFlyweight.ShopSub.Deserialize(flyweight.Shop, reader);
					NPC.BinaryFlyweight.LockRotationSub.Deserialize(flyweight.LockRotation, reader);
					NPC.BinaryFlyweight.BeautyShopSub.Deserialize(flyweight.BeautyShop, reader);
					NPC.BinaryFlyweight.BeautyShopGateSub.Deserialize(flyweight.BeautyShopGate, reader);
					NPC.BinaryFlyweight.QuestHiddenSub.Deserialize(flyweight.QuestHidden, reader);
					NPC.BinaryFlyweight.RuneSub.Deserialize(flyweight.Rune, reader);
				}
			}
			/// <summary>
			/// Binary shop part. It keeps the Expiration code as a reference into ShopList's
			/// expiration container rather than as a direct object.
			/// </summary>
			public class ShopSub
			{
				public bool Null = false;
				/// <summary>
				/// Resolves through the stored reference each time it is read; the `as` cast yields
				/// null if the resolved object is not a ShopList.Flyweight.
				/// </summary>
				public Logic.NTable.NFlyweight.NShop.ShopList.Flyweight Flyweight {
                    get { return this.expirationRef.GetAbstract() as Logic.NTable.NFlyweight.NShop.ShopList.Flyweight; }
				}
                private Logic.NTable.NSubFlyweight.Expiration.BinaryReference expirationRef = null;
				/// <summary>
				/// Writes the Null flag, then one string: the Expiration code, or an empty string
				/// when the Expiration itself is null.
				/// </summary>
				public static void Serialize(Logic.NTable.NFlyweight.NDummy.NPC.Flyweight.ShopSub flyweight, Swift.Infra.IO.AWriter writer) {
					var nullCheck = flyweight.Null;
					writer.Write(nullCheck);
					if (false == nullCheck) {
                        var a0 = string.Empty;
						if (false == flyweight.Expiration.Null) {
                            a0 = flyweight.Expiration.Code.Value;
						}
                        writer.Write(a0);
					}
				}
				/// <summary>
				/// An empty or null code string leaves expirationRef unset. Only a non-empty code
				/// builds a BinaryReference bound to ShopList's expiration container.
				/// </summary>
				public static void Deserialize(Logic.NTable.NFlyweight.NDummy.NPC.BinaryFlyweight.ShopSub flyweight, Swift.Infra.IO.AReader reader) {
					var nullCheck = false;
					reader.Read(out nullCheck);
					flyweight.Null = nullCheck;
					if (false == flyweight.Null) {
                        var a0 = string.Empty;
                        reader.Read(out a0);
                        if (false == string.IsNullOrEmpty(a0))
                            flyweight.expirationRef = new Logic.NTable.NSubFlyweight.Expiration.BinaryReference(Logic.NTable.NFlyweight.NShop.ShopList.Static.Instance.ExpirationContainer, a0);
					}
				}
			}
			/// <summary>
			/// Same pattern as ShopSub, but bound to the BeautyShop table's expiration container.
			/// </summary>
			public class BeautyShopSub
			{
				public bool Null = false;
				/// <summary>
				/// Same lookup as ShopSub.Flyweight, cast to the BeautyShop type.
				/// </summary>
				public Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight Flyweight {
                    get { return this.expirationRef.GetAbstract() as Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight; }
				}
                private Logic.NTable.NSubFlyweight.Expiration.BinaryReference expirationRef = null;
				public static void Serialize(Logic.NTable.NFlyweight.NDummy.NPC.Flyweight.BeautyShopSub flyweight, Swift.Infra.IO.AWriter writer) {
					var nullCheck = flyweight.Null;
					writer.Write(nullCheck);
					if (false == nullCheck) {
                        var a0 = string.Empty;
						if (false == flyweight.Expiration.Null) {
                            a0 = flyweight.Expiration.Code.Value;
						}
                        writer.Write(a0);
					}
				}
				public static void Deserialize(Logic.NTable.NFlyweight.NDummy.NPC.BinaryFlyweight.BeautyShopSub flyweight, Swift.Infra.IO.AReader reader) {
					var nullCheck = false;
					reader.Read(out nullCheck);
					flyweight.Null = nullCheck;
					if (false == flyweight.Null) {
                        var a0 = string.Empty;
                        reader.Read(out a0);
                        if (false == string.IsNullOrEmpty(a0))
                            flyweight.expirationRef = new Logic.NTable.NSubFlyweight.Expiration.BinaryReference(Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Static.Instance.ExpirationContainer, a0);
					}
				}
			}
			/// <summary>
			/// Binary gate part: the popup text as a string and the Gate Place resolved from its
			/// written index.
			/// </summary>
			public class BeautyShopGateSub
			{
				public bool Null = false;
				public string EnterPopupDesc = null;
				public Logic.NTable.NFlyweight.NWorld.Place.Flyweight Gate = null;
				public static void Serialize(Logic.NTable.NFlyweight.NDummy.NPC.Flyweight.BeautyShopGateSub flyweight, Swift.Infra.IO.AWriter writer) {
					var nullCheck = flyweight.Null;
					writer.Write(nullCheck);
					if (false == nullCheck) {
						// Writes the text first and then the Place index (0 when Gate is empty);
						// Deserialize reads them in that order.
						var a0 = flyweight.EnterPopupDesc.Value;
						var a1 = flyweight.Gate.Flyweight == null ? 0 : flyweight.Gate.Flyweight.Index.Value;
						writer.Write(a0);
						writer.Write(a1);
					}
				}
				public static void Deserialize(Logic.NTable.NFlyweight.NDummy.NPC.BinaryFlyweight.BeautyShopGateSub flyweight, Swift.Infra.IO.AReader reader) {
					var nullCheck = false;
					reader.Read(out nullCheck);
					flyweight.Null = nullCheck;
					if (false == flyweight.Null) {
						var a0 = string.Empty;
						var a1 = 0;
						reader.Read(out a0);
						reader.Read(out a1);
						flyweight.EnterPopupDesc = a0;
						// Resolves the index through the Place container, as the top-level
						// GoldLeafGate and GuildAgit do.
						flyweight.Gate = Logic.NTable.NFlyweight.NWorld.Place.Static.Instance.Container.SearchIndex(a1);
					}
				}
			}
			/// <summary>
			/// Only DefaultHide is part of the stream; Serialize and Deserialize here do not touch
			/// the six lists.
			/// </summary>
			public class QuestHiddenSub
			{
				public bool Null = false;
				public bool DefaultHide = false;
				/// <summary>
				/// Created empty; no code here fills them.
				/// </summary>
				public System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> ActiveShowList = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();
				public System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> PassiveShowList = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();
				public System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> ActiveHideList = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();
				public System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> PassiveHideList = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();
				public System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> EventShowList = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();
				public System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> EventHideList = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();
				public static void Serialize(Logic.NTable.NFlyweight.NDummy.NPC.Flyweight.QuestHiddenSub flyweight, Swift.Infra.IO.AWriter writer) {
					var nullCheck = flyweight.Null;
					writer.Write(nullCheck);
					if (false == nullCheck) {
						var a0 = flyweight.DefaultHide.Value;
						writer.Write(a0);
					}
				}
				public static void Deserialize(Logic.NTable.NFlyweight.NDummy.NPC.BinaryFlyweight.QuestHiddenSub flyweight, Swift.Infra.IO.AReader reader) {
					var nullCheck = false;
					reader.Read(out nullCheck);
					flyweight.Null = nullCheck;
					if (false == flyweight.Null) {
						var a0 = false;
						reader.Read(out a0);
						flyweight.DefaultHide = a0;
					}
				}
			}
			/// <summary>
			/// Binary rotation-lock part: the Null flag plus one Direction bool.
			/// </summary>
			public class LockRotationSub
			{
				public bool Null = false;
				public bool Direction = false;
				public static void Serialize(Logic.NTable.NFlyweight.NDummy.NPC.Flyweight.LockRotationSub flyweight, Swift.Infra.IO.AWriter writer) {
					var nullCheck = flyweight.Null;
					writer.Write(nullCheck);
					if (false == nullCheck) {
						var a0 = flyweight.Direction.Value;
						writer.Write(a0);
					}
				}
				public static void Deserialize(Logic.NTable.NFlyweight.NDummy.NPC.BinaryFlyweight.LockRotationSub flyweight, Swift.Infra.IO.AReader reader) {
					var nullCheck = false;
					reader.Read(out nullCheck);
					flyweight.Null = nullCheck;
					if (false == flyweight.Null) {
						bool a0 = false;
						reader.Read(out a0);
						flyweight.Direction = a0;
					}
				}
			}
			/// <summary>
			/// Binary rune part. The buff is stored as a 16-bit index and resolved to an object
			/// only when BuffCode is first read.
			/// </summary>
			public class RuneSub
			{
				public bool Null = false;
				public bool IsRune = false;
				public int Rate = 0;
                /// <summary>
                /// Raw buff row index as read from the stream; 0 when Serialize found no buff
                /// reference.
                /// </summary>
                public ushort buffIndex = 0;
                private Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight buffCode = null;
				/// <summary>
				/// Looks up the buff in the Buff table's BinaryContainer by buffIndex on first
				/// access and caches the result. A null result is not cached, so the lookup runs
				/// again on the next read.
				/// </summary>
				public Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight BuffCode {
					get {
                        if (this.buffCode == null)
                            this.buffCode = Logic.NTable.NFlyweight.NBattle.Buff.Static.Instance.BinaryContainer.SearchIndex(buffIndex);
                        return this.buffCode;
					}
				}
				public int TimeLength = 0;
				public bool KillAllMonster = false;
				public static void Serialize(Logic.NTable.NFlyweight.NDummy.NPC.Flyweight.RuneSub flyweight, Swift.Infra.IO.AWriter writer) {
					var nullCheck = flyweight.Null;
					writer.Write(nullCheck);
					if (false == nullCheck) {
						var a0 = flyweight.IsRune.Value;
						var a1 = flyweight.Rate.Value;
                        // The Buff Index is narrowed to ushort, so the stream holds 2 bytes' worth
                        // of value. In an unchecked context, an index of 70000 would be written as
                        // 4464.
                        var a2 = flyweight.BuffCode.Flyweight == null ? (ushort)0 : (ushort)flyweight.BuffCode.Flyweight.Index.Value;
						var a3 = flyweight.TimeLength.Value;
						var a4 = flyweight.KillAllMonster.Value;
						writer.Write(a0);
						writer.Write(a1);
						writer.Write(a2);
						writer.Write(a3);
						writer.Write(a4);
					}
				}
				/// <summary>
				/// Stream order is IsRune, Rate, buff index, TimeLength, KillAllMonster. Locals
				/// keep their types, so a2 is read as ushort to match the write.
				/// </summary>
				public static void Deserialize(Logic.NTable.NFlyweight.NDummy.NPC.BinaryFlyweight.RuneSub flyweight, Swift.Infra.IO.AReader reader) {
					var nullCheck = false;
					reader.Read(out nullCheck);
					flyweight.Null = nullCheck;
					if (false == flyweight.Null) {
						var a0 = false;
						var a1 = 0;
						var a2 = (ushort)0;
						var a3 = 0;
						var a4 = false;
						reader.Read(out a0);
						reader.Read(out a1);
						reader.Read(out a2);
						reader.Read(out a3);
						reader.Read(out a4);
						flyweight.IsRune = a0;
						flyweight.Rate = a1;
						// Only the index is stored here; the cached buffCode is left as it is, and
						// BuffCode resolves it on demand.
						flyweight.buffIndex = a2;
						flyweight.TimeLength = a3;
						flyweight.KillAllMonster = a4;
					}
				}
			}
		}
	}
}
