/*
 * Moves the player's character to another place, either in the current world or in a different
 * one, and brings the scene back to a playable state afterwards. A call to Load records the target
 * and starts the world's change strategy. When that strategy finishes loading, a coroutine either
 * re-places the character inside the open world or closes it and opens the new one. For a new
 * world, the end of the open runs CallbackLoadComplete, which resets the character, HUD and UI and
 * sends the sync. Only one warp runs at a time: a request made meanwhile is kept as a single
 * reservation and picked up when the running one ends.
 */
namespace NGameObject.NObject.NField
{
	using NGameObject.NControl;
	using NGameProcess;
	using NGameProcess.NField;
	using NGameProcess.NField.NFunction;
	using NGameProcess.NField.NFunction.NResource.NUI;
	using NGameProcess.NField.NFunction.NStrategy.NWorldChange;
	using static NGameProcess.NField.NFunction.NStrategy.NWorldChange.LoadComplete;
	using NGameProcess.NStatic.NFunction;
	using Logic.NFeature;
	using Logic.NFeature.NProperty;
	using Swift.Infra;
	using global::System.Collections;
	using global::System.Collections.Generic;
	using static UIBase.NHud.NavigationArrow;
	using UnityEngine;

	using WorldFlyweight = Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight;
	using PlaceFlyweight = Logic.NTable.NFlyweight.NWorld.Place.Flyweight;
	using WeatherEffect = NGameProcess.NField.NFunction.WeatherEffect;
	using Megaphone = NGameProcess.NField.NFunction.Megaphone;
	using Skill = NGameProcess.NField.NFunction.Skill;
	using Duty = NGameProcess.NField.NFunction.Duty;

	/// <summary>
	/// Keeps the running warp in loadData and at most one queued warp in reserveData; loadData
	/// being non-null is what marks a warp as in progress.
	/// </summary>
	public class WarpLoader : MonoBehaviour
	{
		/// <summary>
		/// The warp in progress; non-null from Load until the warp is finished or handed over to a
		/// reserved one.
		/// </summary>
		private LoadData loadData;
		/// <summary>
		/// The newest warp requested while loadData was set; each new request overwrites the
		/// previous one.
		/// </summary>
		private LoadData reserveData;

		/// <summary>
		/// Looks up the client world entry for loadData's world index and asks its change strategy
		/// to load, passing LoadComplete as the callback; loadData must already be set.
		/// </summary>
		private void Warp()
		{
			int world_index = loadData.worldFlyweight.Index;

			ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight flyweight
			= ClientLogic.Table.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(world_index);
			IStrategy strategy = flyweight.WorldChange as IStrategy;
			strategy.Load(new Callback(LoadComplete));
		}

		/// <summary>
		/// Called by the world change strategy once its load is done; the rest of the warp is a
		/// coroutine because it waits on fades and asset unloading.
		/// </summary>
		public void LoadComplete()
		{
			this.StartCoroutine(Warp_Co());
		}

