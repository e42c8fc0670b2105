/*
 * Handles the field scene's connection and protocol callbacks through IBase. Acks become a sound,
 * an upgrade failure popup or a server failure notice. The close, failure, warning and message
 * callbacks write to the Unity console and the server log, and most of that logging is gated by a
 * static debug switch. OnPause shows the reconnect popup, captures pet, riding and auto states in
 * a Restore, dismounts, stops navigation, disables control and closes open panels. OnResume
 * re-warps the player to the last stored position, rebuilds the cached HUD, bag, storage and slot
 * views from Entity.User, and then closes the reconnect popup.
 */
using Logic;
namespace NGameProcess.NField.NHandler.NSwift
{
	using Logic.NEvent;
	using static Logic.Static;
	using Logic.NTable.NFlyweight.NBattle.NSkill;
	using Logic.NTable.NFlyweight.NEvent;
	using NBase.NObject;
	using NGameObject.NObject;
	using NGameObject.NObject.NField;
	using NGameObject.NObject.NField.NControl;
	using NGameObject.NObject.NStatic.NBag;
	using NGameProcess.NField.NFunction;
	using NGameProcess.NField.NFunction.NAction.NExtra;
	using NGameProcess.NField.NFunction.NOxQuiz;
	using NGameProcess.NField.NFunction.NResource.NUI;
	using NGameProcess.NField.NFunction.NStrategy.NThemaDungeon;
	using NGameProcess.NField.NFunction.NThemaDungeon;
	using NGameProcess.NField.NFunction.NThemaDungeon.NDailyDungeon;
	using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;
	using NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon;
	using NGameProcess.NField.NFunction.NUI;
	using NGameProcess.NField.NFunction.NUI.NMainInterface;
	using NGameProcess.NField.NHandler.NMonoBehaviour;
	using Swift.Infra;
	using UnityEngine;
	using System.Collections.Generic;

	using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw;
	using Logic.NPerform.NGame.NOperate;
	using NGameObject.NControl;
	using NGameProcess.NField.NFunction.NTransactionSet;

	/// <summary>
	/// Stateless apart from the static debug switch, so every callback reads the current Field and
	/// Entity.User at call time instead of holding references between calls.
	/// </summary>
	internal class Base : IBase
	{
		public Base()
		{
		}

		/// <summary>
		/// Returns early when no Field exists, so a close with no field loaded shows no message and
		/// writes no log. Otherwise it shows a fixed failure message and logs to both sinks.
		/// </summary>
		public void OnClose()
		{
			if (NGameObject.NObject.Static.Instance.Field == null)
			{
				return;
			}

			NGameProcess.NField.NFunction.NotifyServerMessage.FailMessage(2576980377u);
			Debug.LogError("NField.OnClose");
			ClientLogic.Log.ServerLog.Add("NField.OnClose");
		}

		public void OnOpenFail(Error error)
		{
			// Unlike the failure and warning callbacks, this logs whether or not debug is set.
			Debug.LogError("NField.OnOpenFail : " + error);
			ClientLogic.Log.ServerLog.Add("NField.OnOpenFail : " + error);
		}

		/// <summary>
		/// Only gates the building and logging of diagnostic text. It never changes which popups,
		/// sounds or failure messages appear. It is private and starts false, and nothing in this
		/// class sets it.
		/// </summary>
		private static bool debug = false;

