/*
 * Takes world events from the game logic layer through the IGameWorld interface and turns them
 * into client work. It builds or tears down the client objects paired with logic agents, and it
 * unloads popups around warps, respawns and revives. It also drives boss HP gauges, effects,
 * sounds and quick-slot UI. Most handlers read the shared field from
 * NGameObject.NObject.Static.Instance.Field and return early when it is null, so events that
 * arrive with no field loaded are mostly dropped. Each logic agent reaches its client object
 * through agent.Pair. World navigation is bracketed by OnStartNavigateWorld and
 * OnFinishNavigateWorld, which set and clear the user's control flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Swift.Infra;
using UIBase.NHud;
using static NGameObject.NObject.NSystem.Develop;

namespace NGameProcess.NField.NHandler.NSwift
{
    class GameWorld : Logic.NEvent.IGameWorld
    {
        /// <summary>
        /// Cached sound asset for a fever-buff purchase. OnBuyFeverBuff fills it on first use and
        /// reuses it after that, so the asset container is asked again only while the field is
        /// still null.
        /// </summary>
        NBase.NObject.NFlyweight.Asset feverBuySoundSoundAssetFlyweight = null;
        #region Primitive

		public GameWorld()
		{
		}
		
		/// <summary>
		/// Writes a server log line with the user's handle before any field check, so the sync is
		/// logged even when no field exists. The lock is then released, followed by refreshes of
		/// the channel, the inventory-full marks and the party panel.
		/// </summary>
		public void OnSync()
		{
            string log = new System.Text.StringBuilder("GameWorld.OnSync User ( ").Append(Logic.Static.Entity.User.Handle).Append(" ) ")
                .Append(" \r\n")
                .ToString();

            ClientLogic.Log.ServerLog.Add(log);

			// Both the field and its control must exist before the lock can be released; if either
			// is missing, the UI refreshes below are skipped as well.
			if (null == NGameObject.NObject.Static.Instance.Field)
			{
				return;
			}

			if (null == NGameObject.NObject.Static.Instance.Field.Control)
			{
				return;
			}

			NGameObject.NObject.Static.Instance.Field.Control.ReleaseLock();

            NField.NFunction.NUI.MainInterface.RefreshChannel();
            NField.NFunction.NUI.MainInterface.UpdateInvenFullMark();
            NField.NFunction.NUI.Menu.UpdateInvenFullMark();
            NField.NFunction.NUI.NMainInterface.PartyPanel.UpdatePanel();
		}

		/// <summary>
		/// Creates the client object for an agent that has entered the world, replays its current
		/// buffs onto it, and applies special visibility or pairing rules for totems and servants.
		/// </summary>
		public void OnEnter(Logic.NFeature.IAgent agent)
		{
			// Totems are captured for remote control before their client object is built, so the
			// capture happens even when building fails below.
			if (agent is Logic.NFeature.NAgent.Totem)
			{
				NFunction.TotemRemoteControl.CaptureControl(agent);
			}
			
			NGameObject.NObject.NField.Agent pcAgent = null;

			// Type 0 goes through User.BuildUser. Every other type is built by the strategy stored
			// as its dummy flyweight's Type, which is cast with 'as' and used without a null test.
			if (agent.Type.Equals((byte)0))
			{			
				pcAgent = NFunction.User.BuildUser(agent);
			}
			else
			{					
				NFunction.NStrategy.NDummyType.IStrategy newAgent = agent.Property.Dummy.Flyweight.Type as NFunction.NStrategy.NDummyType.IStrategy;
				pcAgent = newAgent.Build(agent);
			}
			
			// When no client object could be built, the buffs and the totem and servant handling
			// below are skipped.
			if (null == pcAgent)
			{
				return;
			}
			
			if(agent.Property.BuffManager != null)
			{
				// Buffs the agent already holds are fed through OnBuffEnter one by one, so the
				// newly built client object shows effects that began before it existed.
				foreach(KeyValuePair<uint, Logic.NFeature.NResult.Buff>  pair in agent.Property.BuffManager.Tree)
				{
					Logic.NEvent.Static.GameResult.OnBuffEnter(agent, pair.Value);
				}
			}
			
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			if (agent is Logic.NFeature.NAgent.Totem)
			{
				Logic.NFeature.NAgent.Totem totem = agent as Logic.NFeature.NAgent.Totem;

				// A totem is hidden when it carries a positive warp handle that does not belong to
				// the local PC. For example, with WarpAgentHandle 12 and a PC handle of 7 it is
				// hidden; with WarpAgentHandle 0 it stays visible.
				if (0 < totem.WarpAgentHandle && totem.WarpAgentHandle != field.PC.LogicAgent.Handle)
				{
					pcAgent.gameObject.SetActive(false);
				}
			}

			if (agent is Logic.NFeature.NAgent.Servant)
			{
				Logic.NFeature.NAgent.Servant servant = agent as Logic.NFeature.NAgent.Servant;

				// Only a base servant that already has a master agent is linked. Both the master's
				// and the servant's BaseServant get the same (master, servant) pair, so each side
				// can see the other.
				if (servant.Property.Dummy.Flyweight.Servant.BaseServant && servant.Property.ServantMaster.MasterAgent != null)
				{
					NGameObject.NObject.NField.Agent mPcAgent = servant.Property.ServantMaster.MasterAgent.Pair as NGameObject.NObject.NField.Agent;
					if (mPcAgent != null)
					{
						mPcAgent.BaseServant.Reset(mPcAgent, pcAgent);
						pcAgent.BaseServant.Reset(mPcAgent, pcAgent);
					}
				}
			}
		}

		/// <summary>
		/// Tears down the client side of an agent leaving the world. It detaches the agent from
		/// navigation, chat bubbles and gauges, and it hands the agent to the friend-recommendation
		/// list.
		/// </summary>
		public void OnLeave(Logic.NFeature.IAgent agent)
		{
			if (agent is Logic.NFeature.NAgent.Totem)
			{
				NFunction.TotemRemoteControl.ReleaseControl(agent);
			}

			// Agents with no paired client object only get the totem release above.
			if (null == agent.Pair)
				return;

			NGameObject.NObject.NField.Agent pc = agent.Pair as NGameObject.NObject.NField.Agent;

			// The client object's own OnLeave runs before the field check, so it still runs when
			// no field is loaded.
			pc.OnLeave();

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			if (null == field)
				return;

			// Compared by reference: the navigation target is dropped only if it is this agent's
			// own client object.
			if ((object)field.Navigation.TargetAgent == (object)pc)
			{
				field.Navigation.ClearTargetAgent();
			}

			field.ChitChatManager.Unregist(pc);

			// The logic agent itself, not the client object, is inserted into the friend
			// recommendation list.
			field.RecommendFriend.Insert(agent);

			// For type 1 agents the leave also clears the single boss gauge when this agent owns
			// it, removes the agent from the multi-boss gauge, and drops its handle from the PC's
			// collision dictionary.
			if (1 == agent.Type)
			{
				NGameObject.NControl.NMainInterface.BossGauge tempGauge;

				tempGauge = field.MainInterface.Control.BossGauge;
				if (pc == tempGauge.OwnerAgent)
				{
					tempGauge.OwnerAgent = null;
					tempGauge.gameObject.SetActive(false);
				}
				
				NFunction.NMultiBossGauge.MultiBossGauge.OnLeave(pc);

				// The ContainsKey check guards the Remove, so a handle that was never recorded is
				// simply skipped.
				if (field.PC.dicCollidedAgent.ContainsKey(agent.Handle))
					field.PC.dicCollidedAgent.Remove(agent.Handle);
			}
		}
		
		public void OnAction()
		{
		}

		public void OnAction(Logic.NFeature.IAgent agent)
		{
		}

		/// <summary>
		/// Records a user action for the develop tools. The text goes to the action server log, and
		/// an ActionDebug entry with a null agent marks it as the user's own action.
		/// </summary>
		public void OnActionDebug(Logic.NFeature.NProperty.Action action, ulong tick, ushort currentTerrainIndex, int currentPositionX, int currentPositionY)
		{	
			ClientLogic.Log.ActionServerLog.Add("UserAction / " + tick + " / " + currentTerrainIndex + " / " + currentPositionX + " / " + currentPositionY);
			// The log cap is reset to 50 on every call, so the action log keeps the same limit
			// however it was changed elsewhere.
			ClientLogic.Log.ActionServerLog.LimitCount = 50;
			
			NGameObject.NObject.Static.Instance.System.Develop.ActionDebugList.Add(new ActionDebug(null, tick, currentTerrainIndex, currentPositionX, currentPositionY));
		}
		
		/// <summary>
		/// Same as the user overload, but the log line carries the agent's handle and the
		/// ActionDebug entry keeps the agent.
		/// </summary>
		public void OnActionDebug(Logic.NFeature.IAgent agent, Logic.NFeature.NProperty.Action action, ulong tick, ushort currentTerrainIndex, int currentPositionX, int currentPositionY)
		{
			ClientLogic.Log.ActionServerLog.Add("AgentAction(" + agent.Handle + ") / " + tick + " / " + currentTerrainIndex + " / " + currentPositionX + " / " + currentPositionY);
			ClientLogic.Log.ActionServerLog.LimitCount = 50;

			NGameObject.NObject.Static.Instance.System.Develop.ActionDebugList.Add(new ActionDebug(agent, tick, currentTerrainIndex, currentPositionX, currentPositionY));
		}
		
		/// <summary>
		/// Spends one revive and closes both revive popups. The positive check keeps ReviveCount
		/// from being decremented below zero, so a count of 0 stays 0.
		/// </summary>
		public void OnRevive()
		{
			if (0 < Logic.Static.Entity.User.Property.Player.ReviveCount)
			{
				Logic.Static.Entity.User.Property.Player.ReviveCount--;
			}

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			if (null == field)
				return;

			if (null != field.RevivePopup)
			{
				// Each popup is unloaded through the UI loader and its field reference is cleared,
				// so a later null check sees it as closed.
				NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.RevivePopup>.Unload(field.RevivePopup);
				field.RevivePopup = null;
			}

			if (null != field.ReviveLimitPopup)
			{
				NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ReviveLimitPopup>.Unload(field.ReviveLimitPopup);
				field.ReviveLimitPopup = null;
			}
		}

		/// <summary>
		/// Clears map and revive popups, plays the portal sound and loads the respawn place with a
		/// false warp flag, unlike OnWarp, which may pass true.
		/// </summary>
		public void OnRespawn(Logic.NTable.NFlyweight.NWorld.Place.Flyweight place)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			if (null == field)
				return;

			if (null != field.FieldMap)
			{
				NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.FieldMap>.Unload(field.FieldMap);
				field.FieldMap = null;
			}

			if (null != field.MapSetPopup)
			{
				NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MapSetPopup>.Unload(field.MapSetPopup);
				field.MapSetPopup = null;
			}

			if (null != field.ReviveLimitPopup)
			{
				NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ReviveLimitPopup>.Unload(field.ReviveLimitPopup);
				field.ReviveLimitPopup = null;
			}

			if (null != field.RevivePopup)
			{
				NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.RevivePopup>.Unload(field.RevivePopup);
				field.RevivePopup = null;
			}

			// Portal Sound Play ===========================
			NBase.NObject.NFlyweight.Asset portalSoundAsset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Portal", true);
			// Plays the sound under the "Respawn" key with 1000u as the third argument; OnWarp
			// uses the same asset under "Warp".
			NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(portalSoundAsset, "Respawn", 1000u);
			// ============================================

			field.WarpLoader.Load(place, false);
		}

		/// <summary>
		/// Handles the user warping to a place. It closes wait rooms that do not match the
		/// destination world, unloads maps and popups, closes quest and navigation UI, plays the
		/// portal sound and starts the warp load.
		/// </summary>
		public void OnWarp(Logic.NTable.NFlyweight.NWorld.Place.Flyweight place)
		{
            // The try block only covers the debug log and the breadcrumb. Any exception from
            // reading place.Code is logged and reported as handled, and the warp continues.
            try
            {
                UnityEngine.Debug.Log("OnWarp :" + place.Code.Value);
                Crittercism.LeaveBreadcrumb("OnWarp: " + place.Code.Value);
            }
            catch(Exception ex) {
                UnityEngine.Debug.LogError(ex);
                Crittercism.LogHandledException(ex);
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			if (null == field)
				return;

            ///워프 하면서 퀘스트 네비게이팅 필드에 반영
            if(field.QuestNavigation.IsPlaying)
            {
                field.QuestNavigation.OnWarp(place);
            }

			// Each wait room is closed only when the destination world's emigrater type is not the
			// one that room belongs to, so warping into another wait room of the same type keeps
			// it open.
			if ((Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.WaitRoom != place.World.Emigrater.eType) && (null != NGameObject.NObject.Static.Instance.Field.EliteWaitRoom))
			{
				NGameObject.NControl.EliteWaitRoom control = NGameObject.NObject.Static.Instance.Field.EliteWaitRoom.Control;
				control.Close();
				NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteWaitRoom>.Unload(field.EliteWaitRoom);
				field.EliteWaitRoom = null;
			}

			if ((Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.ExpeditionWaitRoom != place.World.Emigrater.eType)
				&& (null != NGameObject.NObject.Static.Instance.Field.ExpeditionWaitRoom))
			{
				NGameObject.NObject.NField.NControl.ExpeditionWaitRoom.Close();
			}

            // Both thema dungeon wait rooms are tested against the same ThemaWaitRoom type.
            if ((Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.ThemaWaitRoom != place.World.Emigrater.eType) && (null != NGameObject.NObject.Static.Instance.Field.NetPyramidWaitRoom))
			{
				NFunction.NThemaDungeon.NNetPyramid.WaitRoom.Close();
			}

            if ((Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.ThemaWaitRoom != place.World.Emigrater.eType) && (null != NGameObject.NObject.Static.Instance.Field.QuestDungeonWaitRoom))
			{
				NFunction.NThemaDungeon.NQuestDungeon.QuestWaitRoom.Close();
			}

			if (null != field.RevivePopup)
			{
				NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.RevivePopup>.Unload(field.RevivePopup);
				field.RevivePopup = null;
			}

            if (null != field.FieldMap)
            {
                NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.FieldMap>.Unload(field.FieldMap);
                field.FieldMap = null;
            }

			if (null != field.MapSetPopup)
			{
				NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MapSetPopup>.Unload(field.MapSetPopup);
				field.MapSetPopup = null;
			}

			// 맵이 도착지점 마커를 설정했을 때 같이 날라가야 되는 UI 들은 여기서 처리.
			if (field.QuestMenu != null)
				NFunction.QuestMenu.Close();

			if (field.NavigationPopup != null)
				NFunction.Navigation.ClosePopup();

			if (field.QuestDialog != null)
				NFunction.QuestDialog.Close();

            if (field.OxQuizInvite != null)
                NGameProcess.NField.NHandler.NControl.NPopupControl.OxQuizBtn.Invite_Close();

			// Portal Sound Play ===========================
			NBase.NObject.NFlyweight.Asset portalSoundAsset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Portal", true);
			NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(portalSoundAsset, "Warp", 1000u);
			// ============================================

			bool bKeyWarp = false;

			if (Logic.Static.Entity.User.Property.Control.NavigateWorld)
			{
				bKeyWarp = true;
			}

			field.WarpLoader.Load(place, bKeyWarp);
		}

		/// <summary>
		/// Rebuilds visuals after an agent's appearance changes. Type 0 reloads set-item effects,
		/// creature resources, the name plate and equipment effects. Type 4 swaps the pet suit
		/// resource on the creature. Any other type does nothing.
		/// </summary>
		public void OnChangeShape(Logic.NFeature.IAgent agent)
		{
			NGameObject.NObject.NField.Agent pc = agent.Pair as NGameObject.NObject.NField.Agent;

			if (0 == agent.Type)
			{
                NFunction.Character.UpdateSetItemsEffect(pc);

				NCreature.Character.UpdateCreatureResource(pc.Creature, pc.LogicAgent);
				NFunction.NameTag.LoadNamePlate(pc);
				NGameObject.NObject.NField.NAgent.CharacterEffect.InitEquipItem(pc, true);
			}
			else if (4 == agent.Type)
			{
				NGameObject.NObject.Creature creature = pc.Creature;

				// A null suit flyweight means the suit was removed, so the equip record and the
				// resource on the equip node are both cleared.
				if (null == agent.Property.PetSuit.ItemFlyweight)
				{
					creature.PetEquip = null;
					creature.ClearResource(creature.DummyEquipNode);
				}
				else
				{
					ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = agent.Property.PetSuit.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                    uint timePetSMR = 1200;        // 펫 슬롯에 장비한 펫 착용 아이템 뒤로 가야되서 SMR 그리는 우선순위를 낮춤.
                    if (agent.Property.PetMaster.Handle == Logic.Static.Entity.User.Handle)
                        timePetSMR = 700;          // 유저 펫 같은 경우 우선순위 좀 높임. 우선순위가 높을수록 낮은 값.

                    creature.SetResource(itemFlyweight.PetEquip.AssetFlyweight, creature.DummyEquipNode, timePetSMR, null);

					// A new TPetEquip is created on each change, with its code taken from the
					// dummy's pet flyweight rather than from the suit item.
					creature.PetEquip = new NGameObject.NObject.Creature.TPetEquip();
					creature.PetEquip.EquipCode = agent.Property.Dummy.Flyweight.Pet.EquipCode;
				}
			}
		}

		public void OnChangeStatus(Logic.NFeature.IAgent agent)
		{
		}

		/// <summary>
		/// Plays the pickup feedback for a stuff agent. The stuff type chooses the feedback: type 1
		/// shows a money announcement, types 2 and 4 post an item chat message, and type 3 shows a
		/// gold-leaf announcement. The pickup sound then plays for types 1 to 4.
		/// </summary>
		public void OnPickStuff(Logic.NFeature.IAgent agent)
		{
			Logic.NFeature.NProperty.Stuff property = agent.Property.Stuff;

			// Type 0 stuff returns before the pickup flag is set, so it gets no feedback at all.
			if (property.Type.Equals((byte)0))
				return;

			if (null == NGameObject.NObject.Static.Instance.Field)
				return;

			NGameObject.NObject.NField.Agent pc = agent.Pair as NGameObject.NObject.NField.Agent;
			
			// The Pickup flag makes the handler run once per client object; a second pickup event
			// for the same stuff returns here.
			if (pc.Stuff.Pickup)
			{
				return;
			}

			pc.Stuff.Pickup = true;

			if (property.Type.Equals((byte)1))
			{
                NGameObject.NObject.NField.Agent pcAgent = NGameObject.NObject.Static.Instance.Field.PC;

                // The announcement is created on the local PC, not on the stuff, and is skipped
                // when creation returns null.
                NGameObject.NObject.NField.NAnnounceFontManager.AnnounceFont font =
                NFunction.AnnounceFont.Create(
                    pcAgent);
                
                if (null != font)
                {
                    NFunction.AnnounceFont.SetMoneyType(font, property.MoneyValue);
                }
			}

			if (property.Type.Equals((byte)2) || property.Type.Equals((byte)4))
			{
				if (null != property.ItemFlyweight)
				{
					ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language =
						ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(NGameObject.NControl.NSystemMessage.Code.Notice_GetItem.ToString());

					ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = 
						ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(property.ItemFlyweight.Code);

					// The item name is resolved from the item's language entry and put into the
					// Notice_GetItem message format.
					string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Language);

					string msg = string.Format(language.Msg.Value, itemName);

					NFunction.NChat.Chat.AddSystem(msg);

                    // 얼굴 획득 처리
                    NGameObject.NObject.NField.Agent agent_ = NGameObject.NObject.Static.Instance.Field.PC;

                    // The facial table is searched with the item's package code; a match reserves
                    // that face on the local PC's creature.
                    ClientLogic.Table.NFlyweight.NCharacter.Facial.Flyweight facial =
                    ClientLogic.Table.NFlyweight.NCharacter.Facial.Static.Instance.Container.SearchCode(
						itemFlyweight.Logic.Package.Code.Value);

                    if (facial != null)
                    {
                        agent_.Creature.Face.Reserve(facial);
                    }

					// The event-ticket notice fires only when a ticket code is set and equals the
					// picked item's code.
					if(string.Empty != Logic.Static.Entity.User.EventRockPaperScissors.TicketCode)
                    {
                        if (itemFlyweight.Code == Logic.Static.Entity.User.EventRockPaperScissors.TicketCode)
                        {
							NFunction.NUI.SystemMessage.Notify("GetRockPaperScissorsItem");
                        }
                    }
				}
			}

			if (property.Type.Equals((byte)3))
			{
                // 골드리프 떨어지는 이팩트 띄우기
				NGameObject.NObject.NField.Agent pcAgent = NGameObject.NObject.Static.Instance.Field.PC;

                NGameObject.NObject.NField.NAnnounceFontManager.AnnounceFont font =
                NFunction.AnnounceFont.Create(
                    pcAgent);

                if (null != font)
                {
                    NFunction.AnnounceFont.SetGoldLeafType(font, property.GoldLeafValue);
                }
            }

            // The sound comes from the stuff's dummy flyweight. It plays only when both the sound
            // flyweight and its asset exist.
            ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight =
                agent.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;

            // 스터프 사운드 출력
            var soundFlyweight = dummyFlyweight.Stuff.PickUpSound;
            if (soundFlyweight != null && soundFlyweight.SoundAsset != null)
                NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(soundFlyweight.SoundAsset, "PickupSound", 1000);
		}

		/// <summary>
		/// Updates UI after an item is registered in a quick slot. It refreshes the pet potion and
		/// registration popup, posts the QuickSlot_Register message with the item name, then
		/// updates both potion-slot trees for the slot index.
		/// </summary>
		public void OnChangeItemQuickSlot(byte slotIndex, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
            NFunction.Pet.UpdatePotion();
            NFunction.ItemQuickSlotRegistPopup.Refresh();

			// Trace.Assert below checks isExist against this constant true, so the main potion
			// slot tree is expected to hold every slotIndex passed in.
			bool assert = true;

			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = (itemFlyweight.pair) as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			// 메시지 타입이랑 아이템 이름 받아와서 SystemMessage 출력
			ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight message = 
				ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("QuickSlot_Register");

			ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language =
				ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("QuickSlot_Register");

			string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(item.Language);

			string msg = string.Format(language.Msg.Value, itemName);

			NFunction.NUI.SystemMessage.Notify(msg, message.MessageType.Flyweight);
							
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			if (null == field)
				return;

			bool isExist;
			NGameObject.NControl.NMainInterface.PotionSlot potionSlot;

			NGameObject.NControl.NMainInterface.ControlContainer container = field.MainInterface.Control.ControlContainer;
			isExist = container.PotionSlotTree.TryGetValue(slotIndex, out potionSlot);

			Trace.Assert(assert == isExist);

			// Items with a vehicle entry show only their icon. Other items also show their stack
			// count from the bag's SortTree, which is keyed by the logic flyweight itemFlyweight,
			// not by its client pair.
			if (!item.Vehicle.Null)
			{
				potionSlot.ShowActiveSet(item.IconName);
			}				
			else
			{
				int count = Logic.Static.Entity.User.Bag.SortTree[itemFlyweight].StackCount;
				potionSlot.ShowActiveSet(item.IconName, count);
			}

			// The view tree is optional: a missing slot there is skipped instead of asserted.
			isExist = container.PotionSlotViewTree.TryGetValue(slotIndex, out potionSlot);

			if (isExist)
			{
				if (!item.Vehicle.Null)
				{
					potionSlot.ShowActiveSet(item.IconName);
				}
				else
				{
					int count = Logic.Static.Entity.User.Bag.SortTree[itemFlyweight].StackCount;
					potionSlot.ShowActiveSet(item.IconName, count);
				}
			}

			// Item info and item popups are closed, so none keeps showing data from before the
			// slot change.
			if (field.ItemInfoPopup != null)
            {
                NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
                field.ItemInfoPopup = null;
            }

            if (NGameObject.NObject.Static.Instance.Field.ItemPopup != null)
            {
                NFunction.NItemPopup.ItemPopup.CloseAll();
            }

			// 포션등록 MARK 갱신 
			NFunction.Character.RefreshPotionRegistMark();
		}

		/// <summary>
		/// Unloads the transfer UI and sets IsWarpFromTransfer, which marks the next warp as one
		/// coming from a transfer.
		/// </summary>
		public void OnTransfer()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			if (null == field)
				return;

			NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Transfer>.Unload(field.Transfer);
			field.Transfer = null;
			field.IsWarpFromTransfer = true;
		}

		/// <summary>
		/// Only the local user's ride changes the HUD. Both ride buttons are first switched off,
		/// then the one that matches the suit's ride type is switched back on.
		/// </summary>
		public void OnRideEnter(Logic.NFeature.IAgent agent, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
			if (agent == Logic.Static.Entity.User && NGameObject.NObject.Static.Instance.Field != null)
			{
				NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.RideSlot.ActiveButton.SetState(false, true);
				NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.SetItemRideSlot.ActiveButtonState(false);


				if (agent.Property.Suit.RideType == Logic.NFeature.NProperty.Suit.VehicleType.General_Vehicle)
				{
					NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.RideSlot.ActiveButton.SetState(true, true);
				}
				else if (agent.Property.Suit.RideType == Logic.NFeature.NProperty.Suit.VehicleType.ItemSet_Vehicle)
				{
					NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.SetItemRideSlot.EnableSlot();
				}
			}
		}

		/// <summary>
		/// The HUD reset applies only to the local user, but the effect root is restored for any
		/// agent with a client object.
		/// </summary>
		public void OnRideLeave(Logic.NFeature.IAgent agent)
		{
			if (agent == Logic.Static.Entity.User && NGameObject.NObject.Static.Instance.Field != null)
			{
				NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.RideSlot.ActiveButton.SetState(false, true);
				NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.SetItemRideSlot.ActiveButtonState(false);
			}
			
			NGameObject.NObject.NField.Agent pcAgent = agent.Pair as NGameObject.NObject.NField.Agent;

			if (pcAgent != null)
			{
				// Moves the effect root back to its stored original local position.
				pcAgent.EffectRoot.transform.localPosition = pcAgent.EffectRootOriLocalPos;
			}
		}

        /// <summary>
        /// Starts world navigation. Either the focused quest panel is refreshed and its focus
        /// cleared, or the auto-move popup and start notice are shown, but the notice appears only
        /// when a field exists and quest navigation is not playing.
        /// </summary>
        public void OnStartNavigateWorld(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld)
		{
            if (NFunction.NUI.NMainInterface.QuestPanel.IsFocusNavigation())
            {
                NFunction.NUI.NMainInterface.QuestPanel.UpdatePage();
                NFunction.NUI.NMainInterface.QuestPanel.FocusNavigation(null);
            }
            else
            {
                if (null != NGameObject.NObject.Static.Instance.Field && false == NGameObject.NObject.Static.Instance.Field.QuestNavigation.IsPlaying)
                {
                    NFunction.AutoMovePopup.Open(null);
                    NFunction.NUI.SystemMessage.Notify("AutoMove_StartMove");
                }
            }
					
			// Control is enabled even with no field loaded; the field UI is updated only after
			// the null check.
			Logic.Static.Entity.User.Property.Control.Enable = true;

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			if (null == field)
				return;

			// Auto hunt is shown as on, its remaining-time display is turned off, and map popups
			// that would cover the route are closed.
			NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.AutoHuntButton.SetState(true, true);
			NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.SetAutoHuntRemainTime(false);

			if (null != field.MapSetPopup)
			{
				NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MapSetPopup>.Unload(field.MapSetPopup);
				field.MapSetPopup = null;
			}

			if (null != field.FieldMap)
			{
				NField.NFunction.RoadMap.Close();

				NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.FieldMap>.Unload(field.FieldMap);
				field.FieldMap = null;
			}

			if (null != field.WorldMap)
			{
				NField.NFunction.WorldMap.Close();

				NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.WorldMap>.Unload(field.WorldMap);
				field.WorldMap = null;
			}
		}

		/// <summary>
		/// Ends world navigation. It clears the user's navigation and control flags, then either
		/// reports a failed arrival or finishes the arrival by opening quest dialogs and moving the
		/// PC to the reported world, terrain and offset.
		/// </summary>
		public void OnFinishNavigateWorld(bool arrive, ushort worldIndex, ushort terrainIndex, int terrainOffset)
		{
			Logic.Static.Entity.User.Property.Control.NavigateWorld = false;
			Logic.Static.Entity.User.Property.Control.Enable = false;

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			if (null == field)
				return;

			// The auto hunt button is reset only once a field is known to exist.
			NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.AutoHuntButton.SetState(false, true);

            if (NFunction.NUI.NMainInterface.QuestPanel.IsFocusNavigation())
            {
                NFunction.NUI.NMainInterface.QuestPanel.ReleaseNavigation();
            }

			if (false == field.QuestNavigation.IsPlaying)
			{
				NFunction.AutoMovePopup.Close();
			}

			// On failure, a NavigationArriveFail component is added. It shows the failure notice
			// about 1.8 seconds later, while the navigation closes and the quest panel updates
			// right away.
			if (false == arrive)
			{
                field.OwnerlessRoot.AddComponent<NavigationArriveFail>();

                field.Navigation.Close();

                NFunction.NUI.NMainInterface.QuestPanel.UpdatePage();

				return;
			}

			// The arrival notice is skipped while quest navigation is playing.
			if (field.QuestNavigation.IsPlaying == false)
			{
				field.Navigation.NotifyArrive();
			}
			
			// With a target quest, the dialog opens on the target agent if there is one. Otherwise
			// it opens on the PC, but only when its quest balloon is active.
			if (null != field.Navigation.TargetQuest)
			{
				if (null != field.Navigation.TargetAgent)
				{
					NFunction.QuestDialog.Open(field.Navigation.TargetAgent.LogicAgent, true);
				}
                else if (field.PC.QuestBalloon.IsActive())
                {
                    NFunction.QuestDialog.Open(field.PC.LogicAgent, true);
                }
			}

			field.Navigation.Close();

            NFunction.NUI.NMainInterface.QuestPanel.UpdatePage();

			// The world index is resolved to a world flyweight and must exist.
			Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight destination = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(worldIndex);
			Trace.Assert(null != destination);

			// A different world means a full warp load at the given terrain and offset, keeping
			// the PC's look direction. In the same world the PC's action is re-initialised in
			// place on the looked-up terrain, with its dead state kept.
			if (field.World.Flyweight.Logic != destination)
			{
				field.WarpLoader.Load(destination, terrainIndex, terrainOffset, field.PC.ActionNew.LookDirection, true, false);
			}
			else
			{
				NPhysics.NMatrix.Terrain terrain = NPhysics.NMatrix.Static.Map.Get(terrainIndex);
				Trace.Assert(null != terrain);

				NFunction.Agent.InitializeUserAction(field.PC, field.PC.ActionNew.IsDead, terrain, terrainOffset, field.PC.ActionNew.LookDirection, false);
			}
		}

		/// <summary>
		/// Shows the aggro emotion for 3 seconds on the first aggro broadcast only. IsFirstAggro is
		/// then cleared, so later broadcasts skip it.
		/// </summary>
		public void OnBroadcastAggro(Logic.NFeature.IAgent agent)
		{
			NGameObject.NObject.NField.Agent pc = agent.Pair as NGameObject.NObject.NField.Agent;

			if (null != pc.EmotionIcon && pc.IsFirstAggro)
			{
				pc.EmotionIcon.Express(EmotionIcon.eType.aggro, 3.0f);
				pc.IsFirstAggro = false;
			}
		}

		/// <summary>
		/// Clears the multi-boss gauge data and unloads the gauge only when the gauge and its
		/// control both exist; otherwise it does nothing.
		/// </summary>
		public void OnMultiBossGaugeOff()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field == null)
				return;

			if (field.MultiBossGauge == null)
				return;

			if (null == field.MultiBossGauge.Control)
				return;

			field.MultiBossGauge.DataClear();
			NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MultiBossGauge>.Unload(field.MultiBossGauge);
			field.MultiBossGauge = null;
		}

		/// <summary>
		/// Creates the multi-boss gauge unless one already exists. It sets EnableCheck, MaxHealth
		/// and PacketData here for LoadComplete_MultiBossGauge to use. hpRatioList and hpIconList
		/// are indexed up to maxHPCount, so each needs at least that many entries.
		/// </summary>
		public void OnMultiBossGaugeOn(string portraitIcon, ulong maxHP, int maxHPCount, List<int> hpRatioList, List<string> hpIconList, List<uint> monsterHandleList)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			if (field == null)
				return;

			if (field.MultiBossGauge != null)
				return;

			field.MultiBossGauge = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MultiBossGauge>.Load(LoadComplete_MultiBossGauge);
			field.MultiBossGauge.EnableCheck = true;
			field.MultiBossGauge.MaxHealth = maxHP;
			field.MultiBossGauge.PacketData.portraitIcon = portraitIcon;
			
			for (int i = 0; i < maxHPCount; ++i)
			{
				NGameObject.NObject.NField.NControl.MultiBossGauge.Data.HPData hpData = new NGameObject.NObject.NField.NControl.MultiBossGauge.Data.HPData();
				hpData.hpRatio = hpRatioList[i];
				hpData.hpIconName = hpIconList[i];
				field.MultiBossGauge.PacketData.HPDataList.Add(hpData);
			}

			// Each requested handle is matched by a linear scan of the logic agent container,
			// keeping only Monster agents. The first match is stored with its client object.
			foreach (uint monsterHandle in monsterHandleList)
			{
				foreach (KeyValuePair<uint, Logic.NFeature.IAgent> pair in Logic.NFeature.NAgent.Static.Container)
				{
					Logic.NFeature.NAgent.Monster boss = pair.Value as Logic.NFeature.NAgent.Monster;

					if (null == boss)
						continue;

					if (boss.Handle != monsterHandle)
						continue;

					NGameObject.NObject.NField.Agent bossAgent = boss.Pair as NGameObject.NObject.NField.Agent;

					field.MultiBossGauge.PacketData.BossTree.Add(monsterHandle, bossAgent);

					break;
				}
			}

			// A handle with no matching monster leaves BossTree short. For example, 3 handles with
			// 2 found gives 2 != 3, so EnableCheck turns false and the load callback discards the
			// gauge.
			if (field.MultiBossGauge.PacketData.BossTree.Count != monsterHandleList.Count)
			{
				field.MultiBossGauge.EnableCheck = false;
			}

		}

		/// <summary>
		/// Works like OnMultiBossGaugeOff, but for the summed HP gauge.
		/// </summary>
		public void OnSumHPGaugeOff()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field == null)
				return;

			if (field.SumHPGauge == null)
				return;

			if (null == field.SumHPGauge.Control)
				return;

			field.SumHPGauge.DataClear();
			NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SumHPGauge>.Unload(field.SumHPGauge);
			field.SumHPGauge = null;
		}

		/// <summary>
		/// Builds the summed HP gauge from the "MultiBossGauge" resource. It keeps the same
		/// per-segment ratio data, but BossTree is filled straight from the dummy index map with no
		/// lookup, and EnableCheck is never cleared.
		/// </summary>
		public void OnSumHPGaugeOn(string portraitIcon, ulong maxHP, int maxHPCount, List<int> hpRatioList, List<string> hpIconList, Dictionary<ushort, long> dummyIndexTree)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			if (field == null)
				return;

			if (field.SumHPGauge != null)
				return;

			field.SumHPGauge = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SumHPGauge>.Load("MultiBossGauge", LoadComplete_SumHPGauge);
			field.SumHPGauge.EnableCheck = true;
			field.SumHPGauge.MaxHealth = maxHP;
			field.SumHPGauge.PacketData.portraitIcon = portraitIcon;

			for (int i = 0; i < maxHPCount; ++i)
			{
				NGameObject.NObject.NField.NControl.SumHPGauge.Data.HPData hpData = new NGameObject.NObject.NField.NControl.SumHPGauge.Data.HPData();
				hpData.hpRatio = hpRatioList[i];
				hpData.hpIconName = hpIconList[i];
				field.SumHPGauge.PacketData.HPDataList.Add(hpData);
			}

			foreach (KeyValuePair<ushort, long> pair in dummyIndexTree)
			{
				field.SumHPGauge.PacketData.BossTree.Add(pair.Key,pair.Value);
			}
		}

		/// <summary>
		/// Finishes the multi-boss gauge after its UI has loaded. The asserted gauge must be the
		/// one still held by the field.
		/// </summary>
		static void LoadComplete_MultiBossGauge(NGameObject.NObject.NField.NControl.MultiBossGauge objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field == null)
				return;

			Trace.Assert(objectControl == field.MultiBossGauge);

			// A failed handle match discards the gauge and sets IsRequestMultiBossGauge. On
			// success the flag is cleared.
			if (field.MultiBossGauge.EnableCheck == false)
			{
				Logic.Static.Entity.User.Expedition.IsRequestMultiBossGauge = true;
				field.MultiBossGauge.DataClear();
				NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MultiBossGauge>.Unload(field.MultiBossGauge);
				field.MultiBossGauge = null;
				return;
			}

			Logic.Static.Entity.User.Expedition.IsRequestMultiBossGauge = false;
			field.MultiBossGauge.Control.Portrait.SetSprite(field.MultiBossGauge.PacketData.portraitIcon);

			foreach (NGameObject.NObject.NField.NControl.MultiBossGauge.Data.HPData hpData in field.MultiBossGauge.PacketData.HPDataList)
			{
				// Each segment's max HP is a percentage of the total. With MaxHealth 200000 and
				// hpRatio 25, 200000 * 0.25 = 50000. hpRatio / 100.0f uses float division, so the
				// int ratio is not truncated.
				float calculateMaxHP = (float)field.MultiBossGauge.MaxHealth * (hpData.hpRatio / 100.0f);
				hpData.maxHP = (ulong)calculateMaxHP;
			}

			field.MultiBossGauge.Control.Enable(false);

			NFunction.NMultiBossGauge.MultiBossGauge.OnHPAnim();

		}

		/// <summary>
		/// Finishes the summed HP gauge in the same way as the multi-boss callback, but with no
		/// EnableCheck test.
		/// </summary>
		static void LoadComplete_SumHPGauge(NGameObject.NObject.NField.NControl.SumHPGauge objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field == null)
				return;

			Trace.Assert(objectControl == field.SumHPGauge);

			Logic.Static.Entity.User.Expedition.IsRequestSumHPGauge = false;
			field.SumHPGauge.Control.Portrait.SetSprite(field.SumHPGauge.PacketData.portraitIcon);

			foreach (NGameObject.NObject.NField.NControl.SumHPGauge.Data.HPData hpData in field.SumHPGauge.PacketData.HPDataList)
			{
				float calculateMaxHP = (float)field.SumHPGauge.MaxHealth * (hpData.hpRatio / 100.0f);
				hpData.maxHP = (ulong)calculateMaxHP;
			}

			field.SumHPGauge.Control.Enable(false);

			// This also starts the HP animation through the multi-boss gauge function.
			NFunction.NMultiBossGauge.MultiBossGauge.OnHPAnim();

		}

		/// <summary>
		/// Activates the first ContinuityTextureTransition under the agent's client object. Passing
		/// true lets GetComponentInChildren find it while it is still inactive.
		/// </summary>
		public void OnFXInDummy(Logic.NFeature.IAgent agent)
		{
			if (null == agent)
				return;

			NGameObject.NObject.NField.Agent pc = agent.Pair as NGameObject.NObject.NField.Agent;
			ClientLogic.NEffect.ContinuityTextureTransition dummy = pc.gameObject.GetComponentInChildren<ClientLogic.NEffect.ContinuityTextureTransition>(true);

			if (null == dummy)
				return;

			dummy.gameObject.SetActive(true);
		}

		/// <summary>
		/// Plays an effect at a place from the table. X comes from the place's terrain offset, Y
		/// from the collider height at that spot, and Z from positionZ.
		/// </summary>
		public void OnFXPlace(int fxIndex, int placeIndex, bool lookDirection, int positionZ)
		{
			Logic.NTable.NFlyweight.NWorld.Place.Flyweight placeFlyweight = Logic.NTable.NFlyweight.NWorld.Place.Static.Instance.Container.SearchIndex(placeIndex);

			if (null == placeFlyweight)
				return;

			if (null == NGameObject.NObject.Static.Instance.Field)
				return;

			int terrainIndex = placeFlyweight.Terrain.Value;
			int terrainOffset = placeFlyweight.X.Value;
			float y;
			NGameObject.NObject.Static.Instance.Field.World.ColliderSet.GetColliderPointYOnPlayer(terrainIndex, terrainOffset, out y);

			ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight fxByPlace = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(fxIndex);

			if (null != fxByPlace) 
			{
				UnityEngine.Vector3 position = new UnityEngine.Vector3(terrainOffset, y, positionZ);

				NFunction.EffectNew.NormalPositionLoad(Logic.Static.Entity.ServerTick, fxByPlace, position, lookDirection, 0, 0u); 
			}
		}

		/// <summary>
		/// Plays an effect at raw coordinates; unlike OnFXPlace, no collider lookup adjusts Y.
		/// </summary>
		public void OnFXPosition(int fxIndex, int x, int y, bool lookDirection, int positionZ)
		{
			if (null == NGameObject.NObject.Static.Instance.Field)
				return;

			ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight fxBasic = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(fxIndex);
			
			if (null != fxBasic)
			{
				UnityEngine.Vector3 position = new UnityEngine.Vector3(x, y, positionZ);

				NFunction.EffectNew.NormalPositionLoad(Logic.Static.Entity.ServerTick, fxBasic, position, lookDirection, 0, 0u);
			}
		}

        /// <summary>
        /// 피버 버프 구매 패킷에 응답으로 날아옴
        /// </summary>
		public void OnBuyFeverBuff(Logic.NFeature.NProperty.FeverBuff.Data data)
		{
			if (null == NGameObject.NObject.Static.Instance.Field || null == NGameObject.NObject.Static.Instance.Field.FeverBuff)
				return;

			NGameObject.NControl.FeverBuff fieldFeverBuff = NGameObject.NObject.Static.Instance.Field.FeverBuff.Control;
            
            foreach (NGameObject.NControl.NFeverBuff.FeverBuffListItem item in fieldFeverBuff.UIFeverBuffList)
			{
				if ((object)item.Flyweight == (object)data.Flyweight)
				{
					item.buttonBuyAnimation.Initialize();
					item.buttonBuyAnimation.Enable();

					if (feverBuySoundSoundAssetFlyweight == null)
					{
						feverBuySoundSoundAssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/UI/Elite_ClearBase", true);
					}

					if (feverBuySoundSoundAssetFlyweight != null)
						NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(feverBuySoundSoundAssetFlyweight);
				}
			}

            NFunction.FeverBuff.NewListAllocate();
		}
       
		
        /// <summary>
        /// Reloads the field's fever buff manager after a buff is used.
        /// </summary>
        public void OnUseFeverBuff()
        {
			if (null == NGameObject.NObject.Static.Instance.Field)
				return;

			NGameObject.NObject.Static.Instance.Field.FeverBuffManager.Load();
        }

		public void OnChangeFeverBuffPoint()
		{
		}
		#endregion

		#region Servant
		public void OnWorldReady()
		{
		}
		
		public void OnComebackMir(ulong tick, Logic.NFeature.IAgent masterAgent, Logic.NFeature.IAgent servantAgent)
		{
		}

		/// <summary>
		/// Sets ResetPosition on the servant's BaseServant. It returns when the servant has no
		/// client object, and the master agent and tick go unused.
		/// </summary>
		public void OnResetMir(ulong tick, Logic.NFeature.IAgent masterAgent, Logic.NFeature.IAgent servantAgent)
		{

			NGameObject.NObject.NField.Agent servant = servantAgent.Pair as NGameObject.NObject.NField.Agent;
			
			if (null == servant)
				return;

			servant.BaseServant.ResetPosition = true;
		}
		
		/// <summary>
		/// Passes the motion index to the servant's BaseServant; it does nothing when the servant
		/// has no client object.
		/// </summary>
		public void OnChangeBaseServantMotion(ulong tick, Logic.NFeature.IAgent masterAgent, Logic.NFeature.IAgent servantAgent, ushort motionIndex)
		{
			NGameObject.NObject.NField.Agent servant = servantAgent.Pair as NGameObject.NObject.NField.Agent;
			
			if (null == servant)
				return;

			servant.BaseServant.ChangeMotion(motionIndex);
		}

        #endregion

        #region SubClasses

        /// <summary>
        /// Delayed failure notice: it adds up frame time in LateUpdate, and once 1.8 seconds have
        /// passed it shows the Navigation_ArriveFail message and destroys itself, so the message
        /// appears only once.
        /// </summary>
        public class NavigationArriveFail : UnityEngine.MonoBehaviour
        {
            float accum = 0f;

            void LateUpdate()
            {
                accum += UnityEngine.Time.deltaTime;

                // At about 60 frames per second the threshold is reached after roughly 108 frames.
                if (accum < 1.8f)
                    return;

                NField.NFunction.NUI.SystemMessage.Notify("Navigation_ArriveFail");

                UnityEngine.Object.Destroy(this);
            }
        }

        #endregion
    }
}