		/// <summary>
		/// Chooses between a same-world move and a full world change by comparing the open world's
		/// index with the target's.
		/// </summary>
		private IEnumerator Warp_Co()
		{
			World WorldManager = Static.Instance.Field.World;
			NControl.MainInterface mainInterface = Static.Instance.Field.MainInterface;
			// The field's first warp finds no world open yet: nothing to stay in or to close.
			bool opened = null != WorldManager.Flyweight;
			// -1 never equals a ushort world index, so a first warp with no open world always
			// takes the full world-change path below.
			int beforeWorld = opened ? (int)WorldManager.Flyweight.Logic.Index : -1;
			int afterWorld = loadData.worldFlyweight.Index;

			ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight afterWorldFly
			= ClientLogic.Table.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(afterWorld);
			IStrategy strategy = afterWorldFly.WorldChange as IStrategy;

			// Same world: the open world is kept and only the character, terrain and camera are
			// reset.
			if (beforeWorld.Equals(afterWorld))
			{
#region 동일 맵 이동
#region 강제 이동
				// The fade is run only when asked for; otherwise the move happens without Prepare
				// and Enter.
				if (this.loadData.forceFadeOut)
				{
					strategy.Prepare();
					if (mainInterface != null)
					{
						mainInterface.Control.SceneEffect.DeleteAllTexture();
						mainInterface.Control.FinishEffect.DeleteAllTexture();
					}
					yield return new WaitForSeconds(0.8f);

					strategy.Enter();
				}
#endregion
				// Resets the character on loadData's terrain, then centres the camera on its new
				// position at once.
				InitAction();
				Agent agent = Static.Instance.Field.PC;
				Static.Instance.Field.Camera.SetFocus(new Vector3(agent.ActionNew.Walker.Absolute.x, agent.ActionNew.Walker.Absolute.y), true);
#endregion
				Trace.Assert(loadData.worldFlyweight == Logic.Static.Entity.User.Property.World.Flyweight);
				// A warp reserved during the fade is taken over here and started once this one is done.
				LoadData reserved = reserveData;
				reserveData = null;

				// Read before loadData is replaced, because the sync below still needs the
				// finished warp's values.
				var forceSync = loadData.forceSync;
				var worldIndex = loadData.worldFlyweight.Index;
				// Cleared, or replaced by a reserved warp, before the server messages below; a Load
				// call made from them starts a new warp only when none was reserved.
				loadData = reserved;

				Field scene = Static.Instance.Field;
				// Sync is sent only when asked for and when a channel exists; it also refreshes
				// the auto-hunt mark, button and timer and stops the weather effect.
				if (forceSync && null != Logic.Static.Entity.Channel)
				{
					Logic.NPerform.NGame.NWorld.CN_Sync.Send(worldIndex);
					if (agent.AutoHuntMark.State == NHud.AutoHuntMark.EState.Keep && !Logic.Static.Entity.User.Property.Control.Enable)
						NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("AutoHunt_End");
					if (!agent.LogicAgent.Property.Control.NavigateWorld && scene.World.Flyweight.Logic.UnlimitAutoPlay && !scene.QuestNavigation.IsPlaying)
						agent.AutoHuntMark.SetActive(Logic.Static.Entity.User.Property.Control.Enable, agent);
					Static.Instance.Field.MainInterface.Control.ControlContainer.AutoHuntButton.SetState(Logic.Static.Entity.User.Property.Control.Enable, true);
					Static.Instance.Field.MainInterface.Control.ControlContainer.SetAutoHuntRemainTime(false);
					WeatherEffect.CloseWeatherEffectPlay();
				}

				// A reserved warp became loadData above, so it is started at once instead of
				// marking the user as synced.
				if (null != loadData)
				{
					Static.Instance.Field.PC.ActionNew.IsEnter = false;
					Warp();
					yield break;
				}

				// Only the last warp in a chain sets Sync back to true; Load set it to false.
				Logic.Static.Entity.User.Sync = true;
				yield break;
			}

			#region 맵 이동
			// Different world: fade out, close the old world, free memory if needed, then open the
			// new one.
			strategy.Prepare();
			if (mainInterface != null && mainInterface.Control != null)
			{
				mainInterface.Control.SceneEffect.DeleteAllTexture();
				mainInterface.Control.FinishEffect.DeleteAllTexture();
			}
			yield return new WaitForSeconds(0.8f);

			// Nothing to close on the first warp, when no world was open.
			if (opened)
				WorldManager.Close();
			yield return new WaitForSeconds(0.1f); // 데이터가 버벅이지 않도록 하기위해서

			// systemMemorySize is in megabytes; on devices below 1500, for example 1024, unused
			// assets are unloaded and the coroutine waits frame by frame until that finishes.
			int ram = SystemInfo.systemMemorySize;
			if (ram < 1500)
			{
				NBase.NObject.Static.Instance.ResourceLoader.UnloadUnusedAssets();
				while (NBase.NObject.Static.Instance.ResourceLoader.PendingUnloadUnusedAssets)
					yield return null;
			}
			if (!beforeWorld.Equals(afterWorld))
			{
				WeatherEffect.CloseWeatherEffectPlay();
				Megaphone.CloseUI(Megaphone.Type.megaphoneBanner);
			}

			// Opening the world ends in CallbackLoadComplete; loadData and any reservation stay in
			// place until then.
			WorldManager.Open(CallbackLoadComplete, loadData.worldFlyweight.Index);
			#endregion
		}