		/// <summary>
		/// Successful acks return before the final failure check, so they never show a failure
		/// message. Failed acks reach NotifyServerMessage.FailMessage with ack.Error unless flag
		/// was cleared along the way.
		/// </summary>
		public void OnAck(Logic.NProtocol.Code.Ack ack)
		{
			// Stays null while debug is off, because every append to it sits inside a debug
			// branch.
			string text = null;
			if (Base.debug)
			{
				text = "NField.Ack[0x" + ack.Code.ToString("X") + "] : ";
			}
			// Decides whether the generic failure message is shown at the end. Only one code and
			// error combination clears it.
			bool flag = true;
			
			if (ack.Success)
			{
				if (Base.debug)
				{
					text += "SUCCESS";
				}

				if(ack.Code == 268634120) // QA.UsePotion
				{
					{
						// The sound asset is fetched through the shared asset container on each
						// successful ack of this code and then played through the scene sound.
						NBase.NObject.NFlyweight.Asset flyweight2 = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/UI/02000000_Use", true);
						NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(flyweight2, "UsePotion", 1000);
					}
				}
				return;
			}
			else
			{
				// For this code the failure message is shown only for the one listed error. For
				// example, error 268636314 still shows the message, while any other error for code
				// 268633505 is silent.
				if(ack.Code == 268633505)
				{
					if(ack.Error != 268636314)
					{
						flag = false;
					}
				}

				if(ack.Code == 268633506)
				{
					// For this code the player's action is switched by ChangeToSkillUnLock using
					// the current server tick. The normal failure message is still shown
					// afterwards, because flag stays true.
					ulong serverTick = Entity.ServerTick;
					Entity.User.Property.Action.ChangeToSkillUnLock(serverTick);
				}

				if(ack.Code == 268634144)
				{
					NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
					
					// Only one upgrade UI gets the failure popup. Starforce wins when both are
					// open, and if neither is open nothing extra opens.
					if (field.StarforceUpgrade != null)
					{
						NGameProcess.NField.NFunction.StarforceUpgrade.OpenFailPopup();
					}
					else if (field.ItemPopupUpgradePopup != null)
					{
						NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.OpenFailPopup();
					}
				}

				// Result 1 and Result 100 only label the debug text. They do not change what the
				// player sees.
				if (ack.Result == 1)
				{
					if (Base.debug)
					{
						text += "FAILURE / Server : ";
					}
				}
				else if (ack.Result == 100)
				{
					if (Base.debug)
					{
						text += "FAILURE / Swift : ";
					}
				}
				else if (Base.debug)
				{
					text = text + "FAILURE / " + ack.Result + " : ";
				}

				if (Base.debug)
				{
					text = text + "0x" + ack.Error.ToString("X");
					Debug.LogWarning(text);
					ClientLogic.Log.ServerLog.Add(text);
				}
			}

			// Shown for every failed ack except the suppressed case above.
			if (flag)
			{
				NGameProcess.NField.NFunction.NotifyServerMessage.FailMessage(ack.Error); 
			}
		}

		/// <summary>
		/// Same behaviour as the string overload. The uint description is formatted by string
		/// concatenation.
		/// </summary>
		public void OnFailure(uint desc)
		{
			if (Base.debug)
			{
				Debug.LogWarning("NField.OnFailure / " + desc);
				ClientLogic.Log.ServerLog.Add("NField.OnFailure / " + desc);
			}
		}

		public void OnFailure(string desc)
		{
			if (Base.debug)
			{
				Debug.LogWarning("NField.OnFailure / " + desc);
				ClientLogic.Log.ServerLog.Add("NField.OnFailure / " + desc);
			}
		}

		public void OnWarning(string desc)
		{
			if (Base.debug)
			{
				Debug.LogWarning("NField.OnWarning / " + desc);
				ClientLogic.Log.ServerLog.Add("NField.OnWarning / " + desc);
			}
		}

		public void OnXmlMessage(string xmlMessage)
		{
			// Always logged to the console, but never to the server log.
			Debug.LogWarning(xmlMessage);
		}

		/// <summary>
		/// Joins the entries with " / " and ends with CRLF. For example, ["a","b"] becomes
		/// "NField.OnMessage / a / b\r\n".
		/// </summary>
		public void OnMessage(List<string> messageList)
		{
			if (Base.debug)
			{
				string text = "NField.OnMessage";
				foreach (string current in messageList)
				{
					text = text + " / " + current;
				}

				text += "\r\n";
				Debug.LogWarning(text);
				ClientLogic.Log.ServerLog.Add(text);
			}
		}

