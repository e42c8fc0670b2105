/*
 * Holds every UI control and gameplay helper of the in-game field scene, and builds the helpers
 * when constructed. The constructor parents cameras, fonts and root objects under the window's
 * game entity. It creates the scene helpers, starts loading five core UI controls through Loader,
 * and preloads the ItemInfoPopup asset. The load callbacks wire button handlers once each control
 * arrives. Most other control slots start null and are filled and cleared by outside code through
 * their setters. If the user's bag has a pending potential restore, the constructor finds the
 * item, applies the stored options and loads the revaluation choice popup; OnRelease later unloads
 * what the constructor always loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NGameObject.NObject.NField.NControl;
using NGameObject.NResource.NUI;
using NGameProcess.NField.NFunction.NResource.NUI;

#region Add System Tutorial
#endregion

namespace NGameObject.NObject
{
	/// <summary>
	/// Constructing a Field does more than allocate memory. It creates GameObjects under the
	/// window's game entity and starts asynchronous UI and asset loads, so each instance needs a
	/// matching OnRelease call to unload the Loader controls and the cached ItemInfoPopup asset.
	/// </summary>
	public class Field : NBase.NObject.IScene
	{
		/// <summary>
		/// The field initializer runs before the constructor body, so this Window already exists
		/// when the constructor reads window.Form to parent cameras, fonts and root objects under
		/// GameEntity and to hand UIEntity to World. Being readonly, one Window serves the whole
		/// lifetime of the Field.
		/// </summary>
		private readonly NBase.Window window = new NBase.Window();

		/// <summary>
		/// Read-only access to the window. The WarpLoader getter and LoadCompleteUI parent new
		/// objects under its game and UI entities.
		/// </summary>
		public NBase.Window Window { get { return window; } }

		#region NGameObject.NObject.NField.NControl.*
		/// <summary>
		/// Has no setter. It is assigned only in the constructor from Loader.Load, whose callback
		/// LoadCompleteMainInterface wires the HUD buttons, and OnRelease hands this same reference
		/// back to Loader.Unload.
		/// </summary>
		private MainInterface mainInterface = null;
		public NGameObject.NObject.NField.NControl.MainInterface MainInterface { get { return mainInterface; } }

		/// <summary>
		/// ItemShopCalc opens a long run of slots that share one pattern: a private field
		/// initialised to null plus a property with a plain getter and setter. The constructor
		/// leaves these alone and OnRelease does not clear them, so each holds whatever was last
		/// assigned and reads null until then; read it with a null check.
		/// </summary>
		private NGameObject.NObject.NField.NControl.ItemShopCalc itemShopCalc = null;
		public NGameObject.NObject.NField.NControl.ItemShopCalc ItemShopCalc { get { return itemShopCalc; } set { itemShopCalc = value; } }

		private NGameObject.NObject.NField.NControl.Skill skillMenu = null;
		public NGameObject.NObject.NField.NControl.Skill SkillMenu { get { return skillMenu; } set { skillMenu = value; } }

		private NGameObject.NObject.NField.NControl.SkillPopup skillPopup = null;
		public NGameObject.NObject.NField.NControl.SkillPopup SkillPopup { get { return skillPopup; } set { skillPopup = value; } }

		/// <summary>
		/// Unlike most slots, chat is filled by the constructor through Loader.Load with the chat
		/// function's LoadComplete callback. OnRelease unloads whatever chat holds at release time,
		/// so assigning another control through this setter changes which object gets unloaded.
		/// </summary>
		private NGameObject.NObject.NField.NControl.Chat chat = null;
		public NGameObject.NObject.NField.NControl.Chat Chat { get { return chat; } set { chat = value; } }

		private NGameObject.NObject.NField.NControl.UserList userList = null;
		public NGameObject.NObject.NField.NControl.UserList UserList { get { return userList; } set { userList = value; } }

		private FriendFollowResult friendFollowResult = null;
		public NGameObject.NObject.NField.NControl.FriendFollowResult FriendFollowResult { get { return friendFollowResult; } set { friendFollowResult = value; } }

		private NGameObject.NObject.NField.NControl.StoragePopup storagePopup = null;
		public NGameObject.NObject.NField.NControl.StoragePopup StoragePopup { get { return storagePopup; } set { storagePopup = value; } }

		private NGameObject.NObject.NField.NControl.Stat stat = null;
		public NGameObject.NObject.NField.NControl.Stat Stat { get { return stat; } set { stat = value; } }

		/// <summary>
		/// Shop, GoldLeafShop, EventCoinShop, GoldApplePieceShop and the two GoldLeafShop popups
		/// below are independent slots. Setting one never touches another, and neither the
		/// constructor nor OnRelease writes to any of them.
		/// </summary>
		private NGameObject.NObject.NField.NControl.Shop shop = null;
		public NGameObject.NObject.NField.NControl.Shop Shop { get { return shop; } set { shop = value; } }

		private NGameObject.NObject.NField.NControl.GoldLeafShop goldLeafShop = null;
		public NGameObject.NObject.NField.NControl.GoldLeafShop GoldLeafShop { get { return goldLeafShop; } set { goldLeafShop = value; } }

		private EventCoinShop eventCoinShop = null;
		public EventCoinShop EventCoinShop { get { return eventCoinShop; } set { eventCoinShop = value; } }

		private NGameObject.NObject.NField.NControl.GoldApplePieceShop goldApplePieceShop = null;
		public NGameObject.NObject.NField.NControl.GoldApplePieceShop GoldApplePieceShop { get { return goldApplePieceShop; } set { goldApplePieceShop = value; } }

		private NGameObject.NObject.NField.NControl.GoldLeafShopBuyPopup goldLeafShopBuyPopup = null;
		public NGameObject.NObject.NField.NControl.GoldLeafShopBuyPopup GoldLeafShopBuyPopup { get { return goldLeafShopBuyPopup; } set { goldLeafShopBuyPopup = value; } }

		private NGameObject.NObject.NField.NControl.GoldLeafShopEnterPopup goldLeafShopEnterPopup = null;
		public NGameObject.NObject.NField.NControl.GoldLeafShopEnterPopup GoldLeafShopEnterPopup { get { return goldLeafShopEnterPopup; } set { goldLeafShopEnterPopup = value; } }

		/// <summary>
		/// Suit, Storage and Bag are UI slots only. The restore path in the constructor reads suit
		/// and bag data from Logic.Static.Entity.User, not from these controls.
		/// </summary>
		private NGameObject.NObject.NField.NControl.Suit suit = null;
		public NGameObject.NObject.NField.NControl.Suit Suit { get { return suit; } set { suit = value; } }

		private NGameObject.NObject.NField.NControl.Storage storage = null;
		public NGameObject.NObject.NField.NControl.Storage Storage { get { return storage; } set { storage = value; } }

		private NGameObject.NObject.NField.NControl.Bag bag = null;
		public NGameObject.NObject.NField.NControl.Bag Bag { get { return bag; } set { bag = value; } }

		/// <summary>
		/// WorldMap and the FieldMap slot further down are distinct types held in distinct fields,
		/// so one can be set while the other stays null.
		/// </summary>
		private NGameObject.NObject.NField.NControl.WorldMap worldMap = null;
		public NGameObject.NObject.NField.NControl.WorldMap WorldMap { get { return worldMap; } set { worldMap = value; } }

		/// <summary>
		/// The guild controls from GuildMenu through GuildSimplePopup each have their own field, so
		/// each popup's lifetime is managed through its own setter alone.
		/// </summary>
		private NGameObject.NObject.NField.NControl.GuildMenu guildMenu = null;
		public NGameObject.NObject.NField.NControl.GuildMenu GuildMenu { get { return guildMenu; } set { guildMenu = value; } }

		private NGameObject.NObject.NField.NControl.GuildEditPopup guildEditPopup = null;
		public NGameObject.NObject.NField.NControl.GuildEditPopup GuildEditPopup { get { return guildEditPopup; } set { guildEditPopup = value; } }

		private NGameObject.NObject.NField.NControl.GuildSearchPopup guildSearchPopup = null;
		public NGameObject.NObject.NField.NControl.GuildSearchPopup GuildSearchPopup { get { return guildSearchPopup; } set { guildSearchPopup = value; } }

		private NGameObject.NObject.NField.NControl.GuildManagePopup guildManagePopup = null;
		public NGameObject.NObject.NField.NControl.GuildManagePopup GuildManagePopup { get { return guildManagePopup; } set { guildManagePopup = value; } }

		private NGameObject.NObject.NField.NControl.GuildAgitEnterPopup guildAgitEnterPopup = null;
		public NGameObject.NObject.NField.NControl.GuildAgitEnterPopup GuildAgitEnterPopup { get { return guildAgitEnterPopup; } set { guildAgitEnterPopup = value; } }

		private NGameObject.NObject.NField.NControl.GuildSeal guildSeal = null;
		public NGameObject.NObject.NField.NControl.GuildSeal GuildSeal { get { return guildSeal; } set { guildSeal = value; } }

		private NGameObject.NObject.NField.NControl.GuildGuardian guildGuardian = null;
		public NGameObject.NObject.NField.NControl.GuildGuardian GuildGuardian { get { return guildGuardian; } set { guildGuardian = value; } }

		private NGameObject.NObject.NField.NControl.GuildBanquetPopup guildBanquetPopup = null;
		public NGameObject.NObject.NField.NControl.GuildBanquetPopup GuildBanquetPopup { get { return guildBanquetPopup; } set { guildBanquetPopup = value; } }

		private NGameObject.NObject.NField.NControl.GuildSimplePopup guildSimplePopup = null;
		public NGameObject.NObject.NField.NControl.GuildSimplePopup GuildSimplePopup { get { return guildSimplePopup; } set { guildSimplePopup = value; } }

		private NGameObject.NObject.NField.NControl.EliteBossWarning eliteBossWarning = null;
		public NGameObject.NObject.NField.NControl.EliteBossWarning EliteBossWarning { get { return eliteBossWarning; } set { eliteBossWarning = value; } }

		/// <summary>
		/// BagExpandPopup is a plain slot like Bag itself; nothing here links the two, so opening
		/// one does not fill the other.
		/// </summary>
		private NGameObject.NObject.NField.NControl.BagExpandPopup bagExpandPopup = null;
		public NGameObject.NObject.NField.NControl.BagExpandPopup BagExpandPopup { get { return bagExpandPopup; } set { bagExpandPopup = value; } }

		/// <summary>
		/// This slot is separate from cachedItemInfoPopup. The constructor preloads the
		/// ItemInfoPopup asset into that cache but never assigns this property, which stays null
		/// until outside code sets it.
		/// </summary>
		private NGameObject.NObject.NField.NControl.ItemInfoPopup itemInfoPopup = null;
		public NGameObject.NObject.NField.NControl.ItemInfoPopup ItemInfoPopup { get { return itemInfoPopup; } set { itemInfoPopup = value; } }

		/// <summary>
		/// ItemPopup and the BoxInfo, Drop, MultiEquipSlot, SetItem and Upgrade popups after it
		/// each get their own field, so several can be held at the same time without overwriting
		/// each other.
		/// </summary>
		private NGameObject.NObject.NField.NControl.ItemPopup itemPopup = null;
		public NGameObject.NObject.NField.NControl.ItemPopup ItemPopup { get { return itemPopup; } set { itemPopup = value; } }

		/// <summary>
		/// The five ItemPopupBoxInfo slots (choice confirm, choice, confirm, fail, success) are
		/// independent. A result popup can be set while the confirm popup still holds its own
		/// control.
		/// </summary>
		private NGameObject.NObject.NField.NControl.ItemPopupBoxInfoChoiceConfirmPopup itemPopupBoxInfoChoiceConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.ItemPopupBoxInfoChoiceConfirmPopup ItemPopupBoxInfoChoiceConfirmPopup { get { return itemPopupBoxInfoChoiceConfirmPopup; } set { itemPopupBoxInfoChoiceConfirmPopup = value; } }

		private NGameObject.NObject.NField.NControl.ItemPopupBoxInfoChoicePopup itemPopupBoxInfoChoicePopup = null;
		public NGameObject.NObject.NField.NControl.ItemPopupBoxInfoChoicePopup ItemPopupBoxInfoChoicePopup { get { return itemPopupBoxInfoChoicePopup; } set { itemPopupBoxInfoChoicePopup = value; } }

		private NGameObject.NObject.NField.NControl.ItemPopupBoxInfoConfirmPopup itemPopupBoxInfoConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.ItemPopupBoxInfoConfirmPopup ItemPopupBoxInfoConfirmPopup { get { return itemPopupBoxInfoConfirmPopup; } set { itemPopupBoxInfoConfirmPopup = value; } }

		private NGameObject.NObject.NField.NControl.ItemPopupBoxInfoFailPopup itemPopupBoxInfoFailPopup = null;
		public NGameObject.NObject.NField.NControl.ItemPopupBoxInfoFailPopup ItemPopupBoxInfoFailPopup { get { return itemPopupBoxInfoFailPopup; } set { itemPopupBoxInfoFailPopup = value; } }

		private NGameObject.NObject.NField.NControl.ItemPopupBoxInfoSuccessPopup itemPopupBoxInfoSuccessPopup = null;
		public NGameObject.NObject.NField.NControl.ItemPopupBoxInfoSuccessPopup ItemPopupBoxInfoSuccessPopup { get { return itemPopupBoxInfoSuccessPopup; } set { itemPopupBoxInfoSuccessPopup = value; } }

		private NGameObject.NObject.NField.NControl.ItemPopupDropPopup itemPopupDropPopup = null;
		public NGameObject.NObject.NField.NControl.ItemPopupDropPopup ItemPopupDropPopup { get { return itemPopupDropPopup; } set { itemPopupDropPopup = value; } }

		private NGameObject.NObject.NField.NControl.ItemPopupMultiEquipSlotPopup itemPopupMultiEquipSlotPopup = null;
		public NGameObject.NObject.NField.NControl.ItemPopupMultiEquipSlotPopup ItemPopupMultiEquipSlotPopup { get { return itemPopupMultiEquipSlotPopup; } set { itemPopupMultiEquipSlotPopup = value; } }

		private NGameObject.NObject.NField.NControl.ItemPopupSetItemPopup itemPopupSetItemPopup = null;
		public NGameObject.NObject.NField.NControl.ItemPopupSetItemPopup ItemPopupSetItemPopup { get { return itemPopupSetItemPopup; } set { itemPopupSetItemPopup = value; } }

		private NGameObject.NObject.NField.NControl.ItemPopupUpgradePopup itemPopupUpgradePopup = null;
		public NGameObject.NObject.NField.NControl.ItemPopupUpgradePopup ItemPopupUpgradePopup { get { return itemPopupUpgradePopup; } set { itemPopupUpgradePopup = value; } }

		/// <summary>
		/// These three toad hammer and three transmission popups come from the
		/// NItemPopupUpgradePopup namespace. They are different types from the NStarforceToadHammer
		/// and NStarforceTransmission popups further down, and the two sets live in separate
		/// fields.
		/// </summary>
		private NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeToadHammerConfirmPopup upgradeToadHammerConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeToadHammerConfirmPopup UpgradeToadHammerConfirmPopup { get { return upgradeToadHammerConfirmPopup; } set { upgradeToadHammerConfirmPopup = value; } }

		private NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeToadHammerItemSelect upgradeToadHammerItemSelect = null;
		public NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeToadHammerItemSelect UpgradeToadHammerItemSelect { get { return upgradeToadHammerItemSelect; } set { upgradeToadHammerItemSelect = value; } }

		private NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeToadHammerResultPopup upgradeToadHammerResultPopup = null;
		public NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeToadHammerResultPopup UpgradeToadHammerResultPopup { get { return upgradeToadHammerResultPopup; } set { upgradeToadHammerResultPopup = value; } }

		private NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeTransmissionConfirmPopup upgradeTransmissionConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeTransmissionConfirmPopup UpgradeTransmissionConfirmPopup { get { return upgradeTransmissionConfirmPopup; } set { upgradeTransmissionConfirmPopup = value; } }

		private NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeTransmissionItemSelect upgradeTransmissionItemSelect = null;
		public NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeTransmissionItemSelect UpgradeTransmissionItemSelect { get { return upgradeTransmissionItemSelect; } set { upgradeTransmissionItemSelect = value; } }

		private NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeTransmissionResultPopup upgradeTransmissionResultPopup = null;
		public NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeTransmissionResultPopup UpgradeTransmissionResultPopup { get { return upgradeTransmissionResultPopup; } set { upgradeTransmissionResultPopup = value; } }

		/// <summary>
		/// The ItemPopupPotential* popups from here to the re-valuation fail popup are different
		/// types from the Potential* valuation controls further down, such as
		/// PotentialValuationPopup and PotentialRevaluationChoosePopup, which have their own
		/// fields.
		/// </summary>
		private ItemPopupPotentialValuationPopup itemPopupPotentialValuationPopup = null;
		public ItemPopupPotentialValuationPopup ItemPopupPotentialValuationPopup { get { return itemPopupPotentialValuationPopup; } set { itemPopupPotentialValuationPopup = value; } }

		private ItemPopupPotentialReValuationPopup itemPopupPotentialReValuationPopup = null;
		public ItemPopupPotentialReValuationPopup ItemPopupPotentialReValuationPopup { get { return itemPopupPotentialReValuationPopup; } set { itemPopupPotentialReValuationPopup = value; } }

		private ItemPopupPotentialReValuationCompletePopup itemPopupPotentialReValuationCompletePopup = null;
		public ItemPopupPotentialReValuationCompletePopup ItemPopupPotentialReValuationCompletePopup { get { return itemPopupPotentialReValuationCompletePopup; } set { itemPopupPotentialReValuationCompletePopup = value; } }

		private ItemPopupPotentialReValuationChoosePopup itemPopupPotentialReValuationChoosePopup = null;
		public ItemPopupPotentialReValuationChoosePopup ItemPopupPotentialReValuationChoosePopup { get { return itemPopupPotentialReValuationChoosePopup; } set { itemPopupPotentialReValuationChoosePopup = value; } }

		private ItemPopupPotentialReValuationNotChoosePopup itemPopupPotentialReValuationNotChoosePopup = null;
		public ItemPopupPotentialReValuationNotChoosePopup ItemPopupPotentialReValuationNotChoosePopup { get { return itemPopupPotentialReValuationNotChoosePopup; } set { itemPopupPotentialReValuationNotChoosePopup = value; } }

		private ItemPopupPotentialReValuationConfirmPopup itemPopupPotentialReValuationConfirmPopup = null;
		public ItemPopupPotentialReValuationConfirmPopup ItemPopupPotentialReValuationConfirmPopup { get { return itemPopupPotentialReValuationConfirmPopup; } set { itemPopupPotentialReValuationConfirmPopup = value; } }

		private ItemPopupPotentialReValuationFailPopup itemPopupPotentialReValuationFailPopup = null;
		public ItemPopupPotentialReValuationFailPopup ItemPopupPotentialReValuationFailPopup { get { return itemPopupPotentialReValuationFailPopup; } set { itemPopupPotentialReValuationFailPopup = value; } }

		/// <summary>
		/// ItemPopupPetSlotSelectPopup, ItemPopupPetEquipConfirmPopup and
		/// ItemPopupPetEquipReplacePopup are distinct types from the PetSlotSelectPopup,
		/// PetEquipConfirmPopup and PetEquipReplacePopup slots declared later.
		/// </summary>
		private ItemPopupPetSlotSelectPopup itemPopupPetSlotSelectPopup = null;
		public ItemPopupPetSlotSelectPopup ItemPopupPetSlotSelectPopup { get { return itemPopupPetSlotSelectPopup; } set { itemPopupPetSlotSelectPopup = value; } }

		private ItemPopupPetEquipConfirmPopup itemPopupPetEquipConfirmPopup = null;
		public ItemPopupPetEquipConfirmPopup ItemPopupPetEquipConfirmPopup { get { return itemPopupPetEquipConfirmPopup; } set { itemPopupPetEquipConfirmPopup = value; } }

		private ItemPopupPetEquipReplacePopup itemPopupPetEquipReplacePopup = null;
		public ItemPopupPetEquipReplacePopup ItemPopupPetEquipReplacePopup { get { return itemPopupPetEquipReplacePopup; } set { itemPopupPetEquipReplacePopup = value; } }

		/// <summary>
		/// Transfer and its move-complete popup are plain slots. The IsWarpFromTransfer flag near
		/// the end of the class is a separate property, and setting these fields does not change
		/// it.
		/// </summary>
		private NGameObject.NObject.NField.NControl.Transfer transfer = null;
		public NGameObject.NObject.NField.NControl.Transfer Transfer { get { return transfer; } set { transfer = value; } }

		private NGameObject.NObject.NField.NControl.TransferMoveCompletePopup transferMoveCompletePopup = null;
		public NGameObject.NObject.NField.NControl.TransferMoveCompletePopup TransferMoveCompletePopup { get { return transferMoveCompletePopup; } set { transferMoveCompletePopup = value; } }

		/// <summary>
		/// FieldMap is the control slot; the helpers that move the player, Navigation, PathFinding
		/// and QuestNavigation, are separate objects built in the constructor.
		/// </summary>
		private NGameObject.NObject.NField.NControl.FieldMap fieldMap = null;
		public NGameObject.NObject.NField.NControl.FieldMap FieldMap { get { return fieldMap; } set { fieldMap = value; } }

		/// <summary>
		/// UpgradeResultPopup uses the short type name, and Upgrade is its own slot; assigning one
		/// leaves the other as it was.
		/// </summary>
		private UpgradeResultPopup upgradeResultPopup = null;
		public UpgradeResultPopup UpgradeResultPopup { get { return upgradeResultPopup; } set { upgradeResultPopup = value; } }

		private NGameObject.NObject.NField.NControl.Upgrade upgrade = null;
		public NGameObject.NObject.NField.NControl.Upgrade Upgrade { get { return upgrade; } set { upgrade = value; } }

		/// <summary>
		/// The popup slot is separate from the Stamina helper further down. The constructor creates
		/// that helper, and it exists for the whole life of the Field whether or not this popup is
		/// set.
		/// </summary>
		private NGameObject.NObject.NField.NControl.StaminaPopup staminaPopup = null;
		public NGameObject.NObject.NField.NControl.StaminaPopup StaminaPopup { get { return staminaPopup; } set { staminaPopup = value; } }

		private SuitQuickEquipPopup suitQuickEquipPopup = null;
		public SuitQuickEquipPopup SuitQuickEquipPopup { get { return suitQuickEquipPopup; } set { suitQuickEquipPopup = value; } }

		private NGameObject.NObject.NField.NControl.BagMethoPopup bagMethoPopup = null;
		public NGameObject.NObject.NField.NControl.BagMethoPopup BagMethoPopup { get { return bagMethoPopup; } set { bagMethoPopup = value; } }

		/// <summary>
		/// BagMethoPopup and BagSubEquipPopup are independent of Bag and BagExpandPopup. Each is
		/// set and cleared on its own.
		/// </summary>
		private NGameObject.NObject.NField.NControl.BagSubEquipPopup bagSubEquipPopup = null;
		public NGameObject.NObject.NField.NControl.BagSubEquipPopup BagSubEquipPopup { get { return bagSubEquipPopup; } set { bagSubEquipPopup = value; } }


		private SelectUser selectUser = null;
		public NGameObject.NObject.NField.NControl.SelectUser SelectUser { get { return selectUser; } set { selectUser = value; } }

		/// <summary>
		/// The elite dungeon controls are split: these seven fields, from EliteDungeon to
		/// EliteWaitRoom, plus EliteDungeonStart and EliteDungeonWin further down. All are plain
		/// settable slots.
		/// </summary>
		private NGameObject.NObject.NField.NControl.EliteDungeon eliteDungeon = null;
		public NGameObject.NObject.NField.NControl.EliteDungeon EliteDungeon { get { return eliteDungeon; } set { eliteDungeon = value; } }

		private NGameObject.NObject.NField.NControl.EliteDungeonBootyPopup eliteDungeonBootyPopup = null;
		public NGameObject.NObject.NField.NControl.EliteDungeonBootyPopup EliteDungeonBootyPopup { get { return eliteDungeonBootyPopup; } set { eliteDungeonBootyPopup = value; } }

		private NGameObject.NObject.NField.NControl.EliteDungeonClear eliteDungeonClear = null;
		public NGameObject.NObject.NField.NControl.EliteDungeonClear EliteDungeonClear { get { return eliteDungeonClear; } set { eliteDungeonClear = value; } }

		private NGameObject.NObject.NField.NControl.EliteDungeonReward eliteDungeonReward = null;
		public NGameObject.NObject.NField.NControl.EliteDungeonReward EliteDungeonReward { get { return eliteDungeonReward; } set { eliteDungeonReward = value; } }

		private NGameObject.NObject.NField.NControl.EliteEffect eliteEffect = null;
		public NGameObject.NObject.NField.NControl.EliteEffect EliteEffect { get { return eliteEffect; } set { eliteEffect = value; } }

		private NGameObject.NObject.NField.NControl.EliteExitPopup eliteExitPopup = null;
		public NGameObject.NObject.NField.NControl.EliteExitPopup EliteExitPopup { get { return eliteExitPopup; } set { eliteExitPopup = value; } }

		private NGameObject.NObject.NField.NControl.EliteWaitRoom eliteWaitRoom = null;
		public NGameObject.NObject.NField.NControl.EliteWaitRoom EliteWaitRoom { get { return eliteWaitRoom; } set { eliteWaitRoom = value; } }

		/// <summary>
		/// QuestMenu and its dialog, reward and give-up popups are UI slots. The Quest and
		/// QuestNavigation helpers built in the constructor are separate objects that stay for the
		/// lifetime of the Field.
		/// </summary>
		private NGameObject.NObject.NField.NControl.QuestMenu questMenu = null;
		public NGameObject.NObject.NField.NControl.QuestMenu QuestMenu { get { return questMenu; } set { questMenu = value; } }

		private NGameObject.NObject.NField.NControl.QuestDialog questDialog = null;
		public NGameObject.NObject.NField.NControl.QuestDialog QuestDialog { get { return questDialog; } set { questDialog = value; } }

		private NGameObject.NObject.NField.NControl.QuestRewardPopup questRewardPopup = null;
		public NGameObject.NObject.NField.NControl.QuestRewardPopup QuestRewardPopup { get { return questRewardPopup; } set { questRewardPopup = value; } }

		private NGameObject.NObject.NField.NControl.QuestGiveupPopup questGiveupPopup = null;
		public NGameObject.NObject.NField.NControl.QuestGiveupPopup QuestGiveupPopup { get { return questGiveupPopup; } set { questGiveupPopup = value; } }

		/// <summary>
		/// ExitPopup and ExpireMailExitPopup are two unrelated slots. Setting one leaves the other
		/// unchanged.
		/// </summary>
		private NGameObject.NObject.NField.NControl.ExitPopup exitPopup = null;
		public NGameObject.NObject.NField.NControl.ExitPopup ExitPopup { get { return exitPopup; } set { exitPopup = value; } }

		private ExpireMailExitPopup expireMailExitPopup = null;
		public NGameObject.NObject.NField.NControl.ExpireMailExitPopup ExpireMailExitPopup { get { return expireMailExitPopup; } set { expireMailExitPopup = value; } }

		private NGameObject.NObject.NField.NControl.NPCInfo npcInfo = null;
		public NGameObject.NObject.NField.NControl.NPCInfo NPCInfo { get { return npcInfo; } set { npcInfo = value; } }

		/// <summary>
		/// Option, NewOption and the GstarOption further down are three different types. Only
		/// GstarOption is created in the constructor; Option and NewOption stay null until
		/// assigned.
		/// </summary>
		private NGameObject.NObject.NField.NControl.Option option = null;
		public NGameObject.NObject.NField.NControl.Option Option { get { return option; } set { option = value; } }

		private NGameObject.NObject.NField.NControl.NewOption newOption = null;
		public NGameObject.NObject.NField.NControl.NewOption NewOption { get { return newOption; } set { newOption = value; } }

		private NGameObject.NObject.NField.NControl.DamageEffectPopup damageEffectPopup = null;
		public NGameObject.NObject.NField.NControl.DamageEffectPopup DamageEffectPopup { get { return damageEffectPopup; } set { damageEffectPopup = value; } }

		private NGameObject.NObject.NField.NControl.BuyItemInfo buyItemInfo = null;
		public NGameObject.NObject.NField.NControl.BuyItemInfo BuyItemInfo { get { return buyItemInfo; } set { buyItemInfo = value; } }

		private NGameObject.NObject.NField.NControl.SellItemInfo sellItemInfo = null;
		public NGameObject.NObject.NField.NControl.SellItemInfo SellItemInfo { get { return sellItemInfo; } set { sellItemInfo = value; } }

		/// <summary>
		/// The field revive popups (limit, revive, notify) are separate from the ExpeditionRevive
		/// and ExpeditionReviveLimit popups further down.
		/// </summary>
		private NGameObject.NObject.NField.NControl.ReviveLimitPopup reviveLimitPopup = null;
		public NGameObject.NObject.NField.NControl.ReviveLimitPopup ReviveLimitPopup { get { return reviveLimitPopup; } set { reviveLimitPopup = value; } }

		private NGameObject.NObject.NField.NControl.RevivePopup revivePopup = null;
		public NGameObject.NObject.NField.NControl.RevivePopup RevivePopup { get { return revivePopup; } set { revivePopup = value; } }

		private ReviveNotifyPopup reviveNotifyPopup = null;
		public NGameObject.NObject.NField.NControl.ReviveNotifyPopup ReviveNotifyPopup { get { return reviveNotifyPopup; } set { reviveNotifyPopup = value; } }

		/// <summary>
		/// Duty, EventDutyNotifyPopup and the two combined duty popups are plain slots. The
		/// DutyFestival and DutyRing helpers are built in the constructor and live independently of
		/// them.
		/// </summary>
		private Duty duty = null;
		public NGameObject.NObject.NField.NControl.Duty Duty { get { return duty; } set { duty = value; } }

		private EventDutyNotifyPopup eventdutyNotifyPopup = null;
		public NGameObject.NObject.NField.NControl.EventDutyNotifyPopup EventDutyNotifyPopup { get { return eventdutyNotifyPopup; } set { eventdutyNotifyPopup = value; } }

		private CombinedDutyPopup combinedDutyPopup = null;
		public NGameObject.NObject.NField.NControl.CombinedDutyPopup CombinedDutyPopup { get { return combinedDutyPopup; } set { combinedDutyPopup = value; } }

		private CombinedDutyNotifyPopup combinedDutyNotifyPopup = null;
		public NGameObject.NObject.NField.NControl.CombinedDutyNotifyPopup CombinedDutyNotifyPopup { get { return combinedDutyNotifyPopup; } set { combinedDutyNotifyPopup = value; } }

		/// <summary>
		/// StaticPopup, DisconnectPopup and the ReconnectPopup further down are separate slots, so
		/// a disconnect popup and a reconnect popup can be held at the same time.
		/// </summary>
		private StaticPopup staticPopup = null;
		public NGameObject.NObject.NField.NControl.StaticPopup StaticPopup { get { return staticPopup; } set { staticPopup = value; } }

		private DisconnectPopup disconnectPopup = null;
		public NGameObject.NObject.NField.NControl.DisconnectPopup DisconnectPopup { get { return disconnectPopup; } set { disconnectPopup = value; } }

		/// <summary>
		/// The pet popups from PetExtendPeriodPopup to PetSlotSelectPopup are separate from the
		/// ItemPopupPet* popups and from PetPeriodExtensionPopup, which have their own fields.
		/// </summary>
		private PetExtendPeriodPopup petExtendPeriodPopup = null;
		public PetExtendPeriodPopup PetExtendPeriodPopup { get { return petExtendPeriodPopup; } set { petExtendPeriodPopup = value; } }

		private NGameObject.NObject.NField.NControl.PetFeedPopup petFeedPopup = null;
		public NGameObject.NObject.NField.NControl.PetFeedPopup PetFeedPopup { get { return petFeedPopup; } set { petFeedPopup = value; } }

		private NGameObject.NObject.NField.NControl.PetUpgradeEquipPopup petUpgradeEquipPopup = null;
		public NGameObject.NObject.NField.NControl.PetUpgradeEquipPopup PetUpgradeEquipPopup { get { return petUpgradeEquipPopup; } set { petUpgradeEquipPopup = value; } }

		private NGameObject.NObject.NField.NControl.PetLevelupPopup petLevelupPopup = null;
		public NGameObject.NObject.NField.NControl.PetLevelupPopup PetLevelupPopup { get { return petLevelupPopup; } set { petLevelupPopup = value; } }

		private PetEquipConfirmPopup petEquipConfirmPopup = null;
		public PetEquipConfirmPopup PetEquipConfirmPopup { get { return petEquipConfirmPopup; } set { petEquipConfirmPopup = value; } }

		private PetEquipReplacePopup petEquipReplacePopup = null;
		public PetEquipReplacePopup PetEquipReplacePopup { get { return petEquipReplacePopup; } set { petEquipReplacePopup = value; } }

		private PetEquipDropPopup petEquipDropPopup = null;
		public PetEquipDropPopup PetEquipDropPopup { get { return petEquipDropPopup; } set { petEquipDropPopup = value; } }

		private PetSlotSelectPopup petSlotSelectPopup = null;
		public PetSlotSelectPopup PetSlotSelectPopup { get { return petSlotSelectPopup; } set { petSlotSelectPopup = value; } }

		/// <summary>
		/// CristalShop is one slot. WeatherEffectCristalShopPreview further down is a second
		/// WeatherEffect field, separate from WeatherEffect itself.
		/// </summary>
		private NGameObject.NObject.NField.NControl.CristalShop cristalShop = null;
		public NGameObject.NObject.NField.NControl.CristalShop CristalShop { get { return cristalShop; } set { cristalShop = value; } }

		/// <summary>
		/// The two gauge slots are UI controls that outside code assigns. StarforceGauge is a
		/// different helper that the constructor always creates.
		/// </summary>
		private MultiBossGauge multiBossGauge = null;
		public NGameObject.NObject.NField.NControl.MultiBossGauge MultiBossGauge { get { return multiBossGauge; } set { multiBossGauge = value; } }

		private NGameObject.NObject.NField.NControl.SumHPGauge sumHPGauge = null;
		public NGameObject.NObject.NField.NControl.SumHPGauge SumHPGauge { get { return sumHPGauge; } set { sumHPGauge = value; } }

		/// <summary>
		/// The expedition controls from Expedition to ExpeditionFailPopup each have their own
		/// field. LoadCompleteMainInterface also wires the HUD's expedition exit and ranking
		/// buttons, but it sets none of these slots.
		/// </summary>
		private NGameObject.NObject.NField.NControl.Expedition expedition = null;
		public NGameObject.NObject.NField.NControl.Expedition Expedition { get { return expedition; } set { expedition = value; } }

		private NGameObject.NObject.NField.NControl.ExpeditionWaitRoom expeditionWaitRoom = null;
		public NGameObject.NObject.NField.NControl.ExpeditionWaitRoom ExpeditionWaitRoom { get { return expeditionWaitRoom; } set { expeditionWaitRoom = value; } }

		private NGameObject.NObject.NField.NControl.ExpeditionExitPopup expeditionExitPopup = null;
		public NGameObject.NObject.NField.NControl.ExpeditionExitPopup ExpeditionExitPopup { get { return expeditionExitPopup; } set { expeditionExitPopup = value; } }

		private NGameObject.NObject.NField.NControl.ExpeditionNotOpenPopup expeditionNotOpenPopup = null;
		public NGameObject.NObject.NField.NControl.ExpeditionNotOpenPopup ExpeditionNotOpenPopup { get { return expeditionNotOpenPopup; } set { expeditionNotOpenPopup = value; } }

		private NGameObject.NObject.NField.NControl.ExpeditionRestrictionPopup expeditionRestrictionPopup = null;
		public NGameObject.NObject.NField.NControl.ExpeditionRestrictionPopup ExpeditionRestrictionPopup { get { return expeditionRestrictionPopup; } set { expeditionRestrictionPopup = value; } }

		private NGameObject.NObject.NField.NControl.ExpeditionRevivePopup expeditionRevivePopup = null;
		public NGameObject.NObject.NField.NControl.ExpeditionRevivePopup ExpeditionRevivePopup { get { return expeditionRevivePopup; } set { expeditionRevivePopup = value; } }

		private NGameObject.NObject.NField.NControl.ExpeditionReviveLimitPopup expeditionReviveLimitPopup = null;
		public NGameObject.NObject.NField.NControl.ExpeditionReviveLimitPopup ExpeditionReviveLimitPopup { get { return expeditionReviveLimitPopup; } set { expeditionReviveLimitPopup = value; } }

		private NGameObject.NObject.NField.NControl.ExpeditionRankingPopup expeditionRankingPopup = null;
		public NGameObject.NObject.NField.NControl.ExpeditionRankingPopup ExpeditionRankingPopup { get { return expeditionRankingPopup; } set { expeditionRankingPopup = value; } }

		private NGameObject.NObject.NField.NControl.ExpeditionEnterPopup expeditionEnterPopup = null;
		public NGameObject.NObject.NField.NControl.ExpeditionEnterPopup ExpeditionEnterPopup { get { return expeditionEnterPopup; } set { expeditionEnterPopup = value; } }

		private NGameObject.NObject.NField.NControl.ExpeditionFailPopup expeditionFailPopup = null;
		public NGameObject.NObject.NField.NControl.ExpeditionFailPopup ExpeditionFailPopup { get { return expeditionFailPopup; } set { expeditionFailPopup = value; } }

		private NGameObject.NObject.NField.NControl.SetItemVehiclePopup setItemVehiclePopup = null;
		public NGameObject.NObject.NField.NControl.SetItemVehiclePopup SetItemVehiclePopup { get { return setItemVehiclePopup; } set { setItemVehiclePopup = value; } }

		private NGameObject.NObject.NField.NControl.MapSetPopup mapSetPopup = null;
		public NGameObject.NObject.NField.NControl.MapSetPopup MapSetPopup { get { return mapSetPopup; } set { mapSetPopup = value; } }

		/// <summary>
		/// MailBox is a plain slot. LoadCompleteMainInterface gives the menu bar's mail entry its
		/// handler, but it does not fill this field.
		/// </summary>
		private NGameObject.NObject.NField.NControl.MailBox mailBox = null;
		public NGameObject.NObject.NField.NControl.MailBox MailBox { get { return mailBox; } set { mailBox = value; } }

		private NGameObject.NObject.NField.NControl.PetPeriodExtensionPopup petPeriodExtensionPopup = null;
		public NGameObject.NObject.NField.NControl.PetPeriodExtensionPopup PetPeriodExtensionPopup { get { return petPeriodExtensionPopup; } set { petPeriodExtensionPopup = value; } }

		private NGameObject.NObject.NField.NControl.PetPeriodExtensionUseCheckPopup petPeriodExtensionUseCheckPopup = null;
		public NGameObject.NObject.NField.NControl.PetPeriodExtensionUseCheckPopup PetPeriodExtensionUseCheckPopup { get { return petPeriodExtensionUseCheckPopup; } set { petPeriodExtensionUseCheckPopup = value; } }

		/// <summary>
		/// JewelCombine and JewelTransform each come with a confirm and a result popup.
		/// JewelAttach, JewelDetach, JewelPageExpand and JewelChangePopup are declared further down
		/// with global-qualified types.
		/// </summary>
		private JewelCombine jewelCombine = null;
		public NGameObject.NObject.NField.NControl.JewelCombine JewelCombine { get { return jewelCombine; } set { jewelCombine = value; } }

		private JewelCombineConfirmPopup jewelCombineConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.JewelCombineConfirmPopup JewelCombineConfirmPopup { get { return jewelCombineConfirmPopup; } set { jewelCombineConfirmPopup = value; } }

		private JewelCombineResultPopup jewelCombineResultPopup = null;
		public NGameObject.NObject.NField.NControl.JewelCombineResultPopup JewelCombineResultPopup { get { return jewelCombineResultPopup; } set { jewelCombineResultPopup = value; } }

		private JewelTransform jewelTransform = null;
		public NGameObject.NObject.NField.NControl.JewelTransform JewelTransform { get { return jewelTransform; } set { jewelTransform = value; } }

		private JewelTransformConfirmPopup jewelTransformConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.JewelTransformConfirmPopup JewelTransformConfirmPopup { get { return jewelTransformConfirmPopup; } set { jewelTransformConfirmPopup = value; } }

		private JewelTransformResultPopup jewelTransformResultPopup = null;
		public NGameObject.NObject.NField.NControl.JewelTransformResultPopup JewelTransformResultPopup { get { return jewelTransformResultPopup; } set { jewelTransformResultPopup = value; } }

		/// <summary>
		/// ShortcutsRegistPopup and the ItemQuickSlotRegistPopup further down are separate types
		/// and fields.
		/// </summary>
		private ShortcutsRegistPopup shortcutsRegistPopup = null;
		public NGameObject.NObject.NField.NControl.ShortcutsRegistPopup ShortcutsRegistPopup { get { return shortcutsRegistPopup; } set { shortcutsRegistPopup = value; } }

		private NGameObject.NObject.NField.NControl.SelectChannel selectChannel = null;
		public NGameObject.NObject.NField.NControl.SelectChannel SelectChannel { get { return selectChannel; } set { selectChannel = value; } }

		private ChangeNationPopup changeNationPopup = null;
		public NGameObject.NObject.NField.NControl.ChangeNationPopup ChangeNationPopup { get { return changeNationPopup; } set { changeNationPopup = value; } }

		/// <summary>
		/// These complete the elite dungeon set begun with EliteDungeon above. They are settable
		/// slots like the others.
		/// </summary>
		private NGameObject.NObject.NField.NControl.EliteDungeonStart eliteDungeonStart = null;
		public NGameObject.NObject.NField.NControl.EliteDungeonStart EliteDungeonStart { get { return eliteDungeonStart; } set { eliteDungeonStart = value; } }

		private NGameObject.NObject.NField.NControl.EliteDungeonWin eliteDungeonWin = null;
		public NGameObject.NObject.NField.NControl.EliteDungeonWin EliteDungeonWin { get { return eliteDungeonWin; } set { eliteDungeonWin = value; } }

		/// <summary>
		/// No initializer and no setter. The constructor assigns it through Loader.Load with
		/// LoadSuccess as the callback, and OnRelease unloads it.
		/// </summary>
		private AnnounceFontPool announceFontPool;
		public NGameObject.NObject.NField.NControl.AnnounceFontPool AnnounceFontPool { get { return announceFontPool; } }

		/// <summary>
		/// Also constructor-only. It is loaded with a null callback, so no completion step runs for
		/// it; OnRelease unloads it.
		/// </summary>
		private SystemMsg systemMsg;
		public NGameObject.NObject.NField.NControl.SystemMsg SystemMsg { get { return systemMsg; } }

		/// <summary>
		/// Constructor-only, loaded with the UI menu function's LoadComplete callback and unloaded
		/// in OnRelease.
		/// </summary>
		private Menu menu;
		public NGameObject.NObject.NField.NControl.Menu Menu { get { return menu; } }

		/// <summary>
		/// With no access modifier this field is private, like every other field in the class. The
		/// property is the only way in from outside.
		/// </summary>
		GstarClearPopup gstarClearPopup = null;
		public NGameObject.NObject.NField.NControl.GstarClearPopup GstarClearPopup { get { return gstarClearPopup; } set { gstarClearPopup = value; } }

		/// <summary>
		/// The only control slot built without Loader. The constructor wraps a controller from
		/// window.Form.LoadUI in a new GstarOption, so the slot is non-null as soon as construction
		/// ends.
		/// </summary>
		GstarOption gstarOption = null;
		public NGameObject.NObject.NField.NControl.GstarOption GstarOption { get { return gstarOption; } set { gstarOption = value; } }

		/// <summary>
		/// StarforceUpgrade heads the star force set. The three transmission popups and three toad
		/// hammer popups after it come from the NStarforceTransmission and NStarforceToadHammer
		/// namespaces.
		/// </summary>
		private StarforceUpgrade starforceUpgrade = null;
		public NGameObject.NObject.NField.NControl.StarforceUpgrade StarforceUpgrade { get { return starforceUpgrade; } set { starforceUpgrade = value; } }

		private NGameObject.NObject.NField.NControl.NStarforceTransmission.TransmissionItemSelect starforceTransmissionItemSelect = null;
		public NGameObject.NObject.NField.NControl.NStarforceTransmission.TransmissionItemSelect StarforceTransmissionItemSelect { get { return starforceTransmissionItemSelect; } set { starforceTransmissionItemSelect = value; } }

		private NGameObject.NObject.NField.NControl.NStarforceTransmission.TransmissionResultPopup starforceTransmissionResultPopup = null;
		public NGameObject.NObject.NField.NControl.NStarforceTransmission.TransmissionResultPopup StarforceTransmissionResultPopup { get { return starforceTransmissionResultPopup; } set { starforceTransmissionResultPopup = value; } }

		private NGameObject.NObject.NField.NControl.NStarforceTransmission.TransmissionConfirmPopup starforceTransmissionConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.NStarforceTransmission.TransmissionConfirmPopup StarforceTransmissionConfirmPopup { get { return starforceTransmissionConfirmPopup; } set { starforceTransmissionConfirmPopup = value; } }

		private NGameObject.NObject.NField.NControl.NStarforceToadHammer.ToadHammerConfirmPopup starforceToadHammerConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.NStarforceToadHammer.ToadHammerConfirmPopup StarforceToadHammerConfirmPopup { get { return starforceToadHammerConfirmPopup; } set { starforceToadHammerConfirmPopup = value; } }

		private NGameObject.NObject.NField.NControl.NStarforceToadHammer.ToadHammerResultPopup starforceToadHammerResultPopup = null;
		public NGameObject.NObject.NField.NControl.NStarforceToadHammer.ToadHammerResultPopup StarforceToadHammerResultPopup { get { return starforceToadHammerResultPopup; } set { starforceToadHammerResultPopup = value; } }

		private NGameObject.NObject.NField.NControl.NStarforceToadHammer.ToadHammerItemSelect starforceToadHammerItemSelect = null;
		public NGameObject.NObject.NField.NControl.NStarforceToadHammer.ToadHammerItemSelect StarforceToadHammerItemSelect { get { return starforceToadHammerItemSelect; } set { starforceToadHammerItemSelect = value; } }

		/// <summary>
		/// The beauty shop controls, from the shop itself to its random effect, are five
		/// independent slots.
		/// </summary>
		private NGameObject.NObject.NField.NControl.BeautyShop beautyShop = null;
		public NGameObject.NObject.NField.NControl.BeautyShop BeautyShop { get { return beautyShop; } set { beautyShop = value; } }

		private NGameObject.NObject.NField.NControl.BeautyShopPopup beautyShopPopup = null;
		public NGameObject.NObject.NField.NControl.BeautyShopPopup BeautyShopPopup { get { return beautyShopPopup; } set { beautyShopPopup = value; } }

		private NGameObject.NObject.NField.NControl.BeautyShopBuyPopup beautyShopBuyPopup = null;
		public NGameObject.NObject.NField.NControl.BeautyShopBuyPopup BeautyShopBuyPopup { get { return beautyShopBuyPopup; } set { beautyShopBuyPopup = value; } }

		private NGameObject.NObject.NField.NControl.BeautyShopEnterPopup beautyShopEnterPopup = null;
		public NGameObject.NObject.NField.NControl.BeautyShopEnterPopup BeautyShopEnterPopup { get { return beautyShopEnterPopup; } set { beautyShopEnterPopup = value; } }

		private NGameObject.NObject.NField.NControl.BeautyShopRandomEffect beautyShopRandomEffect = null;
		public NGameObject.NObject.NField.NControl.BeautyShopRandomEffect BeautyShopRandomEffect { get { return beautyShopRandomEffect; } set { beautyShopRandomEffect = value; } }

		/// <summary>
		/// TutorialUI and TutorialSkipPopup are separate from SystemTutorialUI,
		/// SystemTutorialSkipPopup and SystemTutorialEntryPopup. They are also separate from the
		/// TutorialManager and SystemTutorial helpers that the constructor builds.
		/// </summary>
		private NGameObject.NObject.NField.NControl.TutorialUI tutorialUI = null;
		public NGameObject.NObject.NField.NControl.TutorialUI TutorialUI { get { return tutorialUI; } set { tutorialUI = value; } }

		/// <summary>
		/// NavigationNotify and NavigationPopup are UI slots. The Navigation helper the constructor
		/// creates is a different object with no setter.
		/// </summary>
		private NGameObject.NObject.NField.NControl.NavigationNotify navigationNotify = null;
		public NGameObject.NObject.NField.NControl.NavigationNotify NavigationNotify { get { return navigationNotify; } set { navigationNotify = value; } }

		private NavigationPopup navigationPopup = null;
		public NGameObject.NObject.NField.NControl.NavigationPopup NavigationPopup { get { return navigationPopup; } set { navigationPopup = value; } }

		private ReconnectPopup reconnectPopup = null;
		public NGameObject.NObject.NField.NControl.ReconnectPopup ReconnectPopup { get { return reconnectPopup; } set { reconnectPopup = value; } }

		private NGameObject.NObject.NField.NControl.TutorialSkipPopup tutorialSkipPopup = null;
		public NGameObject.NObject.NField.NControl.TutorialSkipPopup TutorialSkipPopup { get { return tutorialSkipPopup; } set { tutorialSkipPopup = value; } }

		/// <summary>
		/// Megaphone, MegaphoneNH and MegaphoneThreeLine are three separate slots, followed by
		/// submit and fail popups. MegaphoneItem and its regist popup are declared further down.
		/// </summary>
		private NGameObject.NObject.NField.NControl.Megaphone megaphone = null;
		public NGameObject.NObject.NField.NControl.Megaphone Megaphone { get { return megaphone; } set { megaphone = value; } }

		private NGameObject.NObject.NField.NControl.MegaphoneNH megaphoneNH = null;
		public NGameObject.NObject.NField.NControl.MegaphoneNH MegaphoneNH { get { return megaphoneNH; } set { megaphoneNH = value; } }

		private MegaphoneThreeLine megaphoneThreeLine = null;
		public NGameObject.NObject.NField.NControl.MegaphoneThreeLine MegaphoneThreeLine { get { return megaphoneThreeLine; } set { megaphoneThreeLine = value; } }

		private NGameObject.NObject.NField.NControl.MegaphoneSubmitPopup megaphoneSubmitPopup = null;
		public NGameObject.NObject.NField.NControl.MegaphoneSubmitPopup MegaphoneSubmitPopup { get { return megaphoneSubmitPopup; } set { megaphoneSubmitPopup = value; } }

		private NGameObject.NObject.NField.NControl.MegaphoneFailPopup megaphoneFailPopup = null;
		public NGameObject.NObject.NField.NControl.MegaphoneFailPopup MegaphoneFailPopup { get { return megaphoneFailPopup; } set { megaphoneFailPopup = value; } }

		/// <summary>
		/// WeatherEffect and its input and result popups are separate slots.
		/// </summary>
		private NGameObject.NObject.NField.NControl.WeatherEffect weatherEffect = null;
		public NGameObject.NObject.NField.NControl.WeatherEffect WeatherEffect { get { return weatherEffect; } set { weatherEffect = value; } }

		private WeatherEffectInputPopup weatherEffectInputPopup = null;
		public NGameObject.NObject.NField.NControl.WeatherEffectInputPopup WeatherEffectInputPopup { get { return weatherEffectInputPopup; } set { weatherEffectInputPopup = value; } }

		private WeatherEffectResultPopup weatherEffectResultPopup = null;
		public NGameObject.NObject.NField.NControl.WeatherEffectResultPopup WeatherEffectResultPopup { get { return weatherEffectResultPopup; } set { weatherEffectResultPopup = value; } }

		/// <summary>
		/// A second field of the same WeatherEffect type. The shop preview and the normal weather
		/// effect can therefore hold two different instances at once.
		/// </summary>
		private NGameObject.NObject.NField.NControl.WeatherEffect weatherEffectCristalShopPreview = null;
		public NGameObject.NObject.NField.NControl.WeatherEffect WeatherEffectCristalShopPreview { get { return weatherEffectCristalShopPreview; } set { weatherEffectCristalShopPreview = value; } }

		/// <summary>
		/// The Potential* valuation controls run from here to PotentialScrollConfirmPopup.
		/// PotentialRevaluationChoosePopup is the one the constructor may fill, during the bag
		/// restore path.
		/// </summary>
		private NGameObject.NObject.NField.NControl.PotentialValuation potentialValuation = null;
		public NGameObject.NObject.NField.NControl.PotentialValuation PotentialValuation { get { return potentialValuation; } set { potentialValuation = value; } }

		private NGameObject.NObject.NField.NControl.PotentialValuationPopup potentialValuationPopup = null;
		public NGameObject.NObject.NField.NControl.PotentialValuationPopup PotentialValuationPopup { get { return potentialValuationPopup; } set { potentialValuationPopup = value; } }

		private NGameObject.NObject.NField.NControl.ValuationCompletePopup valuationCompletePopup = null;
		public NGameObject.NObject.NField.NControl.ValuationCompletePopup ValuationCompletePopup { get { return valuationCompletePopup; } set { valuationCompletePopup = value; } }

		private NGameObject.NObject.NField.NControl.PotentialRevaluation potentialRevaluation = null;
		public NGameObject.NObject.NField.NControl.PotentialRevaluation PotentialRevaluation { get { return potentialRevaluation; } set { potentialRevaluation = value; } }

		private NGameObject.NObject.NField.NControl.PotentialRevaluationPopup potentialRevaluationPopup = null;
		public NGameObject.NObject.NField.NControl.PotentialRevaluationPopup PotentialRevaluationPopup { get { return potentialRevaluationPopup; } set { potentialRevaluationPopup = value; } }

		private NGameObject.NObject.NField.NControl.PotentialRevaluationFailPopup potentialRevaluationFailPopup = null;
		public NGameObject.NObject.NField.NControl.PotentialRevaluationFailPopup PotentialRevaluationFailPopup { get { return potentialRevaluationFailPopup; } set { potentialRevaluationFailPopup = value; } }

		/// <summary>
		/// The constructor sets this through its property when a restore is pending, then writes
		/// valuedItem and newGradeFlyweight on it. LoadCompleteRevaluationChoosePopup later reads
		/// the popup back through Static.Instance.Field.
		/// </summary>
		private PotentialRevaluationChoosePopup potentialRevaluationChoosePopup = null;
		public NGameObject.NObject.NField.NControl.PotentialRevaluationChoosePopup PotentialRevaluationChoosePopup { get { return potentialRevaluationChoosePopup; } set { potentialRevaluationChoosePopup = value; } }

		private NGameObject.NObject.NField.NControl.PotentialRevaluationCompletePopup potentialRevaluationCompletePopup = null;
		public NGameObject.NObject.NField.NControl.PotentialRevaluationCompletePopup PotentialRevaluationCompletePopup { get { return potentialRevaluationCompletePopup; } set { potentialRevaluationCompletePopup = value; } }

		private NGameObject.NObject.NField.NControl.PotentialRevaluationNotChoosePopup  potentialRevaluationNotChoosePopup = null;
		public NGameObject.NObject.NField.NControl.PotentialRevaluationNotChoosePopup PotentialRevaluationNotChoosePopup { get { return potentialRevaluationNotChoosePopup; } set { potentialRevaluationNotChoosePopup = value; } }

		/// <summary>
		/// The stamp and scroll item-select slots are paired with PotentialStamp, PotentialScroll
		/// and their confirm popups just below.
		/// </summary>
		private NGameObject.NObject.NField.NControl.PotentialStampItemSelect potentialStampItemSelect = null;
		public NGameObject.NObject.NField.NControl.PotentialStampItemSelect PotentialStampItemSelect { get { return potentialStampItemSelect; } set { potentialStampItemSelect = value; } }

		private NGameObject.NObject.NField.NControl.PotentialScrollItemSelect potentialScrollItemSelect = null;
		public NGameObject.NObject.NField.NControl.PotentialScrollItemSelect PotentialScrollItemSelect { get { return potentialScrollItemSelect; } set { potentialScrollItemSelect = value; } }

		private NGameObject.NObject.NField.NControl.PotentialStamp potentialStamp = null;
		public NGameObject.NObject.NField.NControl.PotentialStamp PotentialStamp { get { return potentialStamp; } set { potentialStamp = value; } }

		private NGameObject.NObject.NField.NControl.PotentialStampConfirmPopup potentialStampConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.PotentialStampConfirmPopup PotentialStampConfirmPopup { get { return potentialStampConfirmPopup; } set { potentialStampConfirmPopup = value; } }

		private NGameObject.NObject.NField.NControl.PotentialScroll potentialScroll = null;
		public NGameObject.NObject.NField.NControl.PotentialScroll PotentialScroll { get { return potentialScroll; } set { potentialScroll = value; } }

		private NGameObject.NObject.NField.NControl.PotentialScrollConfirmPopup potentialScrollConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.PotentialScrollConfirmPopup PotentialScrollConfirmPopup { get { return potentialScrollConfirmPopup; } set { potentialScrollConfirmPopup = value; } }

		/// <summary>
		/// The first disassemble set ends with DisassembleFailPopup. DisassembleNew and its confirm
		/// and warning popups further down are distinct types in their own fields.
		/// </summary>
		private DisassembleItemSelect disassembleItemSelect = null;
		public NGameObject.NObject.NField.NControl.DisassembleItemSelect DisassembleItemSelect { get { return disassembleItemSelect; } set { disassembleItemSelect = value; } }

		private DisassembleItem disassembleItem = null;
		public NGameObject.NObject.NField.NControl.DisassembleItem DisassembleItem { get { return disassembleItem; } set { disassembleItem = value; } }

		private NGameObject.NObject.NField.NControl.DisassembleItemResult disassembleItemResult = null;
		public NGameObject.NObject.NField.NControl.DisassembleItemResult DisassembleItemResult { get { return disassembleItemResult; } set { disassembleItemResult = value; } }

		private DisassembleConfirmPopup disassembleConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.DisassembleConfirmPopup DisassembleConfirmPopup { get { return disassembleConfirmPopup; } set { disassembleConfirmPopup = value; } }

		private Disassemble disassemble = null;
		public NGameObject.NObject.NField.NControl.Disassemble Disassemble { get { return disassemble; } set { disassemble = value; } }
		
		private NGameObject.NObject.NField.NControl.DisassemblePopup disassemblePopup = null;
		public NGameObject.NObject.NField.NControl.DisassemblePopup DisassemblePopup { get { return disassemblePopup; } set { disassemblePopup = value; } }

		private DisassembleFailPopup disassembleFailPopup = null;
		public NGameObject.NObject.NField.NControl.DisassembleFailPopup DisassembleFailPopup { get { return disassembleFailPopup; } set { disassembleFailPopup = value; } }

		/// <summary>
		/// NewMiniDungeon and MiniDungeon, and NewMiniDungeonPopup and MiniDungeonPopup, are pairs
		/// of different types held side by side.
		/// </summary>
		private NGameObject.NObject.NField.NControl.NewMiniDungeon newMiniDungeon = null;
		public NGameObject.NObject.NField.NControl.NewMiniDungeon NewMiniDungeon { get { return newMiniDungeon; } set { newMiniDungeon = value; } }

		private NGameObject.NObject.NField.NControl.MiniDungeon miniDungeon = null;
		public NGameObject.NObject.NField.NControl.MiniDungeon MiniDungeon { get { return miniDungeon; } set { miniDungeon = value; } }

		private NGameObject.NObject.NField.NControl.MiniDungeonPopup miniDungeonPopup = null;
		public NGameObject.NObject.NField.NControl.MiniDungeonPopup MiniDungeonPopup { get { return miniDungeonPopup; } set { miniDungeonPopup = value; } }

		private NGameObject.NObject.NField.NControl.MiniDungeonExitPopup miniDungeonExitPopup = null;
		public NGameObject.NObject.NField.NControl.MiniDungeonExitPopup MiniDungeonExitPopup { get { return miniDungeonExitPopup; } set { miniDungeonExitPopup = value; } }

		private NGameObject.NObject.NField.NControl.NewMiniDungeonPopup newMiniDungeonPopup = null;
		public NGameObject.NObject.NField.NControl.NewMiniDungeonPopup NewMiniDungeonPopup { get { return newMiniDungeonPopup; } set { newMiniDungeonPopup = value; } }

		private NGameObject.NObject.NField.NControl.MiniDungeonInGameBuyBuffPopup miniDungeonInGameBuyBuffPopup = null;
		public NGameObject.NObject.NField.NControl.MiniDungeonInGameBuyBuffPopup MiniDungeonInGameBuyBuffPopup { get { return miniDungeonInGameBuyBuffPopup; } set { miniDungeonInGameBuyBuffPopup = value; } }

		/// <summary>
		/// FeverBuff is the UI slot. FeverBuffManager is a separate helper the constructor always
		/// creates.
		/// </summary>
		private NGameObject.NObject.NField.NControl.FeverBuff feverBuff = null;
		public NGameObject.NObject.NField.NControl.FeverBuff FeverBuff { get { return feverBuff; } set { feverBuff = value; } }

		/// <summary>
		/// AutoPlayPopup is a UI slot, while AutoHunt is a helper built in the constructor; the two
		/// are not linked here.
		/// </summary>
		private AutoPlayPopup autoPlayPopup = null;
		public AutoPlayPopup AutoPlayPopup { get { return autoPlayPopup; } set { autoPlayPopup = value; } }

		/// <summary>
		/// The auction controls, from Auction to AuctionUnablePopup, are eleven independent slots.
		/// </summary>
		private NGameObject.NObject.NField.NControl.Auction auction = null;
		public NGameObject.NObject.NField.NControl.Auction Auction { get { return auction; } set { auction = value; } }

		private NGameObject.NObject.NField.NControl.AuctionSellInfoPopup auctionSellInfoPopup = null;
		public NGameObject.NObject.NField.NControl.AuctionSellInfoPopup AuctionSellInfoPopup { get { return auctionSellInfoPopup; } set { auctionSellInfoPopup = value; } }

		private NGameObject.NObject.NField.NControl.AuctionRegistPopup auctionRegistPopup = null;
		public NGameObject.NObject.NField.NControl.AuctionRegistPopup AuctionRegistPopup { get { return auctionRegistPopup; } set { auctionRegistPopup = value; } }

		private NGameObject.NObject.NField.NControl.AuctionBuyRegistSlotPopup auctionBuyRegistSlotPopup = null;
		public NGameObject.NObject.NField.NControl.AuctionBuyRegistSlotPopup AuctionBuyRegistSlotPopup { get { return auctionBuyRegistSlotPopup; } set { auctionBuyRegistSlotPopup = value; } }

		private NGameObject.NObject.NField.NControl.AuctionBuyItemPopup auctionBuyItemPopup = null;
		public NGameObject.NObject.NField.NControl.AuctionBuyItemPopup AuctionBuyItemPopup { get { return auctionBuyItemPopup; } set { auctionBuyItemPopup = value; } }

		private NGameObject.NObject.NField.NControl.AuctionBuyItemComplatePopup auctionBuyItemComplatePopup = null;
		public NGameObject.NObject.NField.NControl.AuctionBuyItemComplatePopup AuctionBuyItemComplatePopup { get { return auctionBuyItemComplatePopup; } set { auctionBuyItemComplatePopup = value; } }

		private NGameObject.NObject.NField.NControl.AuctionTradeCancelPopup auctionTradeCancelPopup = null;
		public NGameObject.NObject.NField.NControl.AuctionTradeCancelPopup AuctionTradeCancelPopup { get { return auctionTradeCancelPopup; } set { auctionTradeCancelPopup = value; } }

		private NGameObject.NObject.NField.NControl.AuctionBuyRegistSlotComplatePopup auctionBuyRegistSlotComplatePopup = null;
		public NGameObject.NObject.NField.NControl.AuctionBuyRegistSlotComplatePopup AuctionBuyRegistSlotComplatePopup { get { return auctionBuyRegistSlotComplatePopup; } set { auctionBuyRegistSlotComplatePopup = value; } }

		private NGameObject.NObject.NField.NControl.AuctionSoldOutPopup auctionSoldOutPopup = null;
		public NGameObject.NObject.NField.NControl.AuctionSoldOutPopup AuctionSoldOutPopup { get { return auctionSoldOutPopup; } set { auctionSoldOutPopup = value; } }

		private NGameObject.NObject.NField.NControl.AuctionNoticePopup auctionNoticePopup = null;
		public NGameObject.NObject.NField.NControl.AuctionNoticePopup AuctionNoticePopup { get { return auctionNoticePopup; } set { auctionNoticePopup = value; } }

		private NGameObject.NObject.NField.NControl.AuctionOverhaulPopup auctionOverhaulPopup = null;
		public NGameObject.NObject.NField.NControl.AuctionOverhaulPopup AuctionOverhaulPopup { get { return auctionOverhaulPopup; } set { auctionOverhaulPopup = value; } }

		private NGameObject.NObject.NField.NControl.AuctionUnablePopup auctionUnablePopup = null;
		public NGameObject.NObject.NField.NControl.AuctionUnablePopup AuctionUnablePopup { get { return auctionUnablePopup; } set { auctionUnablePopup = value; } }

		/// <summary>
		/// The four random box popups (check, fail, result, retry fail) and RateInfoPopup are
		/// separate slots.
		/// </summary>
		private NGameObject.NObject.NField.NControl.RandomBoxCheckPopup randomBoxCheckPopup = null;
		public NGameObject.NObject.NField.NControl.RandomBoxCheckPopup RandomBoxCheckPopup { get { return randomBoxCheckPopup; } set { randomBoxCheckPopup = value; } }

		private NGameObject.NObject.NField.NControl.RandomBoxFailPopup randomBoxFailPopup = null;
		public NGameObject.NObject.NField.NControl.RandomBoxFailPopup RandomBoxFailPopup { get { return randomBoxFailPopup; } set { randomBoxFailPopup = value; } }

		private NGameObject.NObject.NField.NControl.RandomBoxResultPopup randomBoxResultPopup = null;
		public NGameObject.NObject.NField.NControl.RandomBoxResultPopup RandomBoxResultPopup { get { return randomBoxResultPopup; } set { randomBoxResultPopup = value; } }

		private NGameObject.NObject.NField.NControl.RandomBoxRetryFailPopup randomBoxRetryFailPopup = null;
		public NGameObject.NObject.NField.NControl.RandomBoxRetryFailPopup RandomBoxRetryFailPopup { get { return randomBoxRetryFailPopup; } set { randomBoxRetryFailPopup = value; } }

		private NGameObject.NObject.NField.NControl.RateInfoPopup rateInfoPopup = null;
		public NGameObject.NObject.NField.NControl.RateInfoPopup RateInfoPopup { get { return rateInfoPopup; } set { rateInfoPopup = value; } }

		private RoyalStyleResultPopup royalStyleResultPopup = null;
		public NGameObject.NObject.NField.NControl.RoyalStyleResultPopup RoyalStyleResultPopup { get { return royalStyleResultPopup; } set { royalStyleResultPopup = value; } }

		/// <summary>
		/// MasterPiece comes with its item-select and confirm popups in two more fields.
		/// </summary>
		private MasterPiece masterPiece = null;
		public NGameObject.NObject.NField.NControl.MasterPiece MasterPiece { get { return masterPiece; } set { masterPiece = value; } }

		private MasterPieceItemSelect masterPieceItemSelect = null;
		public NGameObject.NObject.NField.NControl.MasterPieceItemSelect MasterPieceItemSelect { get { return masterPieceItemSelect; } set { masterPieceItemSelect = value; } }

		private NGameObject.NObject.NField.NControl.MasterPieceConfirmPopup masterPieceConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.MasterPieceConfirmPopup MasterPieceConfirmPopup { get { return masterPieceConfirmPopup; } set { masterPieceConfirmPopup = value; } }

		private SystemTutorialUI systemTutorialUI = null;
		public SystemTutorialUI SystemTutorialUI { get { return systemTutorialUI; } set { systemTutorialUI = value; } }

		/// <summary>
		/// The attendance popups (AttendentPopup, AttendentNewPopup, AttendentnMonthPopup, the
		/// comeback and new semester popups and NewAttendentDay) are separate fields. The support
		/// panel buttons wired in LoadCompleteMainInterface get handlers but do not fill them.
		/// </summary>
		private AttendentPopup attendentPopup = null;
		public NGameObject.NObject.NField.NControl.AttendentPopup AttendentPopup { get { return attendentPopup; } set { attendentPopup = value; } }

		private CouponPopup couponPopup = null;
		public CouponPopup CouponPopup { get { return couponPopup; } set { couponPopup = value; } }

		private CristalNotEnoughPopup cristalNotEnoughPopup = null;
		public CristalNotEnoughPopup CristalNotEnoughPopup { get { return cristalNotEnoughPopup; } set { cristalNotEnoughPopup = value; } }

		private PartyChannelAwayPopup partyChannelAwayPopup = null;
		public PartyChannelAwayPopup PartyChannelAwayPopup { get { return partyChannelAwayPopup; } set { partyChannelAwayPopup = value; } }

		private AttendentNewPopup attendentNewPopup = null;
        public NGameObject.NObject.NField.NControl.AttendentNewPopup AttendentNewPopup { get { return attendentNewPopup; } set { attendentNewPopup = value; } }

        private AttendentnMonthPopup attendentnMonthPopup = null;
        public NGameObject.NObject.NField.NControl.AttendentnMonthPopup AttendentnMonthPopup{ get{ return attendentnMonthPopup; } set{ attendentnMonthPopup = value; } }

        private AttendanceComebackUserPopup attendanceComebackUserPopup = null;
        public AttendanceComebackUserPopup AttendanceComebackUserPopup { get { return attendanceComebackUserPopup; } set { attendanceComebackUserPopup = value; } }

        private AttendanceNewSemesterPopup attendanceNewSemesterPopup = null;
        public AttendanceNewSemesterPopup AttendanceNewSemesterPopup { get { return attendanceNewSemesterPopup; } set { attendanceNewSemesterPopup = value; } }

		/// <summary>
		/// Setup uses the short type name. Like its neighbours it stays null until assigned.
		/// </summary>
		private Setup setup = null;
		public Setup Setup { get { return setup; } set { setup = value; } }

		/// <summary>
		/// The bind item flow is held in four slots: popup, select, complete and send.
		/// </summary>
		private NGameObject.NObject.NField.NControl.BindItemPopup bindItemPopup = null;
		public NGameObject.NObject.NField.NControl.BindItemPopup BindItemPopup { get { return bindItemPopup; } set { bindItemPopup = value; } }

		private NGameObject.NObject.NField.NControl.BindItemSelectPopup bindItemSelectPopup = null;
		public NGameObject.NObject.NField.NControl.BindItemSelectPopup BindItemSelectPopup { get { return bindItemSelectPopup; } set { bindItemSelectPopup = value; } }

		private NGameObject.NObject.NField.NControl.BindItemComplatePopup bindItemComplatePopup = null;
		public NGameObject.NObject.NField.NControl.BindItemComplatePopup BindItemComplatePopup { get { return bindItemComplatePopup; } set { bindItemComplatePopup = value; } }

		private NGameObject.NObject.NField.NControl.BindItemSendPopup bindItemSendPopup = null;
		public NGameObject.NObject.NField.NControl.BindItemSendPopup BindItemSendPopup { get { return bindItemSendPopup; } set { bindItemSendPopup = value; } }

		private NGameObject.NObject.NField.NControl.ItemTeleportPopup itemTeleportPopup = null;
		public NGameObject.NObject.NField.NControl.ItemTeleportPopup ItemTeleportPopup { get { return itemTeleportPopup; } set { itemTeleportPopup = value; } }

		/// <summary>
		/// The newer disassemble controls are separate from Disassemble, DisassemblePopup and the
		/// rest above; filling one set never fills the other.
		/// </summary>
		private NGameObject.NObject.NField.NControl.DisassembleNew disassembleNew = null;
		public NGameObject.NObject.NField.NControl.DisassembleNew DisassembleNew { get { return disassembleNew; } set { disassembleNew = value; } }

		private NGameObject.NObject.NField.NControl.DisassembleNewConfirmPopup disassembleNewConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.DisassembleNewConfirmPopup DisassembleNewConfirmPopup { get { return disassembleNewConfirmPopup; } set { disassembleNewConfirmPopup = value; } }

		private NGameObject.NObject.NField.NControl.DisassembleWarningPopup disassembleWarningPopup = null;
		public NGameObject.NObject.NField.NControl.DisassembleWarningPopup DisassembleWarningPopup { get { return disassembleWarningPopup; } set { disassembleWarningPopup = value; } }

		private NGameObject.NObject.NField.NControl.AutoMovePopup autoMovePopup = null;
		public NGameObject.NObject.NField.NControl.AutoMovePopup AutoMovePopup { get { return autoMovePopup; } set { autoMovePopup = value; } }

		/// <summary>
		/// The Gacha control and its five popups from the NGacha namespace are independent slots.
		/// </summary>
		private NGameObject.NObject.NField.NControl.Gacha gacha = null;
		public NGameObject.NObject.NField.NControl.Gacha Gacha { get { return gacha; } set { gacha = value; } }

		private NGameObject.NObject.NField.NControl.NGacha.GachaConfirmPopup gachaConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.NGacha.GachaConfirmPopup GachaConfirmPopup { get { return gachaConfirmPopup; } set { gachaConfirmPopup = value; } }

		private NGameObject.NObject.NField.NControl.NGacha.GachaLevelConfirmPopup gachaLevelConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.NGacha.GachaLevelConfirmPopup GachaLevelConfirmPopup { get { return gachaLevelConfirmPopup; } set { gachaLevelConfirmPopup = value; } }

		private NGameObject.NObject.NField.NControl.NGacha.GachaResultPopup gachaResultPopup = null;
		public NGameObject.NObject.NField.NControl.NGacha.GachaResultPopup GachaResultPopup { get { return gachaResultPopup; } set { gachaResultPopup = value; } }

		private NGameObject.NObject.NField.NControl.NGacha.GachaFailPopup gachaFailPopup = null;
		public NGameObject.NObject.NField.NControl.NGacha.GachaFailPopup GachaFailPopup { get { return gachaFailPopup; } set { gachaFailPopup = value; } }

		private NGameObject.NObject.NField.NControl.NGacha.GachaLackCristalPopup gachaLackCristalPopup = null;
		public NGameObject.NObject.NField.NControl.NGacha.GachaLackCristalPopup GachaLackCristalPopup { get { return gachaLackCristalPopup; } set { gachaLackCristalPopup = value; } }

		/// <summary>
		/// AssociationPopup and AssociationIDListPopup are separate. IDPopup below comes from the
		/// NDuty namespace despite sitting beside them.
		/// </summary>
		private NGameObject.NObject.NField.NControl.AssociationPopup associationPopup = null;
		public NGameObject.NObject.NField.NControl.AssociationPopup AssociationPopup { get { return associationPopup; } set { associationPopup = value; } }

		private NGameObject.NObject.NField.NControl.LaunchingEventReward launchingEventReward = null;
		public NGameObject.NObject.NField.NControl.LaunchingEventReward LaunchingEventReward { get { return launchingEventReward; } set { launchingEventReward = value; } }

		private CheerupPackagePopup cheerupPackagePopup = null;
		public NGameObject.NObject.NField.NControl.CheerupPackagePopup CheerupPackagePopup { get { return cheerupPackagePopup; } set { cheerupPackagePopup = value; } }

		private AssociationIDListPopup associationIDListPopup = null;
		public NGameObject.NObject.NField.NControl.AssociationIDListPopup AssociationIDListPopup { get { return associationIDListPopup; } set { associationIDListPopup = value; } }

		private NGameObject.NObject.NField.NControl.NDuty.IDPopup idPopup = null;
		public NGameObject.NObject.NField.NControl.NDuty.IDPopup IDPopup { get { return idPopup; } set { idPopup = value; } }

		private NGameObject.NObject.NField.NControl.NormalPackagePopup normalPackagePopup = null;
		public NGameObject.NObject.NField.NControl.NormalPackagePopup NormalPackagePopup { get { return normalPackagePopup; } set { normalPackagePopup = value; } }

		private NGameObject.NObject.NField.NControl.LaunchingEventNotifyPopup launchingEventNotifyPopup = null;
		public NGameObject.NObject.NField.NControl.LaunchingEventNotifyPopup LaunchingEventNotifyPopup { get { return launchingEventNotifyPopup; } set { launchingEventNotifyPopup = value; } }

		private NGameObject.NObject.NField.NControl.BreakTheLimitNotifyPopup breakTheLimitNotifyPopup = null;
		public NGameObject.NObject.NField.NControl.BreakTheLimitNotifyPopup BreakTheLimitNotifyPopup { get { return breakTheLimitNotifyPopup; } set { breakTheLimitNotifyPopup = value; } }

		/// <summary>
		/// MaintenancePopup is a slot, while Maintenance further down is a helper always created in
		/// the constructor.
		/// </summary>
		private NGameObject.NObject.NField.NControl.MaintenancePopup maintenancePopup = null;
		public NGameObject.NObject.NField.NControl.MaintenancePopup MaintenancePopup { get { return maintenancePopup; } set { maintenancePopup = value; } }

		/// <summary>
		/// QuickShopPopup and QuickContentsPopup are plain slots. The menu bar's quick shop entry
		/// is given its handler in LoadCompleteMainInterface.
		/// </summary>
		private NGameObject.NObject.NField.NControl.QuickShopPopup quickShopPopup = null;
		public NGameObject.NObject.NField.NControl.QuickShopPopup QuickShopPopup { get { return quickShopPopup; } set { quickShopPopup = value; } }

		private NGameObject.NObject.NField.NControl.QuickContentsPopup quickContentsPopup = null;
		public NGameObject.NObject.NField.NControl.QuickContentsPopup QuickContentsPopup { get { return quickContentsPopup; } set { quickContentsPopup = value; } }

		private NGameObject.NObject.NField.NControl.BuffInfoPopup buffInfoPopup = null;
		public NGameObject.NObject.NField.NControl.BuffInfoPopup BuffInfoPopup { get { return buffInfoPopup; } set { buffInfoPopup = value; } }

		/// <summary>
		/// LevelRewardPopup, LimitedLevelRewardPopup, the two LevelRewardNewPopup slots and
		/// LevelRewardHighPopup are five separate fields.
		/// </summary>
		private LevelRewardPopup levelRewardPopup = null;
		public NGameObject.NObject.NField.NControl.LevelRewardPopup LevelRewardPopup { get { return levelRewardPopup; } set { levelRewardPopup = value; } }

		/// <summary>
		/// A second field of the LevelRewardPopup type, so two level reward popups of the same type
		/// can be held at once.
		/// </summary>
		private LevelRewardPopup limitedLevelRewardPopup = null;
		public NGameObject.NObject.NField.NControl.LevelRewardPopup LimitedLevelRewardPopup { get { return limitedLevelRewardPopup; } set { limitedLevelRewardPopup = value; } }

		private LevelRewardNewPopup levelRewardNewPopup = null;
		public NGameObject.NObject.NField.NControl.LevelRewardNewPopup LevelRewardNewPopup { get { return levelRewardNewPopup; } set { levelRewardNewPopup = value; } }

		/// <summary>
		/// A second LevelRewardNewPopup field, kept apart from LevelRewardNewPopup above and set
		/// independently of it.
		/// </summary>
		private LevelRewardNewPopup levelRewardNewPopup_20170831 = null;
		public NGameObject.NObject.NField.NControl.LevelRewardNewPopup LevelRewardNewPopup_20170831 { get { return levelRewardNewPopup_20170831; } set { levelRewardNewPopup_20170831 = value; } }

		private LevelRewardHighPopup levelRewardHighPopup = null;
		public NGameObject.NObject.NField.NControl.LevelRewardHighPopup LevelRewardHighPopup { get { return levelRewardHighPopup; } set { levelRewardHighPopup = value; } }

		private HotTimeEffect hottimeEffect = null;
		public NGameObject.NObject.NField.NControl.HotTimeEffect HotTimeEffect { get { return hottimeEffect; } set { hottimeEffect = value; } }

		private MacroPreventPopup macroPreventPopup = null;
		public NGameObject.NObject.NField.NControl.MacroPreventPopup MacroPreventPopup { get { return macroPreventPopup; } set { macroPreventPopup = value; } }

		/// <summary>
		/// The nickname change popup uses the field-specific NickNameChangePopupField type. Its
		/// confirm, complete and fail popups come from the NNicknameChange namespace.
		/// </summary>
		private NickNameChangePopupField nicknameChangePopupField = null;
		public NGameObject.NObject.NField.NControl.NickNameChangePopupField NicknameChangePopupField { get { return nicknameChangePopupField; } set { nicknameChangePopupField = value; } }

		private NGameObject.NObject.NField.NControl.NNicknameChange.NickNameChangeConfirmPopup nicknameChangeConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.NNicknameChange.NickNameChangeConfirmPopup NicknameChangeConfirmPopup { get { return nicknameChangeConfirmPopup; } set { nicknameChangeConfirmPopup = value; } }

		private NGameObject.NObject.NField.NControl.NNicknameChange.NickNameChangeCompletePopup nicknameChangeCompletePopup = null;
		public NGameObject.NObject.NField.NControl.NNicknameChange.NickNameChangeCompletePopup NicknameChangeCompletePopup { get { return nicknameChangeCompletePopup; } set { nicknameChangeCompletePopup = value; } }

		private NGameObject.NObject.NField.NControl.NNicknameChange.NickNameChangeFailPopup nicknameChangeFailPopup = null;
		public NGameObject.NObject.NField.NControl.NNicknameChange.NickNameChangeFailPopup NicknameChangeFailPopup { get { return nicknameChangeFailPopup; } set { nicknameChangeFailPopup = value; } }

		private NGameObject.NObject.NField.NControl.BoxInfoPopup boxInfoPopup = null;
		public NGameObject.NObject.NField.NControl.BoxInfoPopup BoxInfoPopup { get { return boxInfoPopup; } set { boxInfoPopup = value; } }

		private ChatMacroPopup chatMacroPopup = null;
		public NGameObject.NObject.NField.NControl.ChatMacroPopup ChatMacroPopup { get { return chatMacroPopup; } set { chatMacroPopup = value; } }

		private RankingPopup rankingPopup = null;
		public NGameObject.NObject.NField.NControl.RankingPopup RankingPopup { get { return rankingPopup; } set { rankingPopup = value; } }

		private RankingNoticePopup rankingNoticePopup = null;
		public NGameObject.NObject.NField.NControl.RankingNoticePopup RankingNoticePopup { get { return rankingNoticePopup; } set { rankingNoticePopup = value; } }

		private PartyLeavePopup partyLeavePopup = null;
		public NGameObject.NObject.NField.NControl.PartyLeavePopup PartyLeavePopup { get { return partyLeavePopup; } set { partyLeavePopup = value; } }

		private ItemQuickSlotRegistPopup itemQuickSlotRegistPopup = null;
		public NGameObject.NObject.NField.NControl.ItemQuickSlotRegistPopup ItemQuickSlotRegistPopup { get { return itemQuickSlotRegistPopup; } set { itemQuickSlotRegistPopup = value; } }

		private BlessingInfo blessingInfo = null;
		public NGameObject.NObject.NField.NControl.BlessingInfo BlessingInfo { get { return blessingInfo; } set { blessingInfo = value; } }

		/// <summary>
		/// global:: makes the name lookup start at the root namespace, so the type resolves from
		/// the top-level NGameObject whatever namespace encloses it.
		/// </summary>
		private global::NGameObject.NObject.NField.NControl.NThemaDungeon.NDailyDungeon.DailyDungeon dailyDungeon = null;

		public global::NGameObject.NObject.NField.NControl.NThemaDungeon.NDailyDungeon.DailyDungeon DailyDungeon { get { return dailyDungeon; } set { dailyDungeon = value; } }

		private global::NGameObject.NObject.NField.NControl.NThemaDungeon.NDailyDungeon.Panel dailyDungeonPanel = null;

		public global::NGameObject.NObject.NField.NControl.NThemaDungeon.NDailyDungeon.Panel DailyDungeonPanel { get { return dailyDungeonPanel; } set { dailyDungeonPanel = value; } }

		/// <summary>
		/// The net pyramid controls (NetPyramid, WaitRoom, EyeItemPopup, Panel, ResultPopup) are
		/// spread over this and the following fields, all from the NNetPyramid namespace.
		/// </summary>
		private global::NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.NetPyramid netPyramid = null;

		public global::NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.NetPyramid NetPyramid { get { return netPyramid; } set { netPyramid = value; } }

		/// <summary>
		/// The mulung dojo controls run from here to MulungDojoTicketLackPopup, including
		/// RoundTitle.
		/// </summary>
		private global::NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo.MulungDojo mulungDojo = null;

		public global::NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo.MulungDojo MulungDojo { get { return mulungDojo; } set { mulungDojo = value; } }

		private global::NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo.MulungDojoResultPopup mulungDojoResultPopup = null;

		public global::NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo.MulungDojoResultPopup MulungDojoResultPopup { get { return mulungDojoResultPopup; } set { mulungDojoResultPopup = value; } }

		private global::NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo.MulungDojoExitPopup mulungDojoExitPopup = null;

		public global::NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo.MulungDojoExitPopup MulungDojoExitPopup { get { return mulungDojoExitPopup; } set { mulungDojoExitPopup = value; } }

		private global::NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo.MulungDojoPanel mulungDojoPanel = null;

		public global::NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo.MulungDojoPanel MulungDojoPanel { get { return mulungDojoPanel; } set { mulungDojoPanel = value; } }

		private global::NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo.RoundTitle roundTitle = null;

		public global::NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo.RoundTitle RoundTitle { get { return roundTitle; } set { roundTitle = value; } }

        private global::NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo.MulungDojoTicketLackPopup mulungDojoTicketLackPopup = null;

        public global::NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo.MulungDojoTicketLackPopup MulungDojoTicketLackPopup { get { return mulungDojoTicketLackPopup; } set { mulungDojoTicketLackPopup = value; } }

        private global::NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.WaitRoom netPyramidWaitRoom = null;

		public global::NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.WaitRoom NetPyramidWaitRoom { get { return netPyramidWaitRoom; } set { netPyramidWaitRoom = value; } }

		private global::NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.EyeItemPopup eyeItemPopup = null;

		public global::NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.EyeItemPopup EyeItemPopup { get { return eyeItemPopup; } set { eyeItemPopup = value; } }

		private global::NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.Panel netPyramidPanel = null;

		public global::NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.Panel NetPyramidPanel { get { return netPyramidPanel; } set { netPyramidPanel = value; } }

		private global::NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.ResultPopup netPyramidResultPopup = null;

		public global::NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.ResultPopup NetPyramidResultPopup { get { return netPyramidResultPopup; } set { netPyramidResultPopup = value; } }

		/// <summary>
		/// QuestDungeon, its wait room and panel come from NQuestDungeon. They are separate from
		/// the QuestMenu controls and the Quest helper.
		/// </summary>
		private global::NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.QuestDungeon questDungeon = null;

		public global::NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.QuestDungeon QuestDungeon { get { return questDungeon; } set { questDungeon = value; } }

		private global::NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.QuestWaitRoom questDungeonWaitRoom = null;

		public global::NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.QuestWaitRoom QuestDungeonWaitRoom { get { return questDungeonWaitRoom; } set { questDungeonWaitRoom = value; } }

		private global::NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.Panel questDungeonPanel = null;

		public global::NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.Panel QuestDungeonPanel { get { return questDungeonPanel; } set { questDungeonPanel = value; } }

#region Add System Tutotrial
		/// <summary>
		/// No access modifier, so private; the property is the only way in from outside.
		/// </summary>
		SystemTutorialEntryPopup systemTutorialEntryPopup = null;
		public SystemTutorialEntryPopup SystemTutorialEntryPopup { get { return systemTutorialEntryPopup; } set { systemTutorialEntryPopup = value; } }
#endregion Add System Tutotrial

		/// <summary>
		/// The two chair message popups are independent slots.
		/// </summary>
		private ChairMessagePopup chairMessagePopup = null;
		public NGameObject.NObject.NField.NControl.ChairMessagePopup ChairMessagePopup { get { return chairMessagePopup; } set { chairMessagePopup = value; } }

		private ChairMessageFailPopup chairMessageFailPopup = null;
		public NGameObject.NObject.NField.NControl.ChairMessageFailPopup ChairMessageFailPopup { get { return chairMessageFailPopup; } set { chairMessageFailPopup = value; } }

        /// <summary>
        /// MurungRewardPopup and MurungRewardInfoPopup are separate fields.
        /// </summary>
        private MurungRewardPopup murungRewardPopup = null;
        public NGameObject.NObject.NField.NControl.MurungRewardPopup MurungRewardPopup { get { return murungRewardPopup; } set { murungRewardPopup = value; } }

        private MurungRewardInfoPopup murungRewardInfoPopup = null;
        public NGameObject.NObject.NField.NControl.MurungRewardInfoPopup MurungRewardInfoPopup { get { return murungRewardInfoPopup; } set { murungRewardInfoPopup = value; } }


		/// <summary>
		/// The jewel attach, detach, page expand and change controls are written with
		/// global-qualified types but behave like the other settable slots.
		/// </summary>
		private global::NGameObject.NObject.NField.NControl.JewelAttach jewelAttach = null;
		public global::NGameObject.NObject.NField.NControl.JewelAttach JewelAttach { get { return jewelAttach; } set { jewelAttach=value;} }

		private global::NGameObject.NObject.NField.NControl.JewelDetach jewelDetach = null;
		public global::NGameObject.NObject.NField.NControl.JewelDetach JewelDetach { get { return jewelDetach; } set { jewelDetach=value;} }

		private global::NGameObject.NObject.NField.NControl.JewelPageExpand jewelPageExpand = null;
		public global::NGameObject.NObject.NField.NControl.JewelPageExpand JewelPageExpand { get { return jewelPageExpand; } set { jewelPageExpand=value;} }

		private global::NGameObject.NObject.NField.NControl.JewelChangePopup jewelChangePopup = null;
		public global::NGameObject.NObject.NField.NControl.JewelChangePopup JewelChangePopup { get { return jewelChangePopup; } set { jewelChangePopup=value;} }

		/// <summary>
		/// DirectUpgradePopup and StepUpgradePopup are two separate fields, neither linked to
		/// Upgrade or UpgradeResultPopup.
		/// </summary>
		private global::NGameObject.NObject.NField.NControl.DirectUpgradePopup directUpgradePopup = null;
		public global::NGameObject.NObject.NField.NControl.DirectUpgradePopup DirectUpgradePopup { get { return directUpgradePopup; } set { directUpgradePopup=value;} }

		private global::NGameObject.NObject.NField.NControl.StepUpgradePopup stepUpgradePopup = null;
		public global::NGameObject.NObject.NField.NControl.StepUpgradePopup StepUpgradePopup { get { return stepUpgradePopup; } set { stepUpgradePopup=value;} }

		private global::NGameObject.NObject.NField.NControl.InocentItemPopup inocentItemPopup = null;
		public global::NGameObject.NObject.NField.NControl.InocentItemPopup InocentItemPopup { get { return inocentItemPopup; } set { inocentItemPopup = value; } }

		private NGameObject.NObject.NField.NControl.ScreenFx screenFx = null;
		public NGameObject.NObject.NField.NControl.ScreenFx ScreenFx { get { return screenFx; } set { screenFx = value; } }

		/// <summary>
		/// MegaphoneItem and its regist popup are separate from Megaphone, MegaphoneNH and
		/// MegaphoneThreeLine above.
		/// </summary>
		private NGameObject.NObject.NField.NControl.MegaphoneItem megaphoneItem = null;
		public NGameObject.NObject.NField.NControl.MegaphoneItem MegaphoneItem { get { return megaphoneItem; } set { megaphoneItem = value; } }

		private NGameObject.NObject.NField.NControl.MegaphoneItemRegistPopup megaphoneItemRegistPopup = null;
		public NGameObject.NObject.NField.NControl.MegaphoneItemRegistPopup MegaphoneItemRegistPopup { get { return megaphoneItemRegistPopup; } set { megaphoneItemRegistPopup = value; } }

		private NGameObject.NObject.NField.NControl.ChangeLeaderNoticePopup changeLeaderNoticePopup = null;
		public NGameObject.NObject.NField.NControl.ChangeLeaderNoticePopup ChangeLeaderNoticePopup { get { return changeLeaderNoticePopup; } set { changeLeaderNoticePopup = value; } }

		/// <summary>
		/// The star force field warp popup and its confirm popup are two fields, so the confirm
		/// step can be held while the first popup is still set.
		/// </summary>
		private NGameObject.NObject.NField.NControl.StarForceFieldWarpPopup starForceFieldWarpPopup = null;
		public NGameObject.NObject.NField.NControl.StarForceFieldWarpPopup StarForceFieldWarpPopup { get { return starForceFieldWarpPopup; } set { starForceFieldWarpPopup = value; } }

		private NGameObject.NObject.NField.NControl.StarForceFieldWarpConfirmPopup starForceFieldWarpConfirmPopup = null;
		public NGameObject.NObject.NField.NControl.StarForceFieldWarpConfirmPopup StarForceFieldWarpConfirmPopup { get { return starForceFieldWarpConfirmPopup; } set { starForceFieldWarpConfirmPopup = value; } }

		private NGameObject.NObject.NField.NControl.NoticeWritePopup noticeWritePopup = null;
		public NGameObject.NObject.NField.NControl.NoticeWritePopup NoticeWritePopup { get { return noticeWritePopup; } set { noticeWritePopup = value; } }

		/// <summary>
		/// PartyPopup and PartyCreatePopup are plain slots. LoadCompleteMainInterface separately
		/// initialises and closes the HUD's party panel.
		/// </summary>
		private NGameObject.NObject.NField.NControl.PartyPopup partyPopup = null;
		public NGameObject.NObject.NField.NControl.PartyPopup PartyPopup { get { return partyPopup; } set { partyPopup = value; } }

		private NGameObject.NObject.NField.NControl.Store store = null;
		public NGameObject.NObject.NField.NControl.Store Store { get { return store; } set { store = value; } }

		private NGameObject.NObject.NField.NControl.GoldApplePopup goldApplePopup = null;
		public NGameObject.NObject.NField.NControl.GoldApplePopup GoldApplePopup { get { return goldApplePopup; } set { goldApplePopup = value; } }

		private NGameObject.NObject.NField.NControl.GuildAttendance guildAttendance = null;
		public NGameObject.NObject.NField.NControl.GuildAttendance GuildAttendance { get { return guildAttendance; } set { guildAttendance = value; } }

		private NGameObject.NObject.NField.NControl.DeleteNoticePopup deleteNoticePopup = null;
		public NGameObject.NObject.NField.NControl.DeleteNoticePopup DeleteNoticePopup { get { return deleteNoticePopup; } set { deleteNoticePopup = value; } }

		/// <summary>
		/// CameraSizeSetting is a UI slot. The Camera helper with its nine cameras is built in the
		/// constructor and has no setter.
		/// </summary>
		private NGameObject.NObject.NField.NControl.CameraSizeSetting cameraSizeSetting = null;
		public NGameObject.NObject.NField.NControl.CameraSizeSetting CameraSizeSetting { get { return cameraSizeSetting; } set { cameraSizeSetting = value; } }

		private NGameObject.NObject.NField.NControl.ForgePopup forgePopup = null;
		public NGameObject.NObject.NField.NControl.ForgePopup ForgePopup { get { return forgePopup; } set { forgePopup = value; } }

		/// <summary>
		/// PopupControl is a plain slot, held like any other popup field.
		/// </summary>
		private NGameObject.NObject.NField.NControl.PopupControl popupControl = null;
		public NGameObject.NObject.NField.NControl.PopupControl PopupControl { get { return popupControl; } set { popupControl = value; } }

		private NGameObject.NObject.NField.NControl.EventRockPaperScissors eventRockPaperScissors = null;
		public NGameObject.NObject.NField.NControl.EventRockPaperScissors EventRockPaperScissors { get { return eventRockPaperScissors; } set { eventRockPaperScissors = value; } }

		/// <summary>
		/// The OX quiz interface and invite are UI slots, separate from the QuizDungeon helper that
		/// the constructor creates and initialises.
		/// </summary>
		private NGameObject.NObject.NField.NControl.OxQuizInterface oxQuizInterface = null;
		public NGameObject.NObject.NField.NControl.OxQuizInterface OxQuizInterface { get { return oxQuizInterface; } set { oxQuizInterface = value; } }

		private NGameObject.NObject.NField.NControl.OxQuizInvite oxQuizInvite = null;
		public NGameObject.NObject.NField.NControl.OxQuizInvite OxQuizInvite { get { return oxQuizInvite; } set { oxQuizInvite = value; } }

		private NGameObject.NObject.NField.NControl.PartyCreatePopup partyCreatePopup = null;
		public NGameObject.NObject.NField.NControl.PartyCreatePopup PartyCreatePopup { get { return partyCreatePopup; } set { partyCreatePopup = value; } }

		private NGameObject.NObject.NField.NControl.EventPlayTime eventPlayTime = null;
		public NGameObject.NObject.NField.NControl.EventPlayTime EventPlayTime { get { return eventPlayTime; } set { eventPlayTime = value; } }

		private NGameObject.NObject.NField.NControl.NewAttendentDay newAttendentDay = null;
		public NGameObject.NObject.NField.NControl.NewAttendentDay NewAttendentDay { get { return newAttendentDay; } set { newAttendentDay = value; } }
		#endregion NGameObject.NObject.NField.NControl.*

		#region System Tutotiral cinema
		/// <summary>
		/// A private field behind a plain property. Like the popup slots it is null until assigned.
		/// </summary>
		Cinema cinema = null;
		public Cinema Cinema
		{
			get
			{
				return cinema;
			}
			set
			{
				cinema = value;
			}
		}
		#endregion System Tutorial cinema

		#region System Tutorial
		/// <summary>
		/// Separate from TutorialSkipPopup above; both can be set at once.
		/// </summary>
		SystemTutorialSkipPopup systemtutorialSkipPopup = null;
		public SystemTutorialSkipPopup SystemTutorialSkipPopup { get { return systemtutorialSkipPopup; } set { systemtutorialSkipPopup = value; } }
		#endregion System Tutorial

		#region [NGameObject.NObject.NField.Scene.*
		/// <summary>
		/// Created first in the constructor, and its nine cameras are parented under the game
		/// entity. There is no setter, so one Camera instance serves the whole Field.
		/// </summary>
		private NGameObject.NObject.NField.Camera camera = null;
		public NGameObject.NObject.NField.Camera Camera { get { return camera; } }

		/// <summary>
		/// Built with both the game and the UI entity of the window. Read-only after construction.
		/// </summary>
		private NGameObject.NObject.NField.World world = null;
		public NGameObject.NObject.NField.World World { get { return world; } }

		/// <summary>
		/// Not created in the constructor, so it is null until outside code assigns the player's
		/// agent.
		/// </summary>
		private NGameObject.NObject.NField.Agent pc = null;
		public NGameObject.NObject.NField.Agent PC { get { return pc; } set { pc = value; } }

		/// <summary>
		/// Reads through PC on every access rather than caching, so it follows whatever agent PC
		/// holds now. PC and its BaseServant must both be set, or the read throws
		/// NullReferenceException.
		/// </summary>
		public NGameObject.NObject.NField.Agent BaseServant { get { return this.PC.BaseServant.ServantAgent; } }

		/// <summary>
		/// The scene helpers below are created once in the constructor and exposed without setters,
		/// so their references stay fixed for the life of the Field. Pool and EffectManager are the
		/// exceptions in how they are declared.
		/// </summary>
		private NGameObject.NObject.NField.ActorLayer actorLayer = null;
		public NGameObject.NObject.NField.ActorLayer ActorLayer { get { return actorLayer; } }

		private NGameObject.NObject.NField.AttackTimer attackTimer = null;
		public NGameObject.NObject.NField.AttackTimer AttackTimer { get { return attackTimer; } }

		private NGameObject.NObject.NField.Toggle toggle = null;
		public NGameObject.NObject.NField.Toggle Toggle { get { return toggle; } }

		/// <summary>
		/// The two damage font helpers are built with the game entity's transform, so their output
		/// sits under the same root as the cameras.
		/// </summary>
		private NGameObject.NObject.NField.DamageFont damageFont = null;
		public NGameObject.NObject.NField.DamageFont DamageFont { get { return damageFont; } }
		
		private NGameObject.NObject.NField.DamageFont2 damageFont2 = null;
		public NGameObject.NObject.NField.DamageFont2 DamageFont2 { get { return damageFont2; } }

		/// <summary>
		/// Created in the constructor. OnRelease closes it and sets it to null, so this getter
		/// returns null after release.
		/// </summary>
		private NGameObject.NObject.NField.NHud.NProceduralHud.Pool proceduralHud = null;
		public NGameObject.NObject.NField.NHud.NProceduralHud.Pool ProceduralHud { get { return proceduralHud; } }

		/// <summary>
		/// The property is spelled ChitChatManager while the field is chitchatManager. Both refer
		/// to the same object created in the constructor.
		/// </summary>
		private NGameObject.NObject.NField.ChitchatManager chitchatManager = null;
		public NGameObject.NObject.NField.ChitchatManager ChitChatManager { get { return chitchatManager; } }

		/// <summary>
		/// Constructed with two numeric arguments in the constructor; read-only afterwards.
		/// </summary>
		private NGameObject.NObject.NField.RecommendFriend recommendFriend = null;
		public NGameObject.NObject.NField.RecommendFriend RecommendFriend { get { return recommendFriend; } }

		private NGameObject.NObject.NField.Navigation navigation = null;
		public NGameObject.NObject.NField.Navigation Navigation { get { return navigation; } }

		/// <summary>
		/// An auto-property with a private setter. The constructor assigns it once and outside code
		/// can only read it.
		/// </summary>
		public NGameObject.NObject.NField.EffectManager EffectManager { get; private set; }

		/// <summary>
		/// AnnounceFontManager is a helper, distinct from the AnnounceFontPool UI control that the
		/// constructor loads through Loader.
		/// </summary>
		private NGameObject.NObject.NField.AnnounceFontManager announceFontManager = null;
		public NGameObject.NObject.NField.AnnounceFontManager AnnounceFontManager { get { return announceFontManager; } }

		private NGameObject.NObject.NField.Quest quest = null;
		public NGameObject.NObject.NField.Quest Quest { get { return quest; } }

		private NGameObject.NObject.NField.GuildAgit guildAgit = null;
		public NGameObject.NObject.NField.GuildAgit GuildAgit { get { return guildAgit; } }

		/// <summary>
		/// Stamina, TimeSlow and Control are created in the constructor back to back and have
		/// getters only.
		/// </summary>
		private NGameObject.NObject.NField.Stamina stamina = null;
		public NGameObject.NObject.NField.Stamina Stamina { get { return stamina; } }
		private NGameObject.NObject.NField.TimeSlow timeSlow = null;
		public NGameObject.NObject.NField.TimeSlow TimeSlow { get { return timeSlow; } }
		private NGameObject.NObject.NField.Control control = null;
		public NGameObject.NObject.NField.Control Control { get { return control; } }

		/// <summary>
		/// Lazily created. The field initializer and the constructor both leave it null, so the
		/// first read of WarpLoader is what builds the object.
		/// </summary>
		NGameObject.NObject.NField.WarpLoader warpLoader = null;
		public NGameObject.NObject.NField.WarpLoader WarpLoader
		{
			get
			{
				// WarpLoader is added with AddComponent, so it is a Unity component and this
				// comparison uses Unity's overloaded equality. A loader whose GameObject has been
				// destroyed also counts as null, and a fresh one is then made.
				if (null == warpLoader)
				{
					// Creates a new GameObject named WarpLoader in the scene and adds the
					// component to it; the component is what the field keeps.
					warpLoader = new GameObject("WarpLoader").AddComponent<NGameObject.NObject.NField.WarpLoader>();
					// Parents the new object under the game entity, the same root as the cameras
					// and the Ownerless and LogicAgentRoot objects.
					warpLoader.transform.parent = Window.Form.GameEntity.GameObject.transform;
				}

				return warpLoader;
			}
		}

		/// <summary>
		/// Three separate CoolTime instances, so skill, item and guild buff cooldowns are tracked
		/// apart and changing one never affects another.
		/// </summary>
		private NGameObject.NObject.NField.CoolTime skillCoolTime = null;
		public NGameObject.NObject.NField.CoolTime SkillCoolTime { get { return skillCoolTime; } }

		private NGameObject.NObject.NField.CoolTime itemCoolTime = null;
		public NGameObject.NObject.NField.CoolTime ItemCoolTIme { get { return itemCoolTime; } }

		private NGameObject.NObject.NField.CoolTime guildBuffCoolTime = null;
		public NGameObject.NObject.NField.CoolTime GuildBuffCoolTime { get { return guildBuffCoolTime; } }

		/// <summary>
		/// Distinct from SystemTutorial, the property further down that the constructor also fills.
		/// </summary>
		private NGameObject.NObject.NField.TutorialManager tutorialManager = null;
		public NGameObject.NObject.NField.TutorialManager TutorialManager { get { return tutorialManager; } }
        
		private NGameObject.NObject.NField.Guild guild = null;
		public NGameObject.NObject.NField.Guild Guild { get { return guild; } }

		private NGameObject.NObject.NField.SecondJump secondJump = null;
		public NGameObject.NObject.NField.SecondJump SecondJump { get { return secondJump; } }

		/// <summary>
		/// A public auto-property with a public setter. The constructor fills it with a Pool built
		/// on the game entity, but outside code may replace it.
		/// </summary>
		public NGameObject.NObject.NField.Pool Pool { get; set; }

		/// <summary>
		/// FeverBuffManager and AranBoostManager are created together in the constructor and have
		/// getters only.
		/// </summary>
		private NGameObject.NObject.NField.FeverBuffManager feverBuffManager = null;
		public NGameObject.NObject.NField.FeverBuffManager FeverBuffManager { get { return feverBuffManager; } }

		private NGameObject.NObject.NField.AranBoostManager aranBoostManager = null;
		public NGameObject.NObject.NField.AranBoostManager AranBoostManager { get { return aranBoostManager; } }

		private NGameObject.NObject.NField.SkillPreProcessor skillPreProcessor = null;
		public NGameObject.NObject.NField.SkillPreProcessor SkillPreProcessor { get { return skillPreProcessor; } }

		private NGameObject.NObject.NField.ComparedEquip comparedEquip = null;
		public NGameObject.NObject.NField.ComparedEquip ComparedEquip { get { return comparedEquip; } }

		/// <summary>
		/// QuickEquipManager is constructed with a numeric argument; QuickSkillManager takes none.
		/// Both are fixed after construction.
		/// </summary>
		private NGameObject.NObject.NField.QuickEquipManager quickEquipManager = null;
		public NGameObject.NObject.NField.QuickEquipManager QuickEquipManager { get { return quickEquipManager; } }

		private NGameObject.NObject.NField.QuickSkillManager quickSkillManager = null;
		public NGameObject.NObject.NField.QuickSkillManager QuickSkillManager { get { return quickSkillManager; } }

		private NGameObject.NObject.NField.Combat combat = null;
		public NGameObject.NObject.NField.Combat Combat { get { return combat; } }

		private NGameObject.NObject.NField.NotifyHudManager notifyHudManager = null;
		public NGameObject.NObject.NField.NotifyHudManager NotifyHudManager { get { return notifyHudManager; } }

		private NGameObject.NObject.NField.MenuVisible menuVisible = null;
		public NGameObject.NObject.NField.MenuVisible MenuVisible { get { return menuVisible; } }

		private NGameObject.NObject.NField.CheerupPackage cheerupPackage = null;
		public NGameObject.NObject.NField.CheerupPackage CheerupPackage { get { return cheerupPackage; } }

		private NGameObject.NObject.NField.AutoHunt autoHunt = null;
		public NGameObject.NObject.NField.AutoHunt AutoHunt { get { return autoHunt; } }

		/// <summary>
		/// The maintenance helper is always present, unlike the MaintenancePopup slot above.
		/// </summary>
		private NGameObject.NObject.NField.Maintenance maintenance = null;
		public NGameObject.NObject.NField.Maintenance Maintenance { get { return maintenance; } }

		private NGameObject.NObject.NField.RemoveShotEffect removeShotEffect = null;
		public NGameObject.NObject.NField.RemoveShotEffect RemoveShotEffect { get { return removeShotEffect; } }

		private NGameObject.NObject.NField.TotemRemoteControl totemRemoteControl = null;
		public NGameObject.NObject.NField.TotemRemoteControl TotemRemoteControl { get { return totemRemoteControl; } }

		/// <summary>
		/// PathFinding and QuestNavigation are built one after the other in the constructor and are
		/// read-only.
		/// </summary>
		private NGameObject.NObject.NField.PathFinding pathFinding = null;
		public NGameObject.NObject.NField.PathFinding PathFinding { get { return pathFinding; } }

		private NGameObject.NObject.NField.QuestNavigation questNavigation = null;
		public NGameObject.NObject.NField.QuestNavigation QuestNavigation { get { return questNavigation; } }

		private NGameObject.NObject.NField.DutyFestival dutyFestival = null;
		public NGameObject.NObject.NField.DutyFestival DutyFestival { get { return dutyFestival; } }

		private NGameObject.NObject.NField.StarforceGauge starforceGauge = null;
		public NGameObject.NObject.NField.StarforceGauge StarforceGauge { get { return starforceGauge; } }

		private NGameObject.NObject.NField.DutyRing dutyRing = null;
		public NGameObject.NObject.NField.DutyRing DutyRing { get { return dutyRing; } }

		/// <summary>
		/// The only helper whose Initialize the constructor calls right after creating it.
		/// </summary>
		private NGameObject.NObject.NField.QuizDungeon quizDungeon = null;
		public NGameObject.NObject.NField.QuizDungeon QuizDungeon { get { return quizDungeon; } }
		#endregion [NGameObject.NObject.NField.Scene.*

		/// <summary>
		/// A plain flag, false when the Field is built; nothing in the class reads it, so its
		/// meaning comes from whoever sets it.
		/// </summary>
		private bool isLockPackageUpdate = false;
		public bool IsLockPackageUpdate
		{
			get
			{
				return isLockPackageUpdate;
			}
			set
			{
				isLockPackageUpdate = value;
			}
		}

		/// <summary>
		/// Created in the constructor as a GameObject named Ownerless under the game entity. The
		/// setter lets outside code replace the reference.
		/// </summary>
		public GameObject OwnerlessRoot { get; set; }
		public GameObject LogicAgentRoot { get; set; }

		/// <summary>
		/// Not set in the constructor, so it is null until assigned.
		/// </summary>
		public ClientLogic.NScene.FadeEvent FadeEvent { get; set; }

		/// <summary>
		/// The constructor sets it to false explicitly, so each new Field starts with the flag
		/// cleared.
		/// </summary>
		public bool IsWarpFromTransfer { get; set; }

		/// <summary>
		/// Private setter: only the constructor assigns it.
		/// </summary>
		public NGameObject.NObject.NField.SystemTutorial SystemTutorial { get; private set; }

		#region Marker
		/// <summary>
		/// Starts at 0, and AllocateMarker increments it before returning, so 0 is not handed out
		/// until the counter wraps.
		/// </summary>
		private uint marker = 0;
		/// <summary>
		/// Returns a new marker per call: first call 1, second 2, and so on. In the default
		/// unchecked context a uint wraps to 0 after 4294967295, so markers are unique only until
		/// then.
		/// </summary>
		public uint AllocateMarker()
		{
			return ++marker;
		}
		#endregion Marker

		/// <summary>
		/// A public field with no initializer. As a struct it defaults to (0,0,0,0), fully
		/// transparent black, until assigned.
		/// </summary>
		public Color ChatballoonTextColor;
		/// <summary>
		/// A public GameObject field that the constructor does not set, so it is null unless
		/// assigned from outside.
		/// </summary>
		public GameObject chatBalloonTest;

		/// <summary>
		/// Initialised to an empty list at construction. Outside code adds and reads the chat
		/// balloon resources directly through this public field.
		/// </summary>
		public List<global::NGameObject.NObject.NField.NHud.ChatBalloonResource> listChatballoon = new List<global::NGameObject.NObject.NField.NHud.ChatBalloonResource>();

		/// <summary>
		/// The order matters: cameras and helpers first, then the Loader UI loads, then the root
		/// objects. The restore path comes last because it sets PotentialRevaluationChoosePopup and
		/// writes into it.
		/// </summary>
		public Field()
		{
			// Every camera the Camera helper exposes is parented under the game entity, so all
			// nine move and are destroyed with that root.
			this.camera = new NGameObject.NObject.NField.Camera();
			this.camera.GameCamera.transform.parent = window.Form.GameEntity.GameObject.transform;
			this.camera.WorldCamera.transform.parent = window.Form.GameEntity.GameObject.transform;
			this.camera.WorldForwardCamera.transform.parent = window.Form.GameEntity.GameObject.transform;
			this.camera.HudCamera.transform.parent = window.Form.GameEntity.GameObject.transform;
			this.camera.EffectCamera.transform.parent = window.Form.GameEntity.GameObject.transform;
			this.camera.EffectBackwardCamera.transform.parent = window.Form.GameEntity.GameObject.transform;
			this.camera.UIForward0Camera.transform.parent = window.Form.GameEntity.GameObject.transform;
			this.camera.UIForward1Camera.transform.parent = window.Form.GameEntity.GameObject.transform;
			this.camera.UIForward2Camera.transform.parent = window.Form.GameEntity.GameObject.transform;

			// AttackTimer, ActorLayer and Toggle need no arguments and have no setters.
			this.attackTimer = new NGameObject.NObject.NField.AttackTimer();

			this.actorLayer = new NGameObject.NObject.NField.ActorLayer();

			this.toggle = new NGameObject.NObject.NField.Toggle();

			// World receives both entities: the game entity for scene objects and the UI entity,
			// the same root that LoadCompleteUI parents loaded UI under.
			this.world = new NGameObject.NObject.NField.World(window.Form.GameEntity, window.Form.UIEntity);

			// Both damage fonts take the game entity's transform as their parent.
			this.damageFont = new NGameObject.NObject.NField.DamageFont(window.Form.GameEntity.GameObject.transform);
			this.damageFont2 = new NGameObject.NObject.NField.DamageFont2(window.Form.GameEntity.GameObject.transform);

			// The procedural HUD pool created here is the one OnRelease closes and clears.
			this.proceduralHud = new NGameObject.NObject.NField.NHud.NProceduralHud.Pool();
			this.chitchatManager = new NGameObject.NObject.NField.ChitchatManager();
			this.recommendFriend = new NGameObject.NObject.NField.RecommendFriend(100, 60);

			// EffectManager is assigned through its private setter and Pool through its public
			// one.
			this.EffectManager = new NGameObject.NObject.NField.EffectManager();
			// The pool is built on the game entity, so its objects share the root with the
			// cameras.
			this.Pool = new NGameObject.NObject.NField.Pool(window.Form.GameEntity);
			this.navigation = new NGameObject.NObject.NField.Navigation();
			this.announceFontManager = new NGameObject.NObject.NField.AnnounceFontManager();
			this.quest = new NGameObject.NObject.NField.Quest();
			this.guildAgit = new NGameObject.NObject.NField.GuildAgit();
			this.stamina = new NGameObject.NObject.NField.Stamina();
			this.timeSlow = new NGameObject.NObject.NField.TimeSlow();
			this.control = new NGameObject.NObject.NField.Control();

			// The field is already null; assigning null here keeps the lazy WarpLoader getter as
			// the only place that creates the loader.
			this.warpLoader = null;

			// Each CoolTime is a new, separate instance.
			this.skillCoolTime = new NGameObject.NObject.NField.CoolTime();
			this.itemCoolTime = new NGameObject.NObject.NField.CoolTime();
			this.guildBuffCoolTime = new NGameObject.NObject.NField.CoolTime();
			this.tutorialManager = new NGameObject.NObject.NField.TutorialManager();
			this.guild = new NGameObject.NObject.NField.Guild();
			this.secondJump = new NGameObject.NObject.NField.SecondJump();
 			// FeverBuffManager and AranBoostManager are created in sequence with the other helpers
 			// and take no arguments.
 			this.feverBuffManager = new NGameObject.NObject.NField.FeverBuffManager();
 			this.aranBoostManager = new NGameObject.NObject.NField.AranBoostManager();
			this.skillPreProcessor = new NGameObject.NObject.NField.SkillPreProcessor();
			this.comparedEquip = new NGameObject.NObject.NField.ComparedEquip();
			this.quickEquipManager = new NGameObject.NObject.NField.QuickEquipManager(30);
			this.quickSkillManager = new NGameObject.NObject.NField.QuickSkillManager();
			this.combat = new NGameObject.NObject.NField.Combat();
			this.notifyHudManager = new NGameObject.NObject.NField.NotifyHudManager();
			this.menuVisible = new NGameObject.NObject.NField.MenuVisible();
			this.cheerupPackage = new NGameObject.NObject.NField.CheerupPackage();
			this.autoHunt = new NGameObject.NObject.NField.AutoHunt();
			this.maintenance = new NGameObject.NObject.NField.Maintenance();
			this.removeShotEffect = new NGameObject.NObject.NField.RemoveShotEffect();
			this.totemRemoteControl = new NGameObject.NObject.NField.TotemRemoteControl();
			this.pathFinding = new NGameObject.NObject.NField.PathFinding();
			this.questNavigation = new NGameObject.NObject.NField.QuestNavigation();

			// DutyFestival, StarforceGauge and DutyRing are built without arguments and exposed
			// read-only.
			this.dutyFestival = new NGameObject.NObject.NField.DutyFestival();
			this.starforceGauge = new NGameObject.NObject.NField.StarforceGauge();
            this.dutyRing = new NGameObject.NObject.NField.DutyRing();

			this.quizDungeon = new NGameObject.NObject.NField.QuizDungeon();
			// Runs at once, so QuizDungeon is initialised before any UI below starts loading.
			this.quizDungeon.Initialize();

			// Each Loader.Load call returns the object control that the field keeps and registers
			// the method to run when loading completes. LoadCompleteMainInterface wires the HUD's
			// buttons for this one.
			mainInterface = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MainInterface>.Load(LoadCompleteMainInterface);
			// The completion step for chat belongs to the chat function, not to this class.
			chat = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Chat>.Load(NGameProcess.NField.NFunction.NChat.Chat.LoadComplete);
			// No callback, so nothing runs when the system message control finishes loading.
			systemMsg = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SystemMsg>.Load(null);
			// The menu control's completion step is the UI menu function's LoadComplete.
			menu = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Menu>.Load(NGameProcess.NField.NFunction.NUI.Menu.LoadComplete);
			// LoadSuccess initialises the announce font pool once its control is loaded.
			announceFontPool = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AnnounceFontPool>.Load(LoadSuccess);

			#region ItemInfoPopup 미리 캐싱
			// The control's type name is used as the code to search, so renaming the ItemInfoPopup
			// class would change which UI flyweight is found.
			string control = typeof(NGameObject.NObject.NField.NControl.ItemInfoPopup).Name;
			// Searches the static UI flyweight container by that code; the result supplies the
			// asset flyweight to load.
			ClientLogic.Table.NFlyweight.NUI.UI.Flyweight crossGameFlyweight = ClientLogic.Table.NFlyweight.NUI.UI.Static.Instance.Container.SearchCode(control);
			// Starts an asynchronous load and keeps the returned handle. Holding it is what keeps
			// the asset loaded, and OnRelease unloads it. The callback does nothing further.
			this.cachedItemInfoPopup = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(crossGameFlyweight.AssetFlyweight, null, OnLoadCacheItemInfoPopup, null, false, 1000, true);
			#endregion ItemInfoPopup 미리 캐싱

			// An empty root object named Ownerless, parented under the game entity.
			this.OwnerlessRoot = new GameObject("Ownerless");
			this.OwnerlessRoot.transform.parent = window.Form.GameEntity.GameObject.transform;
			// A second root, LogicAgentRoot, also parented under the game entity.
			this.LogicAgentRoot = new GameObject("LogicAgentRoot");
			LogicAgentRoot.transform.parent = window.Form.GameEntity.GameObject.transform;

			// The option UI is loaded through window.Form.LoadUI rather than Loader, and then
			// wrapped in the field-side GstarOption.
			NGameObject.NControl.GstarOption uiController = window.Form.LoadUI<NGameObject.NControl.GstarOption>();
			gstarOption = new NGameObject.NObject.NField.NControl.GstarOption(uiController);

			// Assigned through the private setter, so SystemTutorial is fixed from here on.
			this.SystemTutorial = new NGameObject.NObject.NField.SystemTutorial();

			// Cleared so a new Field never inherits a warp-from-transfer state.
			this.IsWarpFromTransfer = false;

			// A nonzero item number means a potential restore is pending; with 0 the block is
			// skipped and PotentialRevaluationChoosePopup stays null.
			if (Logic.Static.Entity.User.Bag.RestoredItemNo != 0)
			{
				// The item number is a ulong; it is copied once and used as the key for both
				// lookups below.
				ulong restoredItemNo = Logic.Static.Entity.User.Bag.RestoredItemNo;
				Logic.NFeature.NProperty.Bag bag = Logic.Static.Entity.User.Bag;
				Logic.NFeature.Item restoredItem = null;

				Logic.NFeature.NProperty.Suit.Slot suitSlot;

				// Equipped items are checked first. If the number is in the suit's slot tree, the
				// slot's item is taken and the bag is not searched.
				if (Logic.Static.Entity.User.Property.Suit.SlotTree.TryGetValue(restoredItemNo, out suitSlot))
				{
					restoredItem = suitSlot.Item;
				}

				// Only when no equipped item matched does the search fall back to the bag.
				if (null == restoredItem)
				{
					// TryGetValue sets the out value to null on a miss, so restoredItem stays null
					// if the bag has no such item either.
					Logic.Static.Entity.User.Bag.ItemTree.TryGetValue(restoredItemNo, out restoredItem);
				}

				// Each pair in the bag's restore tree holds a short key and an int value; every
				// pair is applied to the item's equip data as a temporary potential option, in the
				// tree's enumeration order.
				foreach (KeyValuePair<short, int> potentialOption in bag.BlackCubeRestoreTree)
				{
					restoredItem.Equip.AddTempPotentialOption(potentialOption.Key, potentialOption.Value);
				}

				// Load is given a completion callback, and valuedItem and newGradeFlyweight are
				// set right after. LoadCompleteRevaluationChoosePopup reads both fields, so they
				// must be filled before that callback runs.
				PotentialRevaluationChoosePopup = global::NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationChoosePopup>.Load(LoadCompleteRevaluationChoosePopup);

				// Written through the property just assigned. The popup object returned by Load is
				// the one these values land on.
				PotentialRevaluationChoosePopup.valuedItem = restoredItem;
				PotentialRevaluationChoosePopup.newGradeFlyweight = Logic.Static.Entity.User.Bag.RestoredPotentialGradeFlyweight;
			}
		}


		/// <summary>
		/// The callback registered in the constructor for the main interface. InitializeControl
		/// runs first, then every button is given a handler, then the chat, hot time and party
		/// panels are initialised.
		/// </summary>
		public void LoadCompleteMainInterface(NGameObject.NObject.NField.NControl.MainInterface objectControl)
		{
			// Runs before any handler is assigned, so the control is initialised before buttons
			// are wired.
			NGameProcess.NField.NFunction.NUI.MainInterface.InitializeControl(objectControl.Control);
			NGameObject.NControl.MainInterface control = objectControl.Control;
			// Two handlers are given to each potion and pet slot below: the first for a filled
			// slot, the second for an empty one.
			control.MenuContainer.InvenMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Inventory();
			// The potion quick slots: a registered potion is used, an empty slot opens the list.
			control.ControlContainer.HPPotionSlot.SetButtonHandler(new NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet.HpPotion(), new NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet.HpPotionEmpty());
			control.ControlContainer.MPPotionSlot.SetButtonHandler(new NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet.MpPotion(), new NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet.MpPotionEmpty());
			// The pet quick slots: a deck pet is called or sent back, an empty slot opens the pet list.
			for (byte i = 0; i < control.ControlContainer.ListPetSlot.Count; ++i)
				control.ControlContainer.ListPetSlot[i].SetButtonHandler(new NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet.PetCall(i), new NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet.PetRegist(i));
			// The ride slot, shown active while riding, gets the rider off.
			control.ControlContainer.RideSlot.ActiveButton.Handler = new NGameProcess.NField.NHandler.NControl.ReleaseRiding();
			// The menu bar's shop entries.
			NGameObject.NControl.NMainInterface.MenuContainer menuContainer = objectControl.Control.MenuContainer;
			// Every handler here is a new instance, so each button has its own handler object and
			// none is shared.
			menuContainer.ShopMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Shop();
			menuContainer.QuickShopMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.QuickShopPopup();
			// This entry takes its handler from the NQuickShopPopup set rather than
			// NMainInterfaceMenuSet, so it acts like the quick shop popup's etc shop button.
			menuContainer.EtcShopMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NQuickShopPopup.EtcShop();
			menuContainer.GachaShopMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.GachaShop();
			menuContainer.HairShopMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.HairShop();
			menuContainer.CosmeticShopMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.CosmeticShop();
			menuContainer.GoldleafShopMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.GoldleafShop();
			menuContainer.PackageMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.PackageMenu();
			menuContainer.MonthlyPopupMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.MonthlyPopup();
			menuContainer.MonthlyChargePopupMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.MonthlyChargePopup();
			menuContainer.MonthlyBattlePopupMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.MonthlyBattlePopup();
			menuContainer.GrowupPopupMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.GrowupPopup();
			menuContainer.NormalPopupMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.NormalPopup();
			menuContainer.RoyalPackagePopupMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.RoyalPackagePopup();
			menuContainer.LevelRewardPopupMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.LevelRewardPopup();
			menuContainer.EliteDungeonMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.EliteDungeon();
			menuContainer.SkillMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Skill();
			menuContainer.OptionMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option();
			// The menu bar's friends entry opens the user list.
			menuContainer.FriendMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMenu.Friend();
			menuContainer.MailMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.MailBox();
			// MenuButton sits directly on the container and has no Button wrapper, unlike the menu
			// entries around it.
			menuContainer.MenuButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Menu();
			menuContainer.QuestMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Quest();
			menuContainer.RankingMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.RankingPopup();
			menuContainer.GuildMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Guild();
			menuContainer.MiniDungeonMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.MiniDungeon();
			// The dungeon and expedition exit buttons hang directly off the main interface
			// control, not off the menu container.
			control.MiniDungeonExitButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet.MiniDungeonExit();
			control.EliteExitButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet.EliteExit();
			control.ExpeditionExitButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet.ExpeditionExit();
			control.ExpeditionRankingButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet.ExpeditionRanking();
			// The in-game buff purchase panel has two buttons, buy and toggle, each with its own
			// handler.
			control.MiniDungeonInGameBuyBuff.BuyButton.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuff.Buy();
			control.MiniDungeonInGameBuyBuff.ToggleButton.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuff.Toggle();
			// The chatting panel receives the control, while the hot time and party panels are
			// initialised without arguments.
			NGameProcess.NField.NFunction.NUI.NMainInterface.ChattingPanel.Initialize(objectControl.Control);
			NGameProcess.NField.NFunction.NUI.NMainInterface.HotTimePanel.Initialize();
			NGameProcess.NField.NFunction.NUI.NMainInterface.PartyPanel.Initialize();
			// The party panel is initialised first and then opened with false.
			NGameProcess.NField.NFunction.NUI.NMainInterface.PartyPanel.Open(false);
			// The support panel: its menus' places recorded, and its buttons.
			control.Support.Initialize();
			// Support.Initialize has already run by this point, so its buttons exist before
			// handlers are attached.
			control.Support.ActiveButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceSupport.Active();
			control.Support.AttendantNormal.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceSupport.AttendantNormal();
			control.Support.AttendantNewSemester.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceSupport.AttendanceNewSemester();
			control.Support.AttendantExtend.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceSupport.AttendantExtend();
			control.Support.AttendantComebackUser.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceSupport.AttendanceComebackUser();
			control.Support.NaverCafe.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceSupport.NaverCafe();
			control.Support.LaunchingEvent.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceSupport.LaunchingEvent();
			control.Support.LinkedDuty.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceSupport.LinkedDuty();
			control.Support.Recording.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceSupport.Recording();
			// The two account-connection buttons get separate handlers, one shown when connected
			// and one when disconnected.
			control.Support.GoogleConnected.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterface.GoogleGameCenterConnected();
			control.Support.GoogleDisconnected.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterface.GoogleGameCenterDisconnected();
			// The quest alarm's buttons.
			control.QuestAlarm.EmptyButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestAlarm.Empty();
			// Each quest alarm button, including previous and next selection, gets a handler of
			// its own type.
			control.QuestAlarm.ToggleButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestAlarm.Toggle();
			control.QuestAlarm.NavigationButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestAlarm.Navigation();
			control.QuestAlarm.DetailButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestAlarm.Detail();
			control.QuestAlarm.PrevButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestAlarm.SelectPrev();
			control.QuestAlarm.NextButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestAlarm.SelectNext();
			// The menu bar's buff entry opens the buff info popup.
			control.MenuContainer.BuffInfoPopupMenu.Button.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.BuffInfoPopup();
		}

		/// <summary>
		/// The completion callback for the revaluation choice popup loaded by the constructor. It
		/// enables the popup, shows the item's potential with the new grade, and attaches handlers
		/// to close and the three confirm buttons.
		/// </summary>
		public void LoadCompleteRevaluationChoosePopup(NGameObject.NObject.NField.NControl.PotentialRevaluationChoosePopup objectControl)
		{
			// Reads the Field through Static.Instance rather than this, so it works on whichever
			// Field is registered there.
			Field field = Static.Instance.Field;
			// Asserts that the loaded object is the same popup the registered Field holds. A popup
			// loaded by some other Field would fail here.
			Swift.Infra.Trace.Assert(objectControl == field.PotentialRevaluationChoosePopup);

			// Reads the grade flyweight the constructor wrote onto the popup after calling Load.
			Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight newGradeFlyweight = field.PotentialRevaluationChoosePopup.newGradeFlyweight;
			// Enables the control before SetPotential fills it with the restored item and the new
			// grade.
			field.PotentialRevaluationChoosePopup.Control.Enable(true);
			field.PotentialRevaluationChoosePopup.Control.SetPotential(field.PotentialRevaluationChoosePopup.valuedItem, newGradeFlyweight);

			// Close, ConfirmOld, ConfirmNew and Confirm each get a new handler from the
			// NRevaluationChoose set.
			field.PotentialRevaluationChoosePopup.Control.CloseButton.Handler = new global::NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NRevaluationChoose.Close();
			field.PotentialRevaluationChoosePopup.Control.Btn_ConfirmOld.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NRevaluationChoose.ConfirmOld();
			field.PotentialRevaluationChoosePopup.Control.Btn_ConfirmNew.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NRevaluationChoose.ConfirmNew();
			field.PotentialRevaluationChoosePopup.Control.Btn_Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NRevaluationChoose.Confirm();
		}

		/// <summary>
		/// The handle returned by the asynchronous ItemInfoPopup load. It is held only so the asset
		/// stays loaded, and it is unloaded and nulled in OnRelease.
		/// </summary>
		private NBase.NObject.Resource.GameObject cachedItemInfoPopup;
		/// <summary>
		/// Exists only to be passed as the load callback. The handle is already stored from the
		/// load call's return value, so nothing else is needed here.
		/// </summary>
		private void OnLoadCacheItemInfoPopup(NBase.NObject.Resource.GameObject resource)
		{
			// 캐쉬해두기만 함
		}

		#region Release
		/// <summary>
		/// Undoes the constructor's loads: the five Loader controls, the cached ItemInfoPopup
		/// asset, the level-up skill icon list and the procedural HUD pool.
		/// </summary>
		public void OnRelease()
		{
			// The combo function is closed first, ahead of every unload below.
			NGameProcess.NField.NFunction.Combo.Close();

			// Unloads the five controls the constructor always loads, passing the references each
			// field holds now.
			global::NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MainInterface>.Unload(mainInterface);
			global::NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Chat>.Unload(chat);
			global::NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SystemMsg>.Unload(systemMsg);
			global::NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AnnounceFontPool>.Unload(announceFontPool);
			global::NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Menu>.Unload(menu);

			// Unloads the preloaded asset, then nulls the handle so the Field no longer refers to
			// it.
			NBase.NProcess.NPerform.Resource.Unload(this.cachedItemInfoPopup);
			this.cachedItemInfoPopup = null;

			// A static list, so it would outlive the Field; clearing it keeps skill icons from one
			// field session out of the next.
			NGameObject.NObject.NField.NHud.LevelUp.OpenSkillIconList.Clear();

			// The null check plus the null assignment mean a second OnRelease skips closing the
			// pool again.
			if (null != proceduralHud)
			{
				proceduralHud.Close();
				proceduralHud = null;
			}
		}

		/// <summary>
		/// The completion callback for the announce font pool.
		/// </summary>
		private void LoadSuccess(NGameObject.NObject.NField.NControl.AnnounceFontPool objectControl)
		{
			// The as-cast yields null if the control is not the expected type, and then Initialize
			// would throw, so the loaded control must be that type.
			NGameObject.NControl.AnnounceFontPool announceFontPool = objectControl.GetControl() as NGameObject.NControl.AnnounceFontPool;
			// The same initialisation LoadCompleteAnnounceFontUI performs, with the same argument.
			announceFontPool.Initialize(30);
		}

		#endregion Release

		#region Callback
		/// <summary>
		/// A generic resource callback. It attaches the loaded UI object under the UI entity, finds
		/// its IControl, sets the flyweight, swaps every label's font and finally hands the control
		/// to the waiting object control.
		/// </summary>
		public void LoadCompleteUI(UnityEngine.Object obj, NGameObject.NResource.IContext context)
		{
			// obj must be a GameObject and context a Context; either cast yields null otherwise,
			// and the lines below then fail.
			GameObject prefab = obj as GameObject;
			Context uiContext = context as Context;
			// Parents the object under the UI entity. Setting transform.parent keeps the world
			// scale, which can change the local scale.
			prefab.transform.parent = window.Form.UIEntity.GameObject.transform;
			// Resets the local scale to one after reparenting, undoing the adjustment Unity made
			// to keep the world scale.
			prefab.transform.localScale = Vector3.one;

			// The IControl component is looked up by interface type on the root object only, not
			// on its children.
			NGameObject.NControl.IControl control = prefab.GetComponent(typeof(NGameObject.NControl.IControl)) as NGameObject.NControl.IControl;
			// A missing IControl is reported with the asset's name and an assertion.
			if (null == control)
			{
				Debug.LogError(uiContext.flyweight.Asset.Value + " was not attached on the GameObject.");
				Swift.Infra.Trace.Assert(false);
			}

			// The flyweight from the load context is copied onto the control before the control is
			// handed over.
			control.Flyweight = uiContext.flyweight;
			// The true argument also includes inactive children, so labels that start hidden get
			// the font too.
			UILabel[] labelArray = control.GetComponentsInChildren<UILabel>(true);
			foreach (UILabel label in labelArray)
			{
                // Every label is switched to the shared font held by Static.Instance.Font.
                label.trueTypeFont = Static.Instance.Font.Resource.Value;
			}
			// Done last, so the object control receives a control whose flyweight and fonts are
			// already set.
			uiContext.objectControl.SetControl(control);
		}

		/// <summary>
		/// The announce font variant of LoadCompleteUI. It runs the generic steps and then
		/// initialises the pool.
		/// </summary>
		public void LoadCompleteAnnounceFontUI(UnityEngine.Object obj, NGameObject.NResource.IContext context)
		{
			// Must run first, because it calls SetControl, which makes GetControl below return the
			// new control.
			LoadCompleteUI(obj, context);

			Context uiContext = context as Context;
			// Same type rule as LoadSuccess: a control of another type becomes null here and
			// Initialize would throw.
			NGameObject.NControl.AnnounceFontPool announcer = uiContext.objectControl.GetControl() as NGameObject.NControl.AnnounceFontPool;
			announcer.Initialize(30);
		}
		#endregion Callback
	}
}
