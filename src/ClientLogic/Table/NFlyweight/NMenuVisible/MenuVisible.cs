/*
 * Controls when each menu or feature is shown: each row is keyed by a feature code and carries a
 * level plus per-situation flags, all true unless the sheet says otherwise. After a row loads, its
 * code string is mapped to an ECategory so the row can be handled by enum. A code that matches no
 * category gets Wrong and an error is reported, but the row stays loaded. Static is the lazily
 * created singleton facade.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;

namespace ClientLogic.Table.NFlyweight.NMenuVisible
{
	public class MenuVisible
	{
		/// <summary>
		/// Every member other than Wrong has a matching Code string in GetCategory. Wrong is the
		/// first member, so it is also the value of an unset Category. A new feature needs both a
		/// member here and a case in GetCategory.
		/// </summary>
		public enum ECategory
		{
			Wrong,
			Quest,
			Friend,
			Mail,
			WorldMap,
			AutoHunt,
			CombinedDuty,
			FeverBuff,
			Guild,
			EliteDungeon,
			Ranking,
			MiniDungeon,
			PvP,
			FieldRaid,
			EliteRaid,
			ExpeditionDungeon,
			NetPyramid,
			MulungDojo,
			DailyDungeon,
			DutyAlarm,
			HotTimeAlarm,
			LevelRewardPopup,
			RoyalPackagePopup,
			GrowupPopup,
			MonthlyPopup,
			FirstBuyPopup,
			QuickContents,
			QuickShop,
			Shop,
			Event,
			MonthlyChargePopup,
			StarForceField,
			Package,
			QuestDungeon,
			MonthlyBattlePopup,
		}

		[Serializable][Swift.Infra.NFlyweight.Flyweight("Client.MenuVisible")]
		public class Flyweight : AFlyweight
		{
			public Code		Code;
			public Integer	Level;
			public Bool		PrologueTutorial;
			public Bool		MultiField;
			public Bool		WaitRoom;
			public Bool		EliteDungeon;
			public Bool		ExpeditionDungeon;
			public Bool		GuildAgit;
			public Bool		MiniDungeon;
			public Bool		PartyDungeon;
			public Bool		QuestField;
			public Bool		SingleDungeon;
			public Bool		ThemaWaitRoom;
			public Bool		MulungDojo;
			public Bool		ShowUnlockEffect;
			public Text		SystemMessage;

			#region Non-Serialize
			/// <summary>
			/// Not read from the sheet; Extend.OnAfterLoad fills it from Code.
			/// </summary>
			public ECategory Category;
			#endregion

			public Flyweight()
			{
				this.Code				= new Code("Code",						this);
				this.Level				= new Integer("Level",					this);
				this.PrologueTutorial	= new Bool("PrologueTutorial",			this);
				this.MultiField			= new Bool("MultiField",				this);
				this.WaitRoom			= new Bool("WaitRoom",					this);
				this.EliteDungeon		= new Bool("EliteDungeon",				this);
				this.ExpeditionDungeon	= new Bool("ExpeditionDungeon",			this);
				this.GuildAgit			= new Bool("GuildAgit",					this);
				this.MiniDungeon		= new Bool("MiniDungeon",				this);
				this.PartyDungeon		= new Bool("PartyDungeon",				this);
				this.QuestField			= new Bool("QuestField",				this);
				this.SingleDungeon		= new Bool("SingleDungeon",				this);
				this.ThemaWaitRoom		= new Bool("ThemaWaitRoom",				this);
				this.MulungDojo			= new Bool("MulungDojo",				this);
				this.ShowUnlockEffect	= new Bool("ShowUnlockEffect",			this);
				this.SystemMessage		= new Text("SystemMessage",				this);

				// Every situation flag and ShowUnlockEffect default to true, so a sheet only has
				// to mark where a feature is hidden. Level has no default.
				this.PrologueTutorial.SetDefault(true);
				this.MultiField.SetDefault(true);
				this.WaitRoom.SetDefault(true);
				this.EliteDungeon.SetDefault(true);
				this.ExpeditionDungeon.SetDefault(true);
				this.GuildAgit.SetDefault(true);
				this.MiniDungeon.SetDefault(true);
				this.PartyDungeon.SetDefault(true);
				this.QuestField.SetDefault(true);
				this.SingleDungeon.SetDefault(true);
				this.ThemaWaitRoom.SetDefault(true);
				this.MulungDojo.SetDefault(true);
				this.ShowUnlockEffect.SetDefault(true);
				this.SystemMessage.SetDefault(string.Empty);
			}
		}

		#region Extend
		private class Extend : IExtend
		{	
			public Extend() {}
			
			/// <summary>
			/// Exact, case-sensitive match: pvp or PVP gives Wrong, and only PvP gives
			/// ECategory.PvP.
			/// </summary>
			private ECategory GetCategory(string code)
			{
				switch (code)
				{
				case "Quest":		return ECategory.Quest;
				case "Friend":		return ECategory.Friend;
				case "Mail":		return ECategory.Mail;
				case "WorldMap":	return ECategory.WorldMap;
				case "AutoHunt":	return ECategory.AutoHunt;
				case "CombinedDuty":	return ECategory.CombinedDuty;
				case "FeverBuff":	return ECategory.FeverBuff;
				case "Guild":		return ECategory.Guild;
				case "EliteDungeon":	return ECategory.EliteDungeon;
				case "Ranking":		return ECategory.Ranking;
				case "MiniDungeon":	return ECategory.MiniDungeon;
				case "PvP":			return ECategory.PvP;
				case "FieldRaid":	return ECategory.FieldRaid;
				case "EliteRaid":	return ECategory.EliteRaid;
				case "ExpeditionDungeon":	return ECategory.ExpeditionDungeon;
				case "NetPyramid":	return ECategory.NetPyramid;
				case "MulungDojo":	return ECategory.MulungDojo;
				case "DailyDungeon":	return ECategory.DailyDungeon;
				case "DutyAlarm":	return ECategory.DutyAlarm;
				case "HotTimeAlarm":	return ECategory.HotTimeAlarm;
				case "LevelRewardPopup":	return ECategory.LevelRewardPopup;
				case "RoyalPackagePopup":	return ECategory.RoyalPackagePopup;
				case "GrowupPopup":	return ECategory.GrowupPopup;
				case "MonthlyPopup":	return ECategory.MonthlyPopup;
				case "FirstBuyPopup":	return ECategory.FirstBuyPopup;
				case "QuickContents":	return ECategory.QuickContents;
				case "QuickShop":	return ECategory.QuickShop;
				case "Shop":		return ECategory.Shop;
				case "Event":		return ECategory.Event;
				case "MonthlyChargePopup":	return ECategory.MonthlyChargePopup;
				case "StarForceField":	return ECategory.StarForceField;
				case "Package":		return ECategory.Package;
				case "QuestDungeon":	return ECategory.QuestDungeon;
				case "MonthlyBattlePopup":	return ECategory.MonthlyBattlePopup;
				default:			return ECategory.Wrong;
				}
			}

			public void OnAfterLoad(AFlyweight aflyweight, Dictionary<string, string> row)
			{
				Flyweight flyweight = aflyweight as Flyweight;
				flyweight.Category = GetCategory(flyweight.Code.Value);
				// The bad code is reported but the row is not dropped, so it stays in the facade
				// with Category Wrong.
				if (flyweight.Category == ECategory.Wrong)
				{
					Swift.Infra.NSheet.Static.Error.ValueLoadFail("Wrong MenuVisible Code : " + flyweight.Code.Value);
				}
			}

			public void OnAfterLink()
			{
			}

			public void OnAfterValidate()
			{
			}
		}
		#endregion

		public class Static : Facade<Flyweight>
		{
			public Static() : base(new Extend())
			{
			}

			#region Instance
			private static Static instance = null;

			public static Static Instance
			{
				get
				{
					if (instance == null) { instance = new Static(); }
					return instance;
				}
			}	
			#endregion
		}
	}
}