		public void OnDebug(List<string> messageList)
		{
			// Same format as OnMessage, but built and logged on every call, regardless of debug.
			string text = "NField.OnDebug";
			foreach (string current in messageList)
			{
				text = text + " / " + current;
			}
			text += "\r\n";
			Debug.LogWarning(text);

			ClientLogic.Log.ServerLog.Add(text);
		}

		public void OnPause()
		{
			// The reconnect popup stays open until OnResume closes it near its end.
			NGameProcess.NField.NFunction.ReconnectPopup.Open();
			// Captures must happen before the dismount and action reset below, because those steps
			// clear the ride and pet states being recorded.
			Restore restore = new Restore(false);
			restore.CapturePet();
			restore.CaptureRiding();
			restore.CaptureAutoQuest();
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType eType = field.World.Flyweight.Logic.Emigrater.eType;

			// Auto hunt is captured only in MultiField or QuestField worlds. Other world types
			// leave it uncaptured.
			if (eType == Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.MultiField || 
				eType == Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.QuestField)
			{
				restore.CaptureAutoHunt();
			}

			// Dismounting clears the creature's vehicle, turns off both ride buttons and resets
			// the action to Normal, so the player resumes on foot.
			if (field.PC.IsRide)
			{
				NGameProcess.NCreature.Character.UpdateVehicle(field.PC.Creature, null);
				field.MainInterface.Control.ControlContainer.RideSlot.ActiveButton.SetState(false, true);
				field.MainInterface.Control.ControlContainer.SetItemRideSlot.ActiveButtonState(false);
				NGameProcess.NField.NFunction.NAction.NExtra.Normal.Set(field.PC, field.PC.ActionNew);
			}

			foreach (NGameObject.NControl.NMainInterface.PetSlot current in field.MainInterface.Control.ControlContainer.ListPetSlot)
			{
				current.ActiveButton.SetState(false, true);
			}

			NGameObject.NObject.NField.Agent pc = field.PC;
			// World navigation is switched off and its UI closed only when it was active. Quest
			// navigation is stopped in every case.
			if (pc.LogicAgent.Property.Control.NavigateWorld)
			{
				pc.LogicAgent.Property.Control.NavigateWorld = false;
				NGameObject.NObject.Static.Instance.Field.Navigation.Close();
				NGameProcess.NField.NFunction.AutoMovePopup.Close();
			}
			field.QuestNavigation.Stop(false);
			Entity.User.Expedition.enterSend = false;
			// Disables player input until the session resumes.
			pc.LogicAgent.Property.Control.Enable = false;
			// Picks the coordinate along the current movement axis: x normally, y on vertical
			// terrain. For example, an absolute position of (120.7, 45.2) on vertical terrain
			// gives 45, since the cast truncates.
			int num = (int)pc.ActionNew.Walker.Absolute.x;
			if (pc.ActionNew.Stock.Base.IsVertical)
			{
				num = (int)pc.ActionNew.Walker.Absolute.y;
			}
			// Rebuilds the player's action on the same terrain, at that coordinate and facing the
			// same direction, keeping the dead state.
			NGameProcess.NField.NFunction.Agent.InitializeUserAction(pc, pc.ActionNew.IsDead, pc.ActionNew.Walker.Terrain, num, pc.ActionNew.LookDirection, false);

			// Each dungeon panel is closed only when its object and its control both exist. The
			// main-interface NetPyramid panel below is closed unconditionally.
			if (field.NetPyramidPanel != null && null != field.NetPyramidPanel.Control)
			{
				NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid.Panel.Close();
			}
			NGameProcess.NField.NFunction.NUI.NMainInterface.NetPyramidPanel.Close();

			if (field.QuestDungeonPanel != null && null != field.QuestDungeonPanel.Control)
			{
				NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon.Panel.Close();
			}
			if (field.DailyDungeonPanel != null && null != field.DailyDungeonPanel.Control)
			{
				NGameProcess.NField.NFunction.NThemaDungeon.NDailyDungeon.Panel.Close();
			}

			// 구매정보 패널
			if (null != field.BuyItemInfo && null != field.BuyItemInfo.Control)
			{
				field.BuyItemInfo.Control.Close();
			}

			// 상점 패널
			if (null != field.Shop && null != field.Shop.Control)
			{
				// When a shop panel is open, the bag panel is closed alongside it. The gold leaf
				// and event coin shops below follow the same pattern.
				if (null != field.Bag && null != field.Bag)
				{
					NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();
				}
			}

			// 구매 팝업
			if (null != field.SellItemInfo && null != field.SellItemInfo.Control)
			{
				field.SellItemInfo.Control.Close();
			}

			// 골드산엽초 샵 구매 팝업
			if (null != field.GoldLeafShopBuyPopup && null != field.GoldLeafShopBuyPopup.Control)
			{
				field.GoldLeafShopBuyPopup.Control.BuyPopup.Close();
			}

			// 골드산엽초 샵 패널
			if (null != field.GoldLeafShop && null != field.GoldLeafShop.Control)
			{
				if (null != field.Bag && null != field.Bag)
				{
					NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();
				}
			}

			// 이벤트 코인 샵 패널
			if (null != field.EventCoinShop && null != field.EventCoinShop.Control)
			{
				if (null != field.Bag && null != field.Bag)
				{
					NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();
				}
			}

			// 정예던전 리워드
			if (null != field.EliteDungeonReward && null != field.EliteDungeonReward.Control)
			{
				// The reference is nulled after unloading so that later null checks treat the
				// reward as gone.
				Loader<NGameObject.NObject.NField.NControl.EliteDungeonReward>.Unload(field.EliteDungeonReward);
				field.EliteDungeonReward = null;
			}

			// 멀티보스 게이지
			if (null != field.MultiBossGauge && null != field.MultiBossGauge.Control)
			{
				// Data is cleared before unloading. The gauge reference is then nulled, as is done
				// for the sum HP gauge below.
				field.MultiBossGauge.DataClear();
				Loader<NGameObject.NObject.NField.NControl.MultiBossGauge>.Unload(field.MultiBossGauge);
				field.MultiBossGauge = null;
			}

			// 종합HP게이지
			if (null != field.SumHPGauge && null != field.SumHPGauge.Control)
			{
				field.SumHPGauge.DataClear();
				Loader<NGameObject.NObject.NField.NControl.SumHPGauge>.Unload(field.SumHPGauge);
				field.SumHPGauge = null;
			}

			// 원정대 타이머.
			if (field.MainInterface.Control.ExpeditionTimer.IsOpen())
			{
				field.MainInterface.Control.ExpeditionTimer.Close();
			}

			if (field.MainInterface.Control.MulungDojoTimer.IsOpen())
			{
				field.MainInterface.Control.MulungDojoTimer.Close();
			}
			
			if (null != field.SystemTutorialEntryPopup)
			{
				NGameProcess.NField.NFunction.SystemTutorialEntryPopup.Close(); 
			}

			// 넷 피라미드 대기열 창 종료
			if (null != field.NetPyramidWaitRoom)
			{
				NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid.WaitRoom.Close();
			}

			// 일퀘 대기열 창 종료
			if (null != field.QuestDungeonWaitRoom)
			{
				NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon.QuestWaitRoom.Close();
			}

			if (field.MainInterface.Control.GuildBanquetTimer.IsOpen())
			{
				field.MainInterface.Control.GuildBanquetTimer.Close();
			}

			// OX퀴즈
			if(field.OxQuizInterface != null)
			{
				// Besides closing the quiz UI, a thema dungeon strategy, if one exists, is told
				// through ChangeMainUI(false) to adjust the main UI.
				OxQuizFunc.oxQuiz_Interface_Close();

				if (Entity.User.ThemaDungeon.Flyweight != null)
				{
					IDungeon dungeon = NGameProcess.NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(Entity.User.ThemaDungeon.Flyweight);
					dungeon.ChangeMainUI(false);
				}
			}

			// Open auction popups, pending skill input, skill results, time limits and the combo
			// counter (set to 0) are all reset before Sync is turned off and the menu disabled.
			NGameProcess.NField.NFunction.Auction.AuctionPopupAllClose();

			NGameProcess.NField.NFunction.SkillPreProcess.CloseSkill();
			NGameProcess.NField.NFunction.SkillPreProcess.ClearResult();
			NGameProcess.NField.NFunction.SkillPreProcess.ClearTimeLimit();
			NGameProcess.NField.NFunction.Combo.UpdateCombo(0);
			Entity.User.Sync = false;
			field.Toggle.Clear();
			NGameProcess.NField.NFunction.NUI.Menu.Disable(true);
		}

