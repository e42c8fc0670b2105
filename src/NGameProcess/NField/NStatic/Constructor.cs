using UnityEngine;
using System.Collections.Generic;

namespace NGameProcess.NField.NStatic
{
	internal static class Constructor
	{
	// Method.
		/// <summary>
		/// Builds the field scene: the field object, the field's event handlers, the global bag and
		/// storage from the user, the player character, and the warp to the player's last position.
		/// </summary>
		public static NBase.NObject.IScene Create()
		{
			Logic.NFeature.NProperty.Player.TLastPosition lastPosition = Logic.Static.Entity.User.Property.Player.LastPosition;
			try{
				// Header.
				Debug.Log("Field Creating :" + lastPosition.WorldFlyweight.Code);
				Crittercism.LeaveBreadcrumb("Field Creating :" + lastPosition.WorldFlyweight.Code);
			}catch{}

			// Only one field may exist at a time; Destructor.Destroy sets it back to null.
			Swift.Infra.Static.Trace.Assert(null == NGameObject.NObject.Static.Instance.Field);
			NGameObject.NObject.Field field = new NGameObject.NObject.Field();
			NGameObject.NObject.Static.Instance.Field = field;
			// The world changes fade and show their loading page through the field's fade event.
			field.FadeEvent = field.Window.Form.GameEntity.GameObject.AddComponent<ClientLogic.NScene.FadeEvent>();
			field.FadeEvent.Initialize();

			// 이벤트 핸들러: the field's versions replace the lobby's before anything is raised.
			Logic.NEvent.Static.Base             = new NHandler.NSwift.Base();
			Logic.NEvent.Static.GameJoin         = new NHandler.NSwift.GameJoin();
			Logic.NEvent.Static.GameWorld        = new NHandler.NSwift.GameWorld();
			Logic.NEvent.Static.GameTransaction  = new NHandler.NSwift.GameTransaction();
			Logic.NEvent.Static.GameGuild        = new NHandler.NSwift.GameGuild();
			Logic.NEvent.Static.GameElite        = new NHandler.NSwift.GameElite();
			Logic.NEvent.Static.GameMail         = new NHandler.NSwift.GameMail();
			Logic.NEvent.Static.GameThemaDungeon = new NHandler.NSwift.GameThemaDungeon();
			Logic.NEvent.Static.Login            = new NHandler.NSwift.Login();
			Logic.NEvent.Static.GameItem         = new NHandler.NSwift.GameItem();
			Logic.NEvent.Static.GameParty        = new NHandler.NSwift.GameParty();
			Logic.NEvent.Static.GameExpedition   = new NHandler.NSwift.GameExpedition();
			Logic.NEvent.Static.GameFriend       = new NHandler.NSwift.GameFriend();
			Logic.NEvent.Static.GameMiniDungeon  = new NHandler.NSwift.GameMiniDungeon();
			Logic.NEvent.Static.GameQuest        = new NHandler.NSwift.GameQuest();
			Logic.NEvent.Static.GameRanking      = new NHandler.NSwift.GameRanking();
			Logic.NEvent.Static.GameStore        = new NHandler.NSwift.GameStore();
			Logic.NEvent.Static.GameCashShop     = new NHandler.NSwift.GameCashShop();
			Logic.NEvent.Static.GameCristalShop  = new NHandler.NSwift.GameCristalShop();
			Logic.NEvent.Static.GameEvent        = new NHandler.NSwift.GameEvent();
			Logic.NEvent.Static.GameResult       = new NHandler.NSwift.GameResult();
			Logic.NEvent.Static.GameSkill        = new NHandler.NSwift.GameSkill();
			Logic.NEvent.Static.GameUser         = new NHandler.NSwift.GameUser();
			Logic.NEvent.Static.GameAuction      = new NHandler.NSwift.GameAuction();
			Logic.NEvent.Static.GameDevelop      = new NHandler.NSwift.GameDevelop();
			Logic.NEvent.Static.GameDuty         = new NHandler.NSwift.GameDuty();

			// 재접속 허용 (the destructor forbids it again).
			Logic.Static.Entity.Session.Reconnectable = true;

			// 가방, 창고: each item lands in the place and package taken from its flyweight.
			NGameObject.NObject.Static.Instance.Global.Bag.Clear();
			foreach (KeyValuePair<ulong, Logic.NFeature.Item> current in Logic.Static.Entity.User.Bag.ItemTree)
			{
				Logic.NFeature.Item value = current.Value;
				NGameObject.NObject.NStatic.NBag.Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(value.Base.Flyweight.Package.Place.Flyweight);
				NGameObject.NObject.NStatic.NBag.Package package = place.Search(value.Base.Flyweight.Package.Code.Value);
				package.Put(current.Key, value.Base.Flyweight, Logic.NFeature.Item.GetStackCount(value), false);
			}
			NGameObject.NObject.Static.Instance.Global.Storage.DicItem.Clear();
			foreach (KeyValuePair<ulong, Logic.NFeature.Item> current in Logic.Static.Entity.User.Storage.ItemTree)
			{
				NGameObject.NObject.Static.Instance.Global.Storage.Put(current.Key, current.Value.Base.Flyweight);
			}

			// 플레이어: other agents are built as they enter (GameWorld.OnEnter); the user is built
			// here, then the world is opened where the user last stood.
			field.PC = NFunction.User.BuildUser(Logic.Static.Entity.User);
			// The buffs that the field join carried take their places, as an entering agent's do (GameWorld.OnEnter).
			foreach (KeyValuePair<uint, Logic.NFeature.NResult.Buff> pair in Logic.Static.Entity.User.Property.BuffManager.Tree)
			{
				Logic.NEvent.Static.GameResult.OnBuffEnter(pair.Value);
			}
			// The field's camera follows the player's own agent.
			field.Camera.LookTarget = field.PC;
			field.WarpLoader.Load(lastPosition.WorldFlyweight, lastPosition.TerrainIndex, lastPosition.TerrainOffset, lastPosition.Direction, false, true);
			// 튜토리얼: the prologue's steps for this character, finished at once when none is left.
			NFunction.Tutorial.Open();

			// 백키: closes the topmost window, else opens the exit popup.
			field.Window.Keyboard.Regist(KeyCode.Escape, new NHandler.NControl.BackKey());

			try{
				Debug.Log("Field Created");
				Crittercism.LeaveBreadcrumb("Field Created");
			}catch{}
			return field;
		}
	};
}