		/// <summary>
		/// Puts the character on loadData's terrain, offset and facing, moves the camera with it
		/// and clears control lock and pending skill state.
		/// </summary>
		private void InitAction()
		{
			Agent agent = Static.Instance.Field.PC;
			NGameObject.NObject.NField.NAgent.Action action = agent.ActionNew;

			NPhysics.NMatrix.Terrain terrain = NPhysics.NMatrix.Static.Map.Get(loadData.terrainIndex);
			if (terrain == null)
				Debug.Log("ChangeTerrain : Wrong Terrain Index : " + loadData.terrainIndex);
			agent.ActionNew.Walker.Terrain = terrain;
			// The action stock records the terrain together with the current server tick.
			agent.ActionNew.Stock.Terrain = Logic.NFeature.NProperty.NAction.Terrain.Create(terrain.Index, Logic.Static.Entity.ServerTick);
			agent.ActionNew.IsOnDownTerrain = false;

			Vector3 position = new Vector3(action.Walker.Absolute.x, action.Walker.Absolute.y);

			// The camera is placed at its base offset from the character's x and y; the z of the
			// position is 0.
			Static.Instance.Field.Camera.Position = (Vector3)Static.Instance.Field.Camera.BaseOffset + position;

			NGameProcess.NField.NFunction.Camera.GetOffsetBetweenCameraToLook();
			// Rebuilds the character's action on the new terrain, keeping its dead state.
			NGameProcess.NField.NFunction.Agent.InitializeUserAction(agent, agent.ActionNew.IsDead, terrain, loadData.terrainOffset, loadData.direction, true);
			Static.Instance.Field.Control.ReleaseLock();
			SkillPreProcess.CloseSkill();
			SkillPreProcess.ClearResult();

			// Stamped last so the first action update starts from the moment of arrival.
			agent.ActionNew.LastUpdateTick = Logic.Static.Entity.ServerTick;
		}

		/// <summary>
		/// Creates the navigation arrow under the UI form and attaches it to the character, higher
		/// when riding (160) than on foot (110).
		/// </summary>
		private void InitHud()
		{
			Agent agent = Static.Instance.Field.PC;
			ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight flyweight = Logic.Static.Entity.User.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
			LogicObject navigationArrow = new LogicObject("Fx/Static/UI/Navigation/NavigationArrow", Static.Instance.Field.Window.Form.UIEntity.GameObject);
			if (agent.IsRide)
				navigationArrow.Attach(agent.gameObject, new UnityEngine.Vector3(0.0f, 160.0f, 0.0f));
			else
				navigationArrow.Attach(agent.gameObject, new UnityEngine.Vector3(0.0f, 110.0f, 0.0f));
			agent.NavigationArrow = navigationArrow;
		}