		public void OnRepause()
		{
		}

		/// <summary>
		/// The wait rooms are closed and unloaded only when their control exists, and their
		/// references are then nulled.
		/// </summary>
		public void OnResume()
		{
			Debug.Log("OnResume");
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field != null)
			{
				if (field.EliteWaitRoom != null)
				{
					if (null != field.EliteWaitRoom.Control)
					{
						NGameObject.NControl.EliteWaitRoom control = field.EliteWaitRoom.Control;
						control.Close();
						Loader<NGameObject.NObject.NField.NControl.EliteWaitRoom>.Unload(field.EliteWaitRoom);
						field.EliteWaitRoom = null;
					}
				}
				if (field.ExpeditionWaitRoom != null)
				{
					if (null != field.ExpeditionWaitRoom.Control)
					{
						NGameObject.NControl.ExpeditionWaitRoom control2 = field.ExpeditionWaitRoom.Control;
						control2.Close();
						Loader<NGameObject.NObject.NField.NControl.ExpeditionWaitRoom>.Unload(field.ExpeditionWaitRoom);
						field.ExpeditionWaitRoom = null;
					}
				}
				NGameProcess.NField.NFunction.Quest.SetRefreshFlags();
			}

			// Everything after this point depends on the Field, so a resume with no field only
			// logs and returns.
			if (field == null)
			{
				return;
			}

