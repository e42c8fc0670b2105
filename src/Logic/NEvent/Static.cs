/*
 * Holds global handler references, one public settable property per interface. The static
 * constructor fills only GameWorld, GameDuty and GameTransaction with do-nothing defaults, and
 * every other property stays null until assigned.
 */
namespace Logic.NEvent
{
	public static class Static
	{
		/// <summary>
		/// Runs before the first access to any member. Assigning null to one of the three defaulted
		/// properties removes its fallback.
		/// </summary>
		static Static()
		{
			GameWorld = new DefaultWorldHandler();
			GameDuty = new DefaultDutyHandler();
			GameTransaction = new DefaultTransactionHandler();
		}

		/// <summary>
		/// These properties have no default, so a direct call through any of them before it is
		/// assigned throws a NullReferenceException.
		/// </summary>
		public static IBase Base { get; set; }
		public static IGameAuction GameAuction { get; set; }
		public static IGameCashShop GameCashShop { get; set; }
		public static IGameCristalShop GameCristalShop { get; set; }
		public static IGameDevelop GameDevelop { get; set; }
		public static IGameJoin GameJoin { get; set; }
		public static IGameResult GameResult { get; set; }
		public static IGameSkill GameSkill { get; set; }
		public static IGameWorld GameWorld { get; set; }
		public static IGameParty GameParty { get; set; }
		public static IGameTransaction GameTransaction { get; set; }
		public static IGameQuest GameQuest { get; set; }
		public static IGameDuty GameDuty { get; set; }
		public static IGameItem GameItem { get; set; }
		public static IGameGuild GameGuild { get; set; }
		public static IGameElite GameElite { get; set; }
		public static IGameExpedition GameExpedition { get; set; }
		public static IGameMail GameMail { get; set; }
		public static IGameMiniDungeon GameMiniDungeon { get; set; }
		public static IGameFriend GameFriend { get; set; }
		public static IGameUser GameUser { get; set; }
		public static IGameOperate GameOperate { get; set; }
		public static IGameRanking GameRanking { get; set; }
		public static IGameThemaDungeon GameThemaDungeon { get; set; }
		public static IGameStore GameStore { get; set; }
		public static IGameEvent GameEvent { get; set; }

		public static ILogin Login { get; set; }
		public static IPurchase Purchase { get; set; }
	}
}