		/// <summary>
		/// Adjusts the main interface to the world just entered: closes or unloads windows that do
		/// not belong there and shows or hides the guild banquet timer.
		/// </summary>
		private void InitUI()
		{
			NGameObject.NControl.MainInterface control = Static.Instance.Field.MainInterface.Control;
			control.ControlContainer.SetOnAttackButton();

			ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight world = Static.Instance.Field.World.Flyweight;
			// Hides the Zakum entrance while the player is inside the world with this code.
			if (world.Code == "Guild01_01Zakum_0")
				control.ZakumEntrance.SetActive(false);

			Skill.RegistKeepSkillCooltime();

			Field field = Static.Instance.Field;
			NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid.ResultPopup.Close();

			// In a theme dungeon, shops, popups, menus and timers are closed; controls that are
			// unloaded also have their field reference set to null so they are loaded again later.
			if (field.World.Flyweight.Logic.Emigrater.eType == WorldFlyweight.TEmigrater.EType.ThemaDungeon)
			{
				if (field.BuyItemInfo != null && null != field.BuyItemInfo.Control)
					field.BuyItemInfo.Control.Close();
				if (field.Shop != null && null != field.Shop.Control && field.Bag != null)
					NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();
				if (field.GoldLeafShopBuyPopup != null && null != field.GoldLeafShopBuyPopup.Control)
					field.GoldLeafShopBuyPopup.Control.BuyPopup.Close();
				if (field.GoldLeafShop != null && null != field.GoldLeafShop.Control && field.Bag != null)
					NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();
				if (field.EventCoinShop != null && null != field.EventCoinShop.Control && field.Bag != null)
					NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();
				if (field.EliteDungeonReward != null && null != field.EliteDungeonReward.Control)
				{
					Loader<NControl.EliteDungeonReward>.Unload(field.EliteDungeonReward);
					field.EliteDungeonReward = null;
				}
				if (field.MultiBossGauge != null && null != field.MultiBossGauge.Control)
				{
					field.MultiBossGauge.DataClear();
					Loader<NControl.MultiBossGauge>.Unload(field.MultiBossGauge);
					field.MultiBossGauge = null;
				}
				if (field.SumHPGauge != null && null != field.SumHPGauge.Control)
				{
					field.SumHPGauge.DataClear();
					Loader<NControl.SumHPGauge>.Unload(field.SumHPGauge);
					field.SumHPGauge = null;
				}
				if (field.MainInterface.Control.ExpeditionTimer.IsOpen())
					field.MainInterface.Control.ExpeditionTimer.Close();
				if (field.MainInterface.Control.MulungDojoTimer.IsOpen())
					field.MainInterface.Control.MulungDojoTimer.Close();
				if (field.SystemTutorialEntryPopup != null)
					NGameProcess.NField.NFunction.SystemTutorialEntryPopup.Close();
				if (field.QuickContentsPopup != null)
					NGameProcess.NField.NFunction.QuickContentsPopup.Close();
				if (field.Duty != null)
					NGameProcess.NField.NFunction.Duty.Close();
				if (field.CristalShop != null)
				{
					field.CristalShop.Control.Close();
					Loader<NControl.CristalShop>.Unload(field.CristalShop);
					field.CristalShop = null;
				}
				if (field.MailBox != null)
				{
					Loader<NControl.MailBox>.Unload(field.MailBox);
					field.MailBox = null;
				}
				if (field.QuickShopPopup != null)
					NGameProcess.NField.NFunction.QuickShopPopup.Close();
				if (field.RankingPopup != null)
					NGameProcess.NField.NFunction.RankingPopup.Close();
				if (field.GuildMenu != null)
				{
					Loader<NControl.GuildMenu>.Unload(field.GuildMenu);
					field.GuildMenu = null;
				}
				if (field.UserList != null)
				{
					field.UserList.Control.Close();
					Loader<NControl.UserList>.Unload(field.UserList);
					field.UserList = null;
				}
				if (field.QuestMenu != null)
					NGameProcess.NField.NFunction.QuestMenu.Close();
				if (field.SkillMenu != null)
				{
					Loader<NControl.Skill>.Unload(Static.Instance.Field.SkillMenu);
					field.SkillMenu = null;
				}
				if (field.Suit != null)
					NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();
				if (field.MainInterface.Control.GuildBanquetTimer.IsOpen())
					field.MainInterface.Control.GuildBanquetTimer.Close();

				EventPackage.Update();

				Logic.NFeature.NProperty.ThemaDungeon themaDungeon = Logic.Static.Entity.User.ThemaDungeon;
				// Inside a Mulung Dojo dungeon the hot time, duty and level reward alarms are
				// hidden as well.
				if (themaDungeon.Flyweight != null && themaDungeon.Flyweight.MulungDojo.Flyweight != null)
				{
					field.MainInterface.Control.HotTimeAlarm.gameObject.SetActive(false);
					field.MainInterface.Control.DutyAlarm.gameObject.SetActive(false);
					field.MainInterface.Control.MenuContainer.LevelRewardPopupMenu.gameObject.SetActive(false);
				}
			}
			else
			{
				// Any other world type releases the Mulung Dojo state.
				NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.Release();
			}

			// In a guild agit the banquet timer is opened, if not already, for a banquet that has
			// not ended yet; outside it an open timer is closed.
			if (field.World.Flyweight.Logic.Emigrater.eType == WorldFlyweight.TEmigrater.EType.GuildAgit)
			{
				if (!field.MainInterface.Control.GuildBanquetTimer.IsOpen())
				{
					Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
					if (null != guild.BanquetTree)
					{
						// The loop stops at the first banquet in the tree's order whose end time
						// is later than the local server time.
						foreach (KeyValuePair<long, Logic.NFeature.Guild.GuildBanquet> pair in guild.BanquetTree)
						{
							Logic.NFeature.Guild.GuildBanquet banquet = pair.Value;
							if (Swift.Infra.Clock.Static.ServerTime.LocalTime() < banquet.endTime)
							{
								field.MainInterface.Control.GuildBanquetTimer.Open(banquet.endTime);
								break;
							}
						}
					}
				}
			}
			else if (field.MainInterface.Control.GuildBanquetTimer.IsOpen())
			{
				field.MainInterface.Control.GuildBanquetTimer.Close();
			}
		}