			// Stamping the action with the current server tick keeps the paused interval out of
			// the action's next update.
			field.PC.ActionNew.LastUpdateTick = Entity.ServerTick;
			Logic.NFeature.NProperty.Player.TLastPosition lastPosition = Entity.User.Property.Player.LastPosition;
			// Reloads the world and terrain at the last stored player position and direction.
			NGameObject.NObject.Static.Instance.Field.WarpLoader.Load(
				lastPosition.WorldFlyweight,
				lastPosition.TerrainIndex,
				lastPosition.TerrainOffset,
				lastPosition.Direction, false, true);
			// HUD values are re-read from Entity.User, so any change made while paused shows up
			// here.
			NGameProcess.NField.NFunction.NUI.MainInterface.SetHP((uint)Entity.User.Property.Actor.Health64, (uint)Entity.User.Property.Battler.Result.MaxHealth64, false);
			NGameProcess.NField.NFunction.NUI.MainInterface.SetMP((uint)Entity.User.Property.Actor.Mana, (uint)Entity.User.Property.Battler.Result.MaxMana, false);
			NGameProcess.NField.NFunction.NUI.MainInterface.SetMetho((ulong)Entity.User.Bag.Money, 0f);
			NGameProcess.NField.NFunction.NUI.MainInterface.SetCash((ulong)Entity.Account.Cash, 0f);
			NGameProcess.NField.NFunction.NUI.MainInterface.SetExp((ulong)Entity.User.Property.Player.Experience, (ulong)Entity.User.Property.Player.Level.Level.Experience.Value);
			NGameProcess.NField.NFunction.NUI.MainInterface.RefreshChannel();
			NGameProcess.NField.NFunction.NUI.MainInterface.UpdateInvenFullMark();
			NGameProcess.NField.NFunction.NUI.Menu.UpdateInvenFullMark();
			NGameProcess.NField.NFunction.NUI.NMainInterface.PartyPanel.UpdatePanel();
			// The cached global bag is cleared and rebuilt. Each item is placed by its package
			// place and package code, along with its stack count.
			NGameObject.NObject.Static.Instance.Global.Bag.Clear();
			foreach (KeyValuePair<ulong, Logic.NFeature.Item> current in Entity.User.Bag.ItemTree)
			{
				Logic.NFeature.Item value = current.Value;

				NGameObject.NObject.NStatic.NBag.Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(value.Base.Flyweight.Package.Place.Flyweight);
				NGameObject.NObject.NStatic.NBag.Package package = place.Search(value.Base.Flyweight.Package.Code.Value);
				int stackCount = Logic.NFeature.Item.GetStackCount(value);
				package.Put(current.Key, value.Base.Flyweight, stackCount, false);
			}
			// The bag panel's list is refreshed only when that panel is open. Storage is handled
			// the same way below.
			if (NGameObject.NObject.Static.Instance.Field.Bag != null)
			{
				NGameProcess.NField.NFunction.NTransactionSet.Bag.RefreshShownList();
			}
			NGameObject.NObject.Static.Instance.Global.Storage.DicItem.Clear();
			foreach (KeyValuePair<ulong, Logic.NFeature.Item> current2 in Entity.User.Storage.ItemTree)
			{
				NGameObject.NObject.Static.Instance.Global.Storage.Put(current2.Key, current2.Value.Base.Flyweight);
			}
			if (NGameObject.NObject.Static.Instance.Field.Storage != null)
			{
				NGameProcess.NField.NFunction.Storage.UpdateList();
			}
			NGameObject.NObject.Field field2 = NGameObject.NObject.Static.Instance.Field;
			// Only skills whose cooldown is not in progress have their slot's cooldown display
			// cleared. A quick slot key with no matching skill slot is skipped.
			foreach (KeyValuePair<byte, Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight> current3 in Entity.User.QuickSlot.SkillTree)
			{
				if (!field2.SkillCoolTime.IsProgress(current3.Value.Index))
				{
					NGameObject.NControl.NMainInterface.SkillSlot skillSlot = null;
					field2.MainInterface.Control.ControlContainer.SkillTree.TryGetValue((int)current3.Key, out skillSlot);
					if (null != skillSlot)
					{
						skillSlot.ClearCoolTime();
					}
				}
			}
			NGameProcess.NField.NFunction.Suit.UpdateComparedEquip();
			NGameProcess.NField.NFunction.Pet.ResetPetQuickSlot();
			NGameProcess.NField.NFunction.Character.RefreshPotionSlot();
			NGameProcess.NField.NFunction.Character.RefreshRideSlotRegistMark();
			NGameProcess.NField.NFunction.NUI.MainInterface.SyncSlotEffect();
			NGameProcess.NField.NFunction.Duty.NewTaskAllocate(false);
			NGameProcess.NField.NFunction.Duty.InsertAllSerialDutyAtNotifyHud();
			NGameProcess.NField.NFunction.Duty.InsertAllDailyDutyAtNotifyHud();
			NGameProcess.NField.NFunction.EventSerial.Capture();
			NGameProcess.NField.NFunction.Duty.CaptureDailyDuty(Entity.User.Property.World.Flyweight);
			NGameProcess.NField.NFunction.NUI.MainInterface.UpdateDutyAlarm();
			NGameProcess.NField.NFunction.EventRockPaperScissors.ResetUI(false);
			NGameProcess.NField.NFunction.NUI.MainInterface.UpdateBuffButton();
			NGameProcess.NField.NFunction.Quest.SetRefreshFlags();
			NGameProcess.NField.NFunction.Tutorial.FlushQuestCache();
			NGameProcess.NField.NFunction.ReconnectPopup.Close();
			// A non-zero RestoredItemNo marks an item waiting for a potential choice. The item is
			// looked up in the equipped slots first and then in the bag.
			if (Entity.User.Bag.RestoredItemNo != 0uL)
			{
				ulong restoredItemNo = Entity.User.Bag.RestoredItemNo;
				Logic.NFeature.NProperty.Bag inv = Entity.User.Bag;
				Logic.NFeature.Item item = null;
				Logic.NFeature.NProperty.Suit.Slot slot;
				if (Entity.User.Property.Suit.SlotTree.TryGetValue(restoredItemNo, out slot))
				{
					item = slot.Item;
				}
				if (item == null)
				{
					Entity.User.Bag.ItemTree.TryGetValue(restoredItemNo, out item);
				}
				// Each pending entry is applied as a temporary potential option before the choose
				// popup loads. The popup is given the item and the restored grade.
				foreach (KeyValuePair<short, int> current4 in inv.BlackCubeRestoreTree)
				{
					item.Equip.AddTempPotentialOption(current4.Key, current4.Value);
				}
				field2.PotentialRevaluationChoosePopup = Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationChoosePopup>.Load(new Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationChoosePopup>.LoadSuccess(field2.LoadCompleteRevaluationChoosePopup));
				field2.PotentialRevaluationChoosePopup.valuedItem = item;
				field2.PotentialRevaluationChoosePopup.newGradeFlyweight = Entity.User.Bag.RestoredPotentialGradeFlyweight;
			}
			if (NGameObject.NObject.Static.Instance.Field.GuildAgit.IsOpen)
			{
				NGameObject.NObject.Static.Instance.Field.GuildAgit.Close();
			}
			NGameProcess.NStatic.NFunction.EventPackage.Update();
			NGameProcess.NField.NFunction.Skill.RegistKeepSkillCooltime();
			// In thema dungeon worlds, a dungeon serialize request is sent after the resume work
			// is done.
			if (field2.World.Flyweight.Logic.Emigrater.eType == Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.ThemaDungeon)
			{
				Logic.NPerform.NGame.NThemaDungeon.CN_DungeonSerialize.Send();
			}
			// Toggles are cleared last, as in OnPause and OnEntryRun.
			field2.Toggle.Clear();
		}

		public void OnEntryRun()
		{
			// Server time is converted to local time before looking up the active
			// rock-paper-scissors and play-time events.
			global::System.DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			Logic.NTable.NFlyweight.NEvent.RockPaperScissors.Flyweight active = RockPaperScissors.Static.Instance.GetActive(now);
			if (active != null)
			{

				uint rewardFrame = Entity.User.EventRockPaperScissors.RewardFrame;
				Logic.NPerform.NGame.NEvent.QA_RockPaperScissorsInfo.Send(active.Index.Value, rewardFrame);
			}

			Logic.NTable.NFlyweight.NEvent.PlayTime.Flyweight active2 = PlayTime.Static.Instance.GetActive(now);
			if (active2 != null)
			{
				uint rewardFrame2 = Entity.User.PlayTimeEventReward.RewardFrame;
				Logic.NPerform.NGame.NEvent.QA_PlayTimeEventInfo.Send(active2.Index.Value, rewardFrame2);
			}

			// Sent on every call, even when no Field exists.
			Logic.NPerform.NGame.NOperate.QA_ReadEventReward.Send();

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field)
			{
				return;
			}

			field.Toggle.Clear();
		}
	}


}
