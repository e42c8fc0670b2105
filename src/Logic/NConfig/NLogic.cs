/*
 * Holds configuration values grouped into nested settings classes, each created with hard-coded
 * defaults when NLogic is constructed. The static Loader hands raw text to a
 * Swift.Infra.NConfig.Config and walks the resulting key/value entries. For each entry it
 * overwrites the matching setting on the shared instance reached through Static.NLogic, converting
 * the text to int or bool as the target needs. After the key pass, Loader derives the battle
 * stamina reset schedule from two of the loaded hours. The shared instance must therefore exist
 * before Loader runs, and readers see the constructor defaults for any key the raw data leaves
 * out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Swift;

namespace Logic.NConfig
{
    public class NLogic
    {
        /// <summary>
        /// One object per settings group, created in the constructor and not reassigned anywhere in
        /// this class, so each property below always returns the same object. Loader reaches some
        /// groups through these fields (ticket, crystalShop, autoHunt, cristalCharge, attendance,
        /// expedition, ranking) and the rest through the properties; both paths lead to the same
        /// objects.
        /// </summary>
        private TDevelop develop;
        private TAccount account;
        private TAuction auction;
        private TGuild guild;
        private TLobby lobby;
        private TBattle battle;
        private TTitle title;
        private TCommunity community;
        private TQuest quest;
        private TSystemTutorial systemTutorial;
        private TPingIcon pingIcon;
        private TCost cost;
        private TTicket ticket;
        private TCrystalShop crystalShop;
        private TAttendance attendance;
        private TMail mail;
        private TAutoHunt autoHunt;
        private TCristalCharge cristalCharge;
        private TExpedition expedition;
        private TRanking ranking;
        private TJewel jewel;
        private TCombinedDuty combinedDuty;
        private TGoldApple goldApple;
        private TGachaCoupon gachaCoupon;

        /// <summary>
        /// Parsed store of the raw configuration. Loader only ever fills the copy owned by
        /// Static.NLogic, reading it through another instance. C# allows that because private
        /// access is checked per class, not per object. The store of any other NLogic stays as
        /// constructed.
        /// </summary>
        Swift.Infra.NConfig.Config Config = new Swift.Infra.NConfig.Config();
        /// <summary>
        /// Builds every settings group up front so that Loader and callers can dereference any of
        /// them without null checks. The defaults each nested constructor sets stay in force until
        /// Loader finds a matching key.
        /// </summary>
        public NLogic()
        {
            develop = new TDevelop();
            account = new TAccount();
            guild = new TGuild();
            lobby = new TLobby();
            battle = new TBattle();
            title = new TTitle();
            community = new TCommunity();
            auction = new TAuction();
            quest = new TQuest();
            systemTutorial = new TSystemTutorial();
            pingIcon = new TPingIcon();
            cost = new TCost();
            ticket = new TTicket();
            crystalShop = new TCrystalShop();
            attendance = new TAttendance();
            mail = new TMail();
            autoHunt = new TAutoHunt();
            cristalCharge = new TCristalCharge();
            expedition = new TExpedition();
            ranking = new TRanking();
            jewel = new TJewel();
            combinedDuty = new TCombinedDuty();
            goldApple = new TGoldApple();
            gachaCoupon = new TGachaCoupon();
        }

        #region TDevelop Manager
        /// <summary>
        /// These properties have no setters, so callers can change individual values on a group but
        /// cannot swap the group object itself.
        /// </summary>
        public TDevelop Develop { get { return develop; } }
        #endregion

        #region TAccount Manager
        public TAccount Account { get { return account; } }
        #endregion

        #region TAuction Manager
        public TAuction Auction { get { return auction; } }
        #endregion

        #region TGuild Manager
        public TGuild Guild { get { return guild; } }
        #endregion

        #region TLobby Manager
        public TLobby Lobby { get { return lobby; } }
        #endregion

        #region TBattle Manager
        public TBattle Battle { get { return battle; } }
        #endregion

        #region TTitle Manger
        public TTitle Title { get { return title; } }
        #endregion

        #region TCommunity Manager
        public TCommunity Community { get { return community; } }
        #endregion

        #region TQuest Manager
        public TQuest Quest { get { return quest; } }
        #endregion

        #region TSystemTutorial Manager
        public TSystemTutorial SystemTutorial { get { return systemTutorial; } }
        #endregion

        #region TPingIcon Manger
        public TPingIcon PingIcon { get { return pingIcon; } }
        #endregion

        #region TCost Manager
        public TCost Cost { get { return cost; } }
        #endregion

        #region TTicket Manager
        public TTicket Ticket { get { return ticket; } }
        #endregion

        #region TCrystalShop Manager
        public TCrystalShop CrystalShop { get { return crystalShop; } }
        #endregion

        #region TAttendance Manager
        public TAttendance Attendance { get { return attendance; } }
        #endregion

        #region TMail Manager
        public TMail Mail { get { return mail; } }
        #endregion

        #region AutoHunt Manager
        public TAutoHunt AutoHunt { get { return autoHunt; } }
        #endregion

        #region CristalCharge Manager
        public TCristalCharge CristalCharge { get { return cristalCharge; } }
        #endregion

        #region Expedition Manager
        public TExpedition Expedition { get { return expedition; } }
        #endregion

        #region Ranking Manager
        public TRanking Ranking { get { return ranking; } }
        #endregion

        #region TJewel Manager
        public TJewel Jewel { get { return jewel; } }
        #endregion
        #region TCombinedDuty Manager
        public TCombinedDuty CombinedDuty { get { return combinedDuty; } }
        #endregion

        #region TGoldApple Manager
        public TGoldApple GoldApple { get { return goldApple; } }
        #endregion

        public TGachaCoupon GachaCoupon { get { return gachaCoupon; } }

        /// <summary>
        /// Must run after Static.NLogic exists, because every assignment and the stamina schedule
        /// go through that shared instance rather than through any instance of its own. It is meant
        /// to run once per instance. The schedule step adds keys 0, 1, ... to StaminaInitTree, and
        /// Dictionary.Add throws ArgumentException for a key already present, so a second call on
        /// the same instance throws after the key pass has reapplied its values.
        /// </summary>
        public static void Loader(string rawData)
        {
            // Parses rawData into the store; the loop below sees only what FlyweightList holds
            // after this call.
            Static.NLogic.Config.Loader(rawData);
            // Entries are applied in list order, so when a key appears twice the later value wins.
            // Keys that match no branch are skipped without error. A null value converts to 0
            // through Convert.ToInt32 and to false through Convert.ToBoolean.
            foreach (Swift.Infra.NConfig.Config.Flyweight fly in Static.NLogic.Config.FlyweightList)
            {

                // Keys are matched by exact, case-sensitive string equality. The key's prefix does
                // not always name the target group. The Battle.Stamina* and Battle.AutoPlayLimit*
                // keys write into Account, Auction.RefreshServerSearchTick sets
                // Auction.RequestWaitTimeLength, and Ranking.ServerSearchTick sets
                // Ranking.RequestWaitTimeLength. Convert.ToInt32 throws FormatException on
                // non-numeric text and OverflowException outside the int range. Convert.ToBoolean
                // accepts only True or False in any letter case. A throw leaves earlier entries
                // applied, later ones unapplied and the schedule unbuilt.
                if (@"Develop.VisibleNamePlateHandle" == fly.key)
                    Static.NLogic.Develop.VisibleNamePlateHandle = System.Convert.ToBoolean(fly.value);
                else if (@"Develop.LongDownTick" == fly.key)
                    Static.NLogic.Develop.LongDownTick = System.Convert.ToInt32(fly.value);

                else if (@"Account.BagSlotSize" == fly.key)
                    Static.NLogic.Account.BagSlotSize = System.Convert.ToInt32(fly.value);

                else if (@"Battle.StaminaWarnningValue" == fly.key)
                    Static.NLogic.Account.StaminaWarnningValue = System.Convert.ToInt32(fly.value);

                else if (@"Battle.StaminaWarnningExp" == fly.key)
                    Static.NLogic.Account.StaminaWarnningExp = System.Convert.ToInt32(fly.value);

                else if (@"Battle.StaminaWarnningMoney" == fly.key)
                    Static.NLogic.Account.StaminaWarnningMoney = System.Convert.ToInt32(fly.value);

                else if (@"Battle.StaminaWarnningItem" == fly.key)
                    Static.NLogic.Account.StaminaWarnningItem = System.Convert.ToInt32(fly.value);

                else if (@"Battle.StaminaCriticalValue" == fly.key)
                    Static.NLogic.Account.StaminaCriticalValue = System.Convert.ToInt32(fly.value);

                else if (@"Battle.StaminaCriticalExp" == fly.key)
                    Static.NLogic.Account.StaminaCriticalExp = System.Convert.ToInt32(fly.value);

                else if (@"Battle.StaminaCriticalMoney" == fly.key)
                    Static.NLogic.Account.StaminaCriticalMoney = System.Convert.ToInt32(fly.value);

                else if (@"Battle.StaminaCriticalItem" == fly.key)
                    Static.NLogic.Account.StaminaCriticalItem = System.Convert.ToInt32(fly.value);

                else if (@"Battle.AutoPlayLimitTimeLength" == fly.key)
                    Static.NLogic.Account.AutoPlayLimitTimeLength = System.Convert.ToInt32(fly.value);

                else if (@"Battle.AutoPlayLimitChargeTimeLength" == fly.key)
                    Static.NLogic.Account.AutoPlayLimitChargeTimeLength = System.Convert.ToInt32(fly.value);

                else if (@"Battle.GuestPlayerEffectVolume" == fly.key)
                    Static.NLogic.Battle.GuestPlayerEffectVolume = System.Convert.ToInt32(fly.value);

                else if (@"Battle.HeavyEffectCountLimit" == fly.key)
                    Static.NLogic.Battle.HeavyEffectCountLimit = System.Convert.ToInt32(fly.value);

                else if (@"Battle.GuestSoundCountLimit" == fly.key)
                    Static.NLogic.Battle.GuestSoundCountLimit = System.Convert.ToInt32(fly.value);

                else if (@"Battle.SkillResetCrystal" == fly.key)
                    Static.NLogic.Battle.SkillResetCrystal = System.Convert.ToInt32(fly.value);

                else if (@"Lobby.DefaultCharacterSlotCount" == fly.key)
                    Static.NLogic.Lobby.DefaultCharacterSlotCount = System.Convert.ToInt32(fly.value);

                else if (@"Lobby.MaxCharacterSlotCount" == fly.key)
                    Static.NLogic.Lobby.MaxCharacterSlotCount = System.Convert.ToInt32(fly.value);

                else if (@"Lobby.CharacterDeleteCooltimeSec" == fly.key)
                    Static.NLogic.Lobby.CharacterDeleteCooltimeSec = System.Convert.ToInt32(fly.value);

                else if (@"Lobby.CharacterDirectDeleteLevel" == fly.key)
                    Static.NLogic.Lobby.CharacterDirectDeleteLevel = System.Convert.ToInt32(fly.value);

                else if (@"Lobby.CharacterDeleteGracePeriodDay" == fly.key)
                    Static.NLogic.Lobby.CharacterDeleteGracePeriodDay = System.Convert.ToInt32(fly.value);

                else if (@"Battle.AutoReviveEffect" == fly.key)
                    Static.NLogic.Battle.AutoReviveEffect = System.Convert.ToInt32(fly.value);

                else if (@"Battle.HitEffectVisualLimit" == fly.key)
                    Static.NLogic.Battle.HitEffectVisualLimit = System.Convert.ToInt32(fly.value);

                else if (@"Battle.HitEffectSoundLimit" == fly.key)
                    Static.NLogic.Battle.HitEffectSoundLimit = System.Convert.ToInt32(fly.value);

                else if (@"Battle.HitDamageFontLimit" == fly.key)
                    Static.NLogic.Battle.HitDamageFontLimit = System.Convert.ToInt32(fly.value);

                else if (@"Battle.InitialDamageFontCount" == fly.key)
                    Static.NLogic.Battle.InitialDamageFontCount = System.Convert.ToInt32(fly.value);

                else if (@"Battle.MaximumDamageFontCount" == fly.key)
                    Static.NLogic.Battle.MaximumDamageFontCount = System.Convert.ToInt32(fly.value);

                else if (@"Battle.staminaInitHour" == fly.key)
                    Static.NLogic.Battle.staminaInitHour = System.Convert.ToInt32(fly.value);

                else if (@"Battle.staminaInitIntervalHour" == fly.key)
                    Static.NLogic.Battle.staminaInitIntervalHour = System.Convert.ToInt32(fly.value);
                else if (@"Battle.DeadSelectionTimeLength" == fly.key)
                    Static.NLogic.Battle.DeadSelectionTimeLength = System.Convert.ToInt32(fly.value);

                else if (@"Battle.FlashTargetBoundary" == fly.key)
                    Static.NLogic.Battle.FlashTargetBoundary = System.Convert.ToInt32(fly.value);

                else if (@"Battle.MasterCopyIntervalDistance" == fly.key)
                    Static.NLogic.Battle.MasterCopyIntervalDistance = System.Convert.ToInt32(fly.value);

                else if (@"Battle.MasterCopyIntervalTimeLength" == fly.key)
                    Static.NLogic.Battle.MasterCopyIntervalTimeLength = System.Convert.ToInt32(fly.value);

                else if (@"Battle.MasterCopyWarpDistance" == fly.key)
                    Static.NLogic.Battle.MasterCopyWarpDistance = System.Convert.ToInt32(fly.value);

                else if (@"Battle.CameraOrthographicHandling" == fly.key)
                    Static.NLogic.Battle.CameraOrthographicHandling = System.Convert.ToBoolean(fly.value);

                else if (@"Battle.BaseServantLerpTick" == fly.key)
                    Static.NLogic.Battle.BaseServantLerpTick = System.Convert.ToInt32(fly.value);

                else if (@"Battle.BaseServantDelayTick" == fly.key)
                    Static.NLogic.Battle.BaseServantDelayTick = System.Convert.ToInt32(fly.value);

                else if (@"Battle.BaseServantDepthPercent" == fly.key)
                    Static.NLogic.Battle.BaseServantDepthPercent = System.Convert.ToInt32(fly.value);
                //Battle ends

                else if (@"Title.RefreshChannelListTick" == fly.key)
                    Static.NLogic.Title.RefreshChannelListTick = System.Convert.ToInt32(fly.value);

                else if (@"Title.RefreshGroupListTick" == fly.key)
                    Static.NLogic.Title.RefreshGroupListTick = System.Convert.ToInt32(fly.value);
                //Title ends

                else if (@"Community.PartyLimit" == fly.key)
                    Static.NLogic.Community.PartyLimit = System.Convert.ToInt32(fly.value);

                else if (@"Community.FriendsLimit" == fly.key)
                    Static.NLogic.Community.FriendsLimit = System.Convert.ToInt32(fly.value);

                else if (@"Auction.PageItemLimit" == fly.key)
                    Static.NLogic.Auction.PageItemLimit = System.Convert.ToInt32(fly.value);

                else if (@"Auction.RefreshServerSearchTick" == fly.key)
                    Static.NLogic.Auction.RequestWaitTimeLength = System.Convert.ToInt32(fly.value);

                else if (@"Auction.MaxSellPrice" == fly.key)
                    Static.NLogic.Auction.MaxSellPrice = System.Convert.ToInt32(fly.value);

                else if (@"Auction.TradeItemDefaultSpaceSize" == fly.key)
                    Static.NLogic.Auction.TradeItemDefaultSpaceSize = System.Convert.ToInt32(fly.value);

                else if (@"Auction.TradeItemExtensionSpaceMaxSize" == fly.key)
                    Static.NLogic.Auction.TradeItemExtensionSpaceMaxSize = System.Convert.ToInt32(fly.value);

                else if (@"Auction.TradeRegitstLimitDay" == fly.key)
                    Static.NLogic.Auction.TradeRegitstLimitDay = System.Convert.ToInt32(fly.value);

                else if (@"Auction.TradeItemExtensionBuyCash" == fly.key)
                    Static.NLogic.Auction.TradeItemExtensionBuyCash = System.Convert.ToInt32(fly.value);

                else if (@"Auction.TradeItemDefaultSpaceSize" == fly.key)
                    Static.NLogic.Auction.TradeItemDefaultSpaceSize = System.Convert.ToInt32(fly.value);

                else if (@"Auction.CommissionPercent" == fly.key)
                    Static.NLogic.Auction.CommissionPercent = System.Convert.ToInt32(fly.value);

                else if (@"Auction.CharacterLevel" == fly.key)
                    Static.NLogic.Auction.CharacterLevel = System.Convert.ToInt32(fly.value);
                //Auction ends

                else if (@"Quest.AlarmLimit" == fly.key)
                    Static.NLogic.Quest.AlarmLimit = System.Convert.ToInt32(fly.value);

                else if (@"Quest.AlarmSkipLimit" == fly.key)
                    Static.NLogic.Quest.AlarmSkipLimit = System.Convert.ToInt32(fly.value);

                else if (@"Quest.NavigationDelayTick" == fly.key)
                    Static.NLogic.Quest.NavigationDelayTick = System.Convert.ToInt32(fly.value);

                else if (@"Quest.AccumLimit" == fly.key)
                    Static.NLogic.Quest.AccumLimit = System.Convert.ToInt32(fly.value);
                //Quest ends

                else if (@"SystemTutorial.TextBoxMinWidth" == fly.key)
                    Static.NLogic.SystemTutorial.TextBoxMinWidth = System.Convert.ToInt32(fly.value);

                else if (@"SystemTutorial.TextBoxMaxWidth" == fly.key)
                    Static.NLogic.SystemTutorial.TextBoxMaxWidth = System.Convert.ToInt32(fly.value);

                else if (@"SystemTutorial.TextBoxMinHeight" == fly.key)
                    Static.NLogic.SystemTutorial.TextBoxMinHeight = System.Convert.ToInt32(fly.value);

                else if (@"SystemTutorial.TextBoxMaxHeight" == fly.key)
                    Static.NLogic.SystemTutorial.TextBoxMaxHeight = System.Convert.ToInt32(fly.value);

                else if (@"SystemTutorial.TextBoxBorderWidth" == fly.key)
                    Static.NLogic.SystemTutorial.TextBoxBorderWidth = System.Convert.ToInt32(fly.value);

                else if (@"SystemTutorial.TextBoxBorderHeight" == fly.key)
                    Static.NLogic.SystemTutorial.TextBoxBorderHeight = System.Convert.ToInt32(fly.value);

                else if (@"SystemTutorial.ClearEffect" == fly.key)
                    Static.NLogic.SystemTutorial.ClearEffect = System.Convert.ToInt32(fly.value);

                else if (@"SystemTutorial.ActiveEffect" == fly.key)
                    Static.NLogic.SystemTutorial.ActiveEffect = System.Convert.ToInt32(fly.value);

                else if (@"SystemTutorial.ActiveEffectLoop" == fly.key)
                    Static.NLogic.SystemTutorial.ActiveEffectLoop = System.Convert.ToInt32(fly.value);

                else if (@"PingIcon.PingVeryGoodLimit" == fly.key)
                    Static.NLogic.PingIcon.PingVeryGoodLimit = System.Convert.ToInt32(fly.value);

                else if (@"PingIcon.PingGoodLimit" == fly.key)
                    Static.NLogic.PingIcon.PingGoodLimit = System.Convert.ToInt32(fly.value);

                else if (@"PingIcon.PingNomalLimit" == fly.key)
                    Static.NLogic.PingIcon.PingNomalLimit = System.Convert.ToInt32(fly.value);

                else if (@"Cost.EliteDungeonOneMoreCard" == fly.key)
                    Static.NLogic.Cost.EliteDungeonOneMoreCard = System.Convert.ToInt32(fly.value);

                else if (@"Ticket.InitEliteDungeonTicket" == fly.key)
                    Static.NLogic.ticket.InitEliteDungeonTicket = System.Convert.ToInt32(fly.value);

                else if (@"Ticket.MaxEliteDungeonTicket" == fly.key)
                    Static.NLogic.ticket.MaxEliteDungeonTicket = System.Convert.ToInt32(fly.value);

                else if (@"Ticket.MaxMinidungeonTicket" == fly.key)
                    Static.NLogic.ticket.MaxMiniDungeonTicket = System.Convert.ToInt32(fly.value);

                else if (@"CrystalShop.WheelOfDestinyMaintab" == fly.key)
                    Static.NLogic.crystalShop.WheelOfDestinyMainTab = System.Convert.ToInt32(fly.value);

                else if (@"CrystalShop.WheelOfDestinySubTab" == fly.key)
                    Static.NLogic.crystalShop.WheelOfDestinySubTab = System.Convert.ToInt32(fly.value);

                else if (@"AutoHunt.LastTargetWeightValue" == fly.key)    
                    Static.NLogic.autoHunt.LastTargetWeightValue = System.Convert.ToInt32(fly.value);

                else if (@"AutoHunt.LastTargetWeightPercent" == fly.key)
                    Static.NLogic.autoHunt.LastTargetWeightPercent = System.Convert.ToInt32(fly.value);

                else if (@"AutoHunt.UpTargetWeightValue" == fly.key)
                    Static.NLogic.autoHunt.UpTargetWeightValue = System.Convert.ToInt32(fly.value);

                else if (@"AutoHunt.UpTargetWeightPercent" == fly.key)
                    Static.NLogic.autoHunt.UpTargetWeightPercent = System.Convert.ToInt32(fly.value);

                else if (@"AutoHunt.DownTargetWeightValue" == fly.key)
                    Static.NLogic.autoHunt.DownTargetWeightValue = System.Convert.ToInt32(fly.value);

                else if (@"AutoHunt.DownTargetWeightPercent" == fly.key)
                    Static.NLogic.autoHunt.DownTargetWeightPercent = System.Convert.ToInt32(fly.value);

                else if (@"CristalCharge.ShowBaseProduct" == fly.key)
                    Static.NLogic.cristalCharge.ShowBaseProduct = System.Convert.ToBoolean(fly.value);

                else if (@"Attendance.ComebackUserDurationTime" == fly.key)
                    Static.NLogic.attendance.ComebackUserDurationTime = System.Convert.ToInt32(fly.value);

                else if (@"Attendance.IsShowStampEffect" == fly.key)
                    Static.NLogic.attendance.IsShowStampEffect = System.Convert.ToBoolean(fly.value);
                else if (@"Expedition.StartCountdown" == fly.key)
                    Static.NLogic.expedition.StartCountdown = System.Convert.ToInt32(fly.value);
                else if (@"Ranking.ServerSearchTick" == fly.key)
                    Static.NLogic.ranking.RequestWaitTimeLength = System.Convert.ToInt32(fly.value);

                else if (@"Ranking.RenderingCount" == fly.key)
                    Static.NLogic.ranking.RenderingCount = System.Convert.ToInt32(fly.value);

                else if (@"Ranking.ScrollNextSearchCount" == fly.key)
                    Static.NLogic.ranking.ScrollNextSearchCount = System.Convert.ToInt32(fly.value);
                else if (@"Jewel.DefaultPageCount" == fly.key)
                    Static.NLogic.Jewel.DefaultPageCount = System.Convert.ToInt32(fly.value);

                else if (@"Jewel.MaxPageCount" == fly.key)
                    Static.NLogic.Jewel.MaxPageCount = System.Convert.ToInt32(fly.value);

                else if (@"Jewel.OpenLvSlot1" == fly.key)
                    Static.NLogic.Jewel.OpenLvSlot1 = System.Convert.ToInt32(fly.value);

                else if (@"Jewel.OpenLvSlot2" == fly.key)
                    Static.NLogic.Jewel.OpenLvSlot2 = System.Convert.ToInt32(fly.value);

                else if (@"Jewel.OpenLvSlot3" == fly.key)
                    Static.NLogic.Jewel.OpenLvSlot3 = System.Convert.ToInt32(fly.value);

                else if (@"CombinedDuty.DailyDutyOpenLv" == fly.key)
                    Static.NLogic.CombinedDuty.DailyDutyOpenLv = System.Convert.ToInt32(fly.value);
                else if (@"CombinedDuty.OnlineDutyOpenLv" == fly.key)
                    Static.NLogic.CombinedDuty.OnlineDutyOpenLv = System.Convert.ToInt32(fly.value);

                else if (@"CombinedDuty.GeneralDutyOpenLv" == fly.key)
                    Static.NLogic.CombinedDuty.GeneralDutyOpenLv = System.Convert.ToInt32(fly.value);

                else if (@"GoldApple.OneGeneralAlphaDuration" == fly.key)
                    Static.NLogic.GoldApple.OneGeneralAlphaDuration = System.Convert.ToInt32(fly.value); 
                else if (@"GoldApple.OneGeneralPositionDuration" == fly.key)
                    Static.NLogic.GoldApple.OneGeneralPositionDuration = System.Convert.ToInt32(fly.value);

                else if (@"GoldApple.OneGeneralStartDelay" == fly.key)
                    Static.NLogic.GoldApple.OneGeneralStartDelay = System.Convert.ToInt32(fly.value);
                else if (@"GoldApple.OneGeneralFromPositionY" == fly.key)
                    Static.NLogic.GoldApple.OneGeneralFromPositionY = System.Convert.ToInt32(fly.value);

                else if (@"GoldApple.OneSpecialAlphaDuration" == fly.key)
                    Static.NLogic.GoldApple.OneSpecialAlphaDuration = System.Convert.ToInt32(fly.value);
                else if (@"GoldApple.OneSpecialPositionDuration" == fly.key)
                    Static.NLogic.GoldApple.OneSpecialPositionDuration = System.Convert.ToInt32(fly.value);

                else if (@"GoldApple.OneSpecialStartDelay" == fly.key)
                    Static.NLogic.GoldApple.OneSpecialStartDelay = System.Convert.ToInt32(fly.value);
                else if (@"GoldApple.OneSpecialFromPositionY" == fly.key)
                    Static.NLogic.GoldApple.OneSpecialFromPositionY = System.Convert.ToInt32(fly.value);

                else if (@"GoldApple.TenGeneralAlphaDuration" == fly.key)
                    Static.NLogic.GoldApple.TenGeneralAlphaDuration = System.Convert.ToInt32(fly.value);
                else if (@"GoldApple.TenGeneralPositionDuration" == fly.key)
                    Static.NLogic.GoldApple.TenGeneralPositionDuration = System.Convert.ToInt32(fly.value);
                else if (@"GoldApple.TenGeneralStartDelay" == fly.key)
                    Static.NLogic.GoldApple.TenGeneralStartDelay = System.Convert.ToInt32(fly.value);
                else if (@"GoldApple.TenGeneralFromPositionY" == fly.key)
                    Static.NLogic.GoldApple.TenGeneralFromPositionY = System.Convert.ToInt32(fly.value);
                else if (@"GoldApple.TenSpecialAlphaDuration" == fly.key)
                    Static.NLogic.GoldApple.TenSpecialAlphaDuration = System.Convert.ToInt32(fly.value);
                else if (@"GoldApple.TenSpecialPositionDuration" == fly.key)
                    Static.NLogic.GoldApple.TenSpecialPositionDuration = System.Convert.ToInt32(fly.value);
                else if (@"GoldApple.TenSpecialStartDelay" == fly.key)
                    Static.NLogic.GoldApple.TenSpecialStartDelay = System.Convert.ToInt32(fly.value);
                else if (@"GoldApple.TenSpecialFromPositionY" == fly.key)
                    Static.NLogic.GoldApple.TenSpecialFromPositionY = System.Convert.ToInt32(fly.value);
                else if (@"GoldApple.GoldApplePieceShopCode" == fly.key)
                    Static.NLogic.GoldApple.GoldApplePieceShopCode = fly.value;

                else if (@"GoldApple.CouponIndex" == fly.key)
                    Static.NLogic.GoldApple.CouponIndex = System.Convert.ToInt32(fly.value);

                else if (@"GoldApple.NoticeDelaySecond" == fly.key)
                    Static.NLogic.GoldApple.NoticeDelaySecond = System.Convert.ToInt32(fly.value);

                else if (@"CombinedDuty.DailyContentDutyOpenLv" == fly.key)
                    Static.NLogic.CombinedDuty.DailyContentDutyOpenLv = System.Convert.ToInt32(fly.value);

                else if (@"CombinedDuty.WeeklyContentDutyOpenLv" == fly.key)
                    Static.NLogic.CombinedDuty.WeeklyContentDutyOpenLv = System.Convert.ToInt32(fly.value);
                else if (@"Gacha.CouponIndex" == fly.key)
                    Static.NLogic.GachaCoupon.CouponIndex = System.Convert.ToInt32(fly.value);
            }

            // Builds the stamina reset schedule from the loaded or default start hour and
            // interval. StaminaInitTree maps a slot number 0, 1, 2, ... to an hour of the day.
            TBattle logicBattle = Static.NLogic.Battle;

            // The start hour is not clamped. A value of 24 or more wraps through the % 24 below,
            // so 26 gives hour 2 for slot 0. A negative start stays negative, because C# % keeps
            // the sign of its left operand.
            int start = logicBattle.staminaInitHour;
            int interval = logicBattle.staminaInitIntervalHour;

            // Clamps the interval to 1..23 hours. Zero or a negative value becomes 1, which also
            // keeps the division below from dividing by zero; 24 or more becomes 23.
            if (0 >= interval)
                interval = 1;
            else if (24 <= interval)
                interval = 23;

            // Number of slots per day, rounded down. The default interval 6 gives 4 slots, 5 also
            // gives 4, and 7 gives 3. The clamped extremes give 24 slots for an interval of 1 and
            // a single slot for 23.
            int e = 24 / interval;

            // Slot i falls interval * i hours after the start. When the interval does not divide
            // 24, the slots do not spread evenly over the day. With start 22 and interval 5 the
            // hours are 22, 3, 8 and 13, leaving nine hours from 13 back round to 22.
            for (int i = 0; i < e; ++i)
            {
                // Wraps into 0..23 for a non-negative start. With the defaults, start 0 and
                // interval 6, the entries become 0→0, 1→6, 2→12 and 3→18.
                int j = (start + interval * i) % 24;
                // Keys are slot indices rather than hours. The hours are also all distinct,
                // because interval * i stays below 24 for every i below e.
                logicBattle.StaminaInitTree.Add(i, j);
            }


        }


        #region 하위 클래스 모음

        #region TDevelop
        /// <summary>
        /// Development toggles. Loader sets VisibleNamePlateHandle as a bool and LongDownTick as an
        /// int. DevRoulette and IsCheatGuildAttendance are not among its keys, so they start at the
        /// bool default of false.
        /// </summary>
        public class TDevelop
        {
            public TDevelop()
            {
                this.VisibleNamePlateHandle = false;
                this.LongDownTick = 650;
            }

            public bool VisibleNamePlateHandle { get; set; }
            public int LongDownTick { get; set; }
            public bool DevRoulette { get; set; }
            public bool IsCheatGuildAttendance { get; set; }
        }
        #endregion

        #region TAccount
        /// <summary>
        /// Stamina thresholds, bag size and auto-play limits. Loader fills every property here
        /// except dbAliverTimeLength. BagSlotSize comes from Account.BagSlotSize; all the others
        /// come from keys with the Battle. prefix.
        /// </summary>
        public class TAccount
        {
            public TAccount()
            {
                this.StaminaWarnningValue = 7200;
                this.StaminaWarnningExp = 50;
                this.StaminaWarnningMoney = 50;
                this.StaminaWarnningItem = 50;

                this.StaminaCriticalValue = 10800;
                this.StaminaCriticalExp = 0;
                this.StaminaCriticalMoney = 0;
                this.StaminaCriticalItem = 0;

                this.BagSlotSize = 100;
                this.AutoPlayLimitTimeLength = 7200;
                this.AutoPlayLimitChargeTimeLength = 21600;
                // 5 * 60 * 1000 = 300000; this is the one Account value Loader never overrides.
                this.dbAliverTimeLength = 5 * 60 * 1000;
            }

            public int StaminaWarnningValue { get; set; }
            public int StaminaWarnningExp { get; set; }
            public int StaminaWarnningMoney { get; set; }
            public int StaminaWarnningItem { get; set; }

            public int StaminaCriticalValue { get; set; }
            public int StaminaCriticalExp { get; set; }
            public int StaminaCriticalMoney { get; set; }
            public int StaminaCriticalItem { get; set; }

            public int BagSlotSize { get; set; }

            public int AutoPlayLimitTimeLength { get; set; }
            public int AutoPlayLimitChargeTimeLength { get; set; }
            public int dbAliverTimeLength { get; set; }
        }
        #endregion

        #region TAuction
        /// <summary>
        /// Auction settings. DefaultMaxSellPrice, PageSearchKeyLimit and SearchKeyLimitLength have
        /// no Auction.* key in Loader and keep the values set here.
        /// </summary>
        public class TAuction
        {
            public TAuction()
            {
                this.TradeItemDefaultSpaceSize = 3;
                this.TradeItemExtensionSpaceMaxSize = 3;
                this.TradeItemExtensionBuyCash = 1;
                this.PageItemLimit = 10;
                this.RequestWaitTimeLength = 1000; //밀리세컨드 1초
                this.MaxSellPrice = 2100000000; //21억골드
                this.DefaultMaxSellPrice = 99999999;
                this.TradeRegitstLimitDay = 1;
                this.PageSearchKeyLimit = 4;
                this.SearchKeyLimitLength = 8;
                this.CommissionPercent = 10;
                this.CharacterLevel = 35;
            }

            public int TradeItemDefaultSpaceSize { get; set; }
            public int TradeItemExtensionSpaceMaxSize { get; set; }
            public int TradeItemExtensionBuyCash { get; set; }
            public int PageItemLimit { get; set; }
            public int RequestWaitTimeLength { get; set; }

            /// <summary>
            /// Although the property is long, Loader parses Auction.MaxSellPrice with
            /// Convert.ToInt32. Any loaded value must therefore fit in int: the default of
            /// 2,100,000,000 lies below int.MaxValue, 2,147,483,647, but a larger value throws
            /// OverflowException.
            /// </summary>
            public long MaxSellPrice { get; set; }
            public long DefaultMaxSellPrice { get; set; }
            public int TradeRegitstLimitDay { get; set; }

            public int PageSearchKeyLimit { get; set; }
            public int SearchKeyLimitLength { get; set; }
            public int CommissionPercent { get; set; }
            public int CharacterLevel { get; set; }
        }
        #endregion

        #region TCommunity
        /// <summary>
        /// Character slot, name and deletion settings. Loader sets the two slot counts and the
        /// three deletion values. MinCharacterNameLength, MaxCharacterNameLength,
        /// ForceCharacterDelete and CreateCharacterNickName keep their constructor state.
        /// CreateCharacterNickName is null, since the constructor never assigns it.
        /// </summary>
        public class TLobby
        {
            public TLobby()
            {
                this.DefaultCharacterSlotCount = 3;
                this.MaxCharacterSlotCount = 7;
                this.CharacterDeleteCooltimeSec = 3600; //1시간
                this.MinCharacterNameLength = 2;
                this.MaxCharacterNameLength = 8;
                this.ForceCharacterDelete = false;
                this.CharacterDirectDeleteLevel = 10;
                this.CharacterDeleteGracePeriodDay = 7;
            }

            public int DefaultCharacterSlotCount { get; set; }
            public int MaxCharacterSlotCount { get; set; }
            public int CharacterDeleteCooltimeSec { get; set; }
            public int MinCharacterNameLength { get; set; }
            public int MaxCharacterNameLength { get; set; }
            public bool ForceCharacterDelete { get; set; }
            public string CreateCharacterNickName { get; set; }
            public int CharacterDirectDeleteLevel { get; set; }
            public int CharacterDeleteGracePeriodDay { get; set; }
        }

        /// <summary>
        /// Battle presentation and timing values plus the stamina reset schedule. Loader fills the
        /// settings named in its key chain, then fills StaminaInitTree. TombDropEffect,
        /// TombStandEffect, GhostEffect, ReviveEffect, TeleportEffect, EffectTimeoutTick,
        /// AttackSplitTimeLength and NotUseActiveSkillInTown have no key, so they keep the values
        /// set here.
        /// </summary>
        public class TBattle
        {
            /// <summary>
            /// Filled only by Loader, so it is empty until Loader has run. As a public field, every
            /// reader shares and can change the same dictionary.
            /// </summary>
            public Dictionary<int, int> StaminaInitTree;
            public TBattle()
            {
                this.AutoReviveEffect = 2043;

                this.TombDropEffect = 3;
                this.TombStandEffect = 4;
                this.GhostEffect = 5;
                this.ReviveEffect = 6;
                this.TeleportEffect = 2055;

                this.GuestPlayerEffectVolume = 75;
                this.HeavyEffectCountLimit = 3;
                this.GuestSoundCountLimit = 5;
                this.EffectTimeoutTick = 0;

                this.HitEffectVisualLimit = 20;
                this.HitEffectSoundLimit = 10000;
                this.HitDamageFontLimit = 20;
                this.DeadSelectionTimeLength = 1000;
                this.SkillResetCrystal = 1000;

                // staminaInitHour and staminaInitIntervalHour are the inputs to the schedule
                // Loader builds; these defaults yield the hours 0, 6, 12 and 18.
                this.staminaInitHour = 0;

                this.staminaInitIntervalHour = 6;

                this.StaminaInitTree = new Dictionary<int, int>();

                this.AttackSplitTimeLength = 100;

                this.FlashTargetBoundary = 4;
                this.MasterCopyIntervalDistance = 40;

                this.MasterCopyIntervalTimeLength = 500;
                this.MasterCopyWarpDistance = 1000;

                this.CameraOrthographicHandling = true;

                this.BaseServantLerpTick = 2000;
                this.BaseServantDelayTick = 300;
                this.BaseServantDepthPercent = 10;
            }

            public int AutoReviveEffect { get; set; }

            public int TombDropEffect { get; set; }
            public int TombStandEffect { get; set; }
            public int GhostEffect { get; set; }
            public int ReviveEffect { get; set; }
            public int TeleportEffect { get; set; }

            public int GuestPlayerEffectVolume { get; set; }
            public int HeavyEffectCountLimit { get; set; }
            public int GuestSoundCountLimit { get; set; }
            public int EffectTimeoutTick { get; set; }

            public int HitEffectVisualLimit { get; set; }
            public int HitEffectSoundLimit { get; set; }
            public int HitDamageFontLimit { get; set; }
            /// <summary>
            /// InitialDamageFontCount and MaximumDamageFontCount get no constructor value and stay
            /// 0 unless the data supplies them.
            /// </summary>
            public int InitialDamageFontCount { get; set; }
            public int MaximumDamageFontCount { get; set; }
            public bool NotUseActiveSkillInTown { get; set; }
            public int DeadSelectionTimeLength { get; set; }
            public int SkillResetCrystal { get; set; }
            public int staminaInitHour { get; set; }
            public int staminaInitIntervalHour { get; set; }

            public int AttackSplitTimeLength { get; set; }
            /// <summary>
            /// 섬광
            /// </summary>
            public int FlashTargetBoundary { get; set; }
            /// <summary>
            /// 마스터카피
            /// </summary>
            public int MasterCopyIntervalDistance { get; set; }
            public int MasterCopyIntervalTimeLength { get; set; }
            public int MasterCopyWarpDistance { get; set; }

            /// <summary>
            /// 전투창 카메라 상단 짤림 방어
            /// </summary>
            public bool CameraOrthographicHandling { get; set; }

            public int BaseServantLerpTick { get; set; }
            public int BaseServantDelayTick { get; set; }
            public int BaseServantDepthPercent { get; set; }
        }

        /// <summary>
        /// Both refresh values can be replaced through Title.* keys.
        /// </summary>
        public class TTitle
        {
            public TTitle()
            {
                this.RefreshChannelListTick = 3000;
                this.RefreshGroupListTick = 10000;
            }

            public int RefreshChannelListTick { get; set; }
            public int RefreshGroupListTick { get; set; }
        }

        /// <summary>
        /// Loader has no Guild keys, so on the loader path these banquet values are always the
        /// constructor defaults.
        /// </summary>
        public class TGuild
        {
            public TGuild()
            {
                this.BanquetHourLength = 3;
                this.BanquetRequiredCash = 400;
                this.BanquetRewardStamina = 50;
                this.BanquetRewardGuildPoint = 20;
                this.BanquetRewardGuildExp = 100;

            }
            public int BanquetHourLength { get; set; }
            public int BanquetRequiredCash { get; set; }
            public int BanquetRewardStamina { get; set; }
            public int BanquetRewardGuildPoint { get; set; }
            public int BanquetRewardGuildExp { get; set; }

        }

        /// <summary>
        /// Loader sets PartyLimit and FriendsLimit; UserListInfoLimit keeps its default of 50.
        /// </summary>
        public class TCommunity
        {
            public TCommunity()
            {
                this.UserListInfoLimit = 50;
                this.PartyLimit = 6;
                this.FriendsLimit = 30;
            }

            public int UserListInfoLimit { get; set; }
            public int PartyLimit { get; set; }
            public int FriendsLimit { get; set; }
        }

        /// <summary>
        /// All four values have matching Quest.* keys in Loader.
        /// </summary>
        public class TQuest
        {
            public TQuest()
            {
                this.AlarmLimit = 10;
                this.AlarmSkipLimit = 10;
                this.NavigationDelayTick = 1000;
                this.AccumLimit = 10;
            }

            public int AlarmLimit { get; set; }
            public int AlarmSkipLimit { get; set; }
            public int NavigationDelayTick { get; set; }
            public int AccumLimit { get; set; }
        }

        /// <summary>
        /// Uses public fields rather than properties, and every field has a SystemTutorial.* key in
        /// Loader. The defaults keep each minimum below its maximum (450..1000 wide, 140..250
        /// high), but Loader sets each field on its own and does not keep that order.
        /// </summary>
        public class TSystemTutorial
        {
            public int TextBoxMinWidth;
            public int TextBoxMaxWidth;
            public int TextBoxMinHeight;
            public int TextBoxMaxHeight;
            public int TextBoxBorderWidth;
            public int TextBoxBorderHeight;
            public int ClearEffect;
            public int ActiveEffect;
            public int ActiveEffectLoop;

            public TSystemTutorial()
            {
                TextBoxMinWidth         = 450;
                TextBoxMaxWidth         = 1000;
                TextBoxMinHeight        = 140;
                TextBoxMaxHeight        = 250;
                TextBoxBorderWidth      = 100;
                TextBoxBorderHeight     = 48;
                ClearEffect             = 35;
                ActiveEffect            = 868;
                ActiveEffectLoop        = 869;
            }
        }

        /// <summary>
        /// Three thresholds that ascend by default, 100 &lt; 300 &lt; 600. Loader sets each one
        /// independently and does not keep them ordered.
        /// </summary>
        public class TPingIcon
        {
            public int PingVeryGoodLimit;
            public int PingGoodLimit;
            public int PingNomalLimit;

            public TPingIcon()
            {
                PingVeryGoodLimit = 100;
                PingGoodLimit = 300;
                PingNomalLimit = 600;
            }
        }

        public class TCost
        {
            public int EliteDungeonOneMoreCard;

            public TCost()
            {
                EliteDungeonOneMoreCard = 10;
            }
        }

        /// <summary>
        /// All three fields are loadable through Ticket.* keys. The key for MaxMiniDungeonTicket is
        /// spelled Ticket.MaxMinidungeonTicket, with a lower-case d, and matching is exact.
        /// </summary>
        public class TTicket
        {
            public int InitEliteDungeonTicket;
            public int MaxEliteDungeonTicket;
            public int MaxMiniDungeonTicket;

            public TTicket()
            {
                InitEliteDungeonTicket = 6;
                MaxEliteDungeonTicket = 10;
                MaxMiniDungeonTicket = 5;
            }
        }

        /// <summary>
        /// Only WheelOfDestinyMainTab and WheelOfDestinySubTab are loadable, from
        /// CrystalShop.WheelOfDestinyMaintab and CrystalShop.WheelOfDestinySubTab. The Default and
        /// Pet tab values stay as constructed.
        /// </summary>
        public class TCrystalShop
        {
            public int DefaultMainTab;
            public int DefaultSubTab;
            public int WheelOfDestinyMainTab;
            public int WheelOfDestinySubTab;
            public int PetMainTab;
            public int PetSubTab;

            public TCrystalShop()
            {
                DefaultMainTab = 0;
                DefaultSubTab = 0;
                WheelOfDestinyMainTab = 4;
                WheelOfDestinySubTab = 6;
                PetMainTab = 3;
                PetSubTab = 0;
            }
        }

        /// <summary>
        /// Loader sets ComebackUserDurationTime and IsShowStampEffect. The three day limits and
        /// StampEffectIndex keep these defaults.
        /// </summary>
        public class TAttendance
        {
            public int NewUserLimitDay;
            public int NormalLimitDay;
            public int ComebackUserLimitDay;
            public int ComebackUserDurationTime;
            public int StampEffectIndex;
            public bool IsShowStampEffect;

            public TAttendance()
            {
                NewUserLimitDay = 8;
                NormalLimitDay = 28;
                ComebackUserLimitDay = 14;
                ComebackUserDurationTime = 19;
                StampEffectIndex = 15726;
                IsShowStampEffect = false;
            }
        }

        /// <summary>
        /// No Mail key exists in Loader, so ExpireMail_LimitedDay stays 1 on the loader path.
        /// </summary>
        public class TMail
        {
            public int ExpireMail_LimitedDay;

            public TMail()
            {
                ExpireMail_LimitedDay = 1;
            }
        }

        /// <summary>
        /// Three value/percent pairs, each loadable through an AutoHunt.* key. By default every
        /// value is 0 and only the percents are nonzero: 50, 200 and 150.
        /// </summary>
        public class TAutoHunt
        {
            public int LastTargetWeightValue;
            public int LastTargetWeightPercent;
            public int UpTargetWeightValue;
            public int UpTargetWeightPercent;
            public int DownTargetWeightValue;
            public int DownTargetWeightPercent;

            public TAutoHunt()
            {
                LastTargetWeightValue = 0;
                LastTargetWeightPercent = 50;
                UpTargetWeightValue = 0;
                UpTargetWeightPercent = 200;
                DownTargetWeightValue = 0;
                DownTargetWeightPercent = 150;
            }
        }

        /// <summary>
        /// Loaded from CristalCharge.ShowBaseProduct through Convert.ToBoolean, so the data must
        /// hold True or False text in any letter case.
        /// </summary>
        public class TCristalCharge
        {
            public bool ShowBaseProduct;

            public TCristalCharge()
            {
                ShowBaseProduct = false;
            }
        }

        /// <summary>
        /// Replaced by the Expedition.StartCountdown key when present; otherwise it stays 60.
        /// </summary>
        public class TExpedition
        {
            public int StartCountdown;

            public TExpedition()
            {
                StartCountdown = 60;
            }
        }

        /// <summary>
        /// RequestWaitTimeLength is loaded from Ranking.ServerSearchTick, a key that does not match
        /// the property's name. RenderingCount and ScrollNextSearchCount use keys named after
        /// themselves.
        /// </summary>
        public class TRanking
        {
            public TRanking()
            {
                this.RequestWaitTimeLength = 1000; //밀리세컨드 1초
                this.RenderingCount = 10;
                this.ScrollNextSearchCount = 50;
            }

            public int RequestWaitTimeLength { get; set; }
            public int RenderingCount { get; set; }
            public int ScrollNextSearchCount { get; set; }
        }

        /// <summary>
        /// All five values have Jewel.* keys. The defaults ascend (OpenLvSlot1..3 at 0, 30 and
        /// 100), and DefaultPageCount of 2 sits below MaxPageCount of 5. Loader does not keep
        /// either relation when it overwrites them.
        /// </summary>
        public class TJewel
        {
            public TJewel()
            {
                this.DefaultPageCount = 2;
                this.MaxPageCount = 5;
                this.OpenLvSlot1 = 0;
                this.OpenLvSlot2 = 30;
                this.OpenLvSlot3 = 100;
            }
            public int DefaultPageCount { get; set; }
            public int MaxPageCount { get; set; }

            public int OpenLvSlot1 { get; set; }
            public int OpenLvSlot2 { get; set; }
            public int OpenLvSlot3 { get; set; }


        }
        /// <summary>
        /// All five values have CombinedDuty.* keys in Loader.
        /// </summary>
        public class TCombinedDuty
        {
            public TCombinedDuty()
            {
                // C# has no octal literals, so 010 is ten and 000 is zero; the leading zeros only
                // align the numbers.
                this.DailyDutyOpenLv = 010;
                this.OnlineDutyOpenLv = 000;
                this.GeneralDutyOpenLv = 010;
                this.DailyContentDutyOpenLv = 010;
                this.WeeklyContentDutyOpenLv = 010;
            }
            public int DailyDutyOpenLv { get; set; }
            public int OnlineDutyOpenLv { get; set; }
            public int GeneralDutyOpenLv { get; set; }
            public int DailyContentDutyOpenLv { get; set; }
            public int WeeklyContentDutyOpenLv { get; set; }
        }
        /// <summary>
        /// Four groups of four values (One or Ten, crossed with General or Special), each holding
        /// AlphaDuration, PositionDuration, StartDelay and FromPositionY. The class also holds a
        /// shop code, a coupon index and a notice delay. Every property here has a GoldApple.* key
        /// in Loader.
        /// </summary>
        public class TGoldApple
        {
            public TGoldApple()
            {
                this.OneGeneralAlphaDuration        = 10;
                this.OneGeneralPositionDuration     = 10;
                this.OneGeneralStartDelay           = 4;
                this.OneGeneralFromPositionY        = 100;
                this.OneSpecialAlphaDuration        = 10;
                this.OneSpecialPositionDuration     = 10;
                this.OneSpecialStartDelay           = 4;
                this.OneSpecialFromPositionY        = 100;
                this.TenGeneralAlphaDuration        = 5;
                this.TenGeneralPositionDuration     = 5;
                this.TenGeneralStartDelay           = 2;
                this.TenGeneralFromPositionY        = 100;
                this.TenSpecialAlphaDuration        = 5;
                this.TenSpecialPositionDuration     = 5;
                this.TenSpecialStartDelay           = 2;
                this.TenSpecialFromPositionY        = 100;
                // Loader copies the GoldApple.GoldApplePieceShopCode value as text without
                // conversion, so whatever string the data holds, empty included, replaces this
                // default unchanged.
                this.GoldApplePieceShopCode         = @"Shop_GoldApplePiece";
                // Same default as TGachaCoupon.CouponIndex, but the two are loaded from different
                // keys, GoldApple.CouponIndex and Gacha.CouponIndex, and can end up different.
                this.CouponIndex                    = 2400;
                this.NoticeDelaySecond              = 5; 
            }

            public int OneGeneralAlphaDuration { get; set; }
            public int OneGeneralPositionDuration { get; set; }
            public int OneGeneralStartDelay { get; set; }
            public int OneGeneralFromPositionY { get; set; }
            public int OneSpecialAlphaDuration { get; set; }
            public int OneSpecialPositionDuration { get; set; }
            public int OneSpecialStartDelay { get; set; }
            public int OneSpecialFromPositionY { get; set; }
            public int TenGeneralAlphaDuration { get; set; }
            public int TenGeneralPositionDuration { get; set; }
            public int TenGeneralStartDelay { get; set; }
            public int TenGeneralFromPositionY { get; set; }
            public int TenSpecialAlphaDuration { get; set; }
            public int TenSpecialPositionDuration { get; set; }
            public int TenSpecialStartDelay { get; set; }
            public int TenSpecialFromPositionY { get; set; }
            public string GoldApplePieceShopCode { get; set; }
            public int CouponIndex { get; set; }
            public int NoticeDelaySecond { get; set; }
        }

        /// <summary>
        /// Its one value is loaded from the key Gacha.CouponIndex, whose prefix differs from both
        /// the class name and the GachaCoupon property.
        /// </summary>
        public class TGachaCoupon
        {
            public TGachaCoupon()
            {
                this.CouponIndex = 2400;
            }
            public int CouponIndex { get; set; }
        }
        #endregion


        #endregion
    }
}