		/// <summary>
		/// Finishes a world change after the new world has opened; a reservation made during
		/// loading is applied here first.
		/// </summary>
		private void CallbackLoadComplete()
		{

			// A reserved warp replaces loadData; to another world it starts over with Warp, to the
			// same world it just supplies the terrain, offset and facing used below.
			if (null != reserveData)
			{
				WorldFlyweight flyweight = loadData.worldFlyweight;
				loadData = reserveData;
				reserveData = null;
				if (flyweight != loadData.worldFlyweight)
				{
					Warp();
					return;
				}
			}

			// From here on loadData is expected to match the world the user's property points to.
			Trace.Assert(loadData.worldFlyweight == Logic.Static.Entity.User.Property.World.Flyweight);
			ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight flyweight_ = loadData.worldFlyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
			IStrategy strategy = flyweight_.WorldChange as IStrategy;
			// Enter is called on the strategy of the world that was actually opened, after which
			// character, HUD and UI are reset in that order.
			strategy.Enter();

			InitAction();
			InitHud();
			InitUI();

			NGameProcess.NField.NFunction.Quest.SetRefreshFlags();
			NGameProcess.NField.NFunction.NUI.MainInterface.InitializeMenu(loadData.worldFlyweight);

			NGameProcess.NField.NFunction.EventSerial.Capture();

			Duty.CaptureDailyDuty(loadData.worldFlyweight);
			Duty.NotifyDailyDutyWorld();

			#region 자동사냥설정 해제기능
			NGameProcess.NField.NFunction.NUI.MainInterface.UpdateDutyAlarm();

			Field field = Static.Instance.Field;
			// The auto-hunt mark is turned off when the user's control or the world itself
			// disallows control.
			if (
				!Logic.Static.Entity.User.Property.Control.Enable
				|| !loadData.worldFlyweight.EnableControl
				)
				field.PC.AutoHuntMark.SetActive(false, field.PC);
			#endregion
			// The index is kept so loadData can be cleared before the sync is sent; a Load made
			// after this point starts a new warp instead of being reserved.
			ushort world_index = loadData.worldFlyweight.Index;
			loadData = null;

			// Without a channel no sync is sent and Sync stays false.
			if (null != Logic.Static.Entity.Channel)
			{
				Logic.NPerform.NGame.NWorld.CN_Sync.Send(world_index);
				Logic.Static.Entity.User.Sync = true;
			}

			NGameProcess.NField.NHandler.NControl.Common.RestoreAuto();

			EventPackage.Update();

			// Entering a theme dungeon also asks the server for the dungeon's state.
			if (flyweight_.Logic.Emigrater.eType == WorldFlyweight.TEmigrater.EType.ThemaDungeon)
			{
				Logic.NPerform.NGame.NThemaDungeon.CN_DungeonSerialize.Send();
			}

			NGameObject.NControl.MainInterface mainInterface = field.MainInterface.Control;
			NGameObject.NControl.NMainInterface.AnchorRoot anchorRootMain = mainInterface.AnchorRootMain;
			NGameObject.NControl.NMainInterface.AnchorRoot anchorRootSub = mainInterface.AnchorRootSub;

			// Worlds marked PCHidden hide the player's character; any other world shows it.
			if (flyweight_.PCHidden)
			{
				field.PC.gameObject.SetActive(false);
			}
			else
			{
				field.PC.gameObject.SetActive(true);
			}
		}

		#region Load
		/// <summary>
		/// One warp request: target world, terrain index, offset on that terrain, facing and the
		/// fade and sync flags.
		/// </summary>
		class LoadData
		{
			public WorldFlyweight worldFlyweight;
			public ushort terrainIndex;
			public int terrainOffset;
			public bool direction;
			public bool forceFadeOut;
			public bool forceSync;
		}

		/// <summary>
		/// Warps to a stored place using its world, terrain, X and direction, without a forced
		/// sync.
		/// </summary>
		public void Load(PlaceFlyweight place, bool forceFadeOut = false)
		{
			Load(
				  place.World
				, (ushort)place.Terrain.Value
				, place.X.Value
				, place.Direction.Value
				, forceFadeOut
				, false
				);
		}


		/// <summary>
		/// Starts a warp, or, when one is already running, replaces the single reservation with
		/// this request and returns.
		/// </summary>
		public void Load(WorldFlyweight worldFlyweight, ushort terrainIndex, int terrainOffset, bool direction, bool forceFadeOut, bool forceSync)
		{
			if (null != loadData)
			{
				reserveData = new LoadData();
				reserveData.worldFlyweight = worldFlyweight;
				reserveData.terrainIndex = terrainIndex;
				reserveData.terrainOffset = terrainOffset;
				reserveData.direction = direction;
				reserveData.forceFadeOut = forceFadeOut;
				reserveData.forceSync = forceSync;
				return;
			}

			loadData = new LoadData();
			loadData.worldFlyweight = worldFlyweight;
			loadData.terrainIndex = terrainIndex;
			loadData.direction = direction;
			loadData.terrainOffset = terrainOffset;
			loadData.forceFadeOut = forceFadeOut;
			loadData.forceSync = forceSync;
			// Clears the character's entered flag and marks the user as not synced until the warp
			// ends.
			Static.Instance.Field.PC.ActionNew.IsEnter = false;

			Logic.Static.Entity.User.Sync = false;
			Warp();
		}
		#endregion
	}
}
