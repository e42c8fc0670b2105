/*
 * Runs a per-frame pass over the field's UI. Update calls a fixed sequence of updaters, and each
 * one reads the shared field singleton (NGameObject.NObject.Static.Instance.Field) and the user
 * entity. An updater returns early while its panel or control is not loaded; otherwise it syncs
 * widgets, new-marks and timers with game state. Some updaters also send requests: a ping
 * throttled through lastPingSendTime, expedition timer and gauge requests, and respawn or revive
 * requests when a countdown ends. Expedition open windows are compared as HHMMSS integers built
 * from server local time.
 */
using System.Collections.Generic;
using Logic;
using UnityEngine;
using System;

namespace NGameProcess.NField.NStatic.NUpdater
{
	/// <summary>
	/// Holds no state except lastPingSendTime, and every updater reads the field singleton afresh
	/// on each call instead of caching it.
	/// </summary>
	internal static class UI
	{
		/// <summary>
		/// Time of the last QA_Ping send. It starts at the default DateTime value and is
		/// overwritten with server local time after each send in MaininterfaceUpdate.
		/// </summary>
		private static System.DateTime lastPingSendTime = new System.DateTime();
		/// <summary>
		/// Hides the buff HUD only when the PC and its buff deck exist, the deck is active and its
		/// IsVisibleTIme flag is false; nothing here shows the HUD again.
		/// </summary>
		private static void BuffDeckUpdate()
		{
			NGameObject.NObject.NField.Agent pc = NGameObject.NObject.Static.Instance.Field.PC;
			if (pc == null || null == pc.BuffDeck)
				return;

			if (false == pc.BuffDeck.IsActive)
				return;

			if (false == pc.BuffDeck.IsVisibleTIme)
			{
				NGameProcess.NField.NFunction.Skill.HideBuffHud();
			}
		}

		/// <summary>
		/// Ticks the menu-visibility state only after the main interface control exists, so
		/// MenuVisible is never updated before that UI is loaded.
		/// </summary>
		private static void MaininterfaceMenuUpdate()
		{
			NGameObject.NObject.Field data	= NGameObject.NObject.Static.Instance.Field;

			if (null == data || null == data.MainInterface || null == data.MainInterface.Control)
				return;

			data.MenuVisible.Update();
		}

		/// <summary>
		/// Syncs main-interface parts with the current world. It opens or closes dungeon HUDs by
		/// world type, then refreshes expedition new-marks, the party alarm, the ping, the package
		/// mark and the auto-hunt buttons. The only early return is for a missing main interface
		/// control, so every later block runs each frame.
		/// </summary>
		private static void MaininterfaceUpdate()
		{
			NGameObject.NObject.Field data	= NGameObject.NObject.Static.Instance.Field;

			if (null == data || null == data.MainInterface || null == data.MainInterface.Control)
				return;

			// The literals compared below ("MiniDungeon", "ExpeditionDungeon", "ThemaDungeon",
			// "GuildAgit") must match this type string exactly, because string.Equals here is an
			// ordinal, case-sensitive comparison.
			string	environment = Static.Entity.User.Property.World.Flyweight.Emigrater.Type.Type;

			#region 던전 관련
			// 미니 던전
			if (environment.Equals("MiniDungeon"))
			{
				// OnEnter is called only while NewMiniDungeon is null, so it is not repeated once
				// that is set. Leaving the mini-dungeon world while it is still set closes it.
				if (null == data.NewMiniDungeon)
				{
					Logic.NEvent.Static.GameMiniDungeon.OnEnter(true, false);
				}
			}
			else if (null != data.NewMiniDungeon)
			{
				NFunction.NMiniDungeon.MiniDungeon.OnNewMiniDungeonClose();
			}


			// 원정대 던전
			if (environment.Equals("ExpeditionDungeon"))
			{
				// While a reconnect popup exists, none of the expedition requests below are sent.
				if (null == data.ReconnectPopup)
				{
					// The time-limit refresh is sent on every frame the timer is closed. It needs
					// the user's playing expedition and its mode to be found in the dynamic table,
					// and the mode's TimeLimit to be nonzero; a mode with TimeLimit 0 never
					// requests a timer.
					if (false == data.MainInterface.Control.ExpeditionTimer.IsOpen())
					{
						var user = Static.Entity.User;
						Logic.NTable.NDynamic.Expedition expedition = null;
						bool isFind = Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Tree.TryGetValue(user.Expedition.PlayingExpeditionFlyIndex, out expedition);
						if (isFind)
						{
							Logic.NTable.NDynamic.Expedition.ModeData modeData = null;
							bool isFind2 = expedition.ModeTree.TryGetValue(user.Expedition.ModeIndex, out modeData);
							if (isFind2)
							{
								if (0 != modeData.TimeLimit)
								{
									Logic.NPerform.NGame.NExpedition.CN_TimeLimitRefresh.Send();
								}
							}
						}
					}

					// Each gauge request is gated by its own flag on the user's expedition state
					// and is sent every frame while that flag stays true.
					if (Static.Entity.User.Expedition.IsRequestMultiBossGauge)
					{
						Logic.NPerform.NGame.NWorld.CN_MultiBossGauge.Send();
					}
					if (Static.Entity.User.Expedition.IsRequestSumHPGauge)
					{
						Logic.NPerform.NGame.NWorld.CN_SumHPGauge.Send();
					}
				}
			}
			else
			{
				// Outside an expedition dungeon the timer is closed every frame. Each loaded gauge
				// is cleared, unloaded and set to null, and the null assignment keeps this
				// teardown from running again on later frames.
				data.MainInterface.Control.ExpeditionTimer.Close();

				if (data.MultiBossGauge != null && (null != data.MultiBossGauge.Control))
				{
					data.MultiBossGauge.DataClear();
					NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MultiBossGauge>.Unload(data.MultiBossGauge);
					data.MultiBossGauge = null;
				}
				if (data.SumHPGauge != null && (null != data.SumHPGauge.Control))
				{
					data.SumHPGauge.DataClear();
					NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SumHPGauge>.Unload(data.SumHPGauge);
					data.SumHPGauge = null;
				}
			}


			// 강림주의 제단
			if (false == environment.Equals("ThemaDungeon"))
			{
				// Any world other than ThemaDungeon closes the MulungDojoTimer on every frame.
				data.MainInterface.Control.MulungDojoTimer.Close();
			}
			#endregion


			#region 마을 관련
			// 길드 아지트
			if (false == environment.Equals("GuildAgit"))
			{
				// The IsOpen check means Close runs once, on the first frame after leaving the
				// guild agit, rather than every frame.
				if (true == data.MainInterface.Control.GuildBanquetTimer.IsOpen())
				{
					data.MainInterface.Control.GuildBanquetTimer.Close();
				}
			}

			#endregion

			#region 원정대 시간 알림

			// Time is packed as HHMMSS so it compares directly with the table's startTime and
			// endTime; 14:05:09 gives 14*10000 + 5*100 + 9 = 140509. DayOfWeek cast to int is 0
			// for Sunday through 6 for Saturday, and that value is the OpenDayTree key.
			DateTime dt				= Swift.Infra.Clock.Static.ServerTime.LocalTime();
			int	dayOffWeek			= (int)dt.DayOfWeek;
			int currentTimeConvert	= dt.Hour * 10000 + dt.Minute * 100 + dt.Second;

			// findNewMark becomes true when any open expedition, already past its FirstOpenTime,
			// has a window today containing the current time. Example: a window of 200000–210000
			// at 203000 sets the mark.
			bool findNewMark = false;
			foreach (var kv in Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Tree)
			{
				var exdtion = kv.Value;

				// open되지 않은 상태
				if (false == exdtion.IsOpen)
					continue;

				// 첫 오픈시간이 아직 안넘어갔으면
				if (dt < exdtion.FirstOpenTime)
					continue;

				// 해당 요일에 보유한 시간을 찾는다.
				Logic.NTable.NDynamic.Expedition.OpenDay openDay = null;
				bool isFind = exdtion.OpenDayTree.TryGetValue(dayOffWeek, out openDay);
				if (false == isFind)
					continue;

				for (int i = 0; i < openDay.openTimeList.Count; ++i)
				{
					var openTime = openDay.openTimeList[i];
					// The window is half-open: startTime is inclusive and endTime exclusive, so at
					// exactly endTime the window no longer counts.
					if (openTime.startTime <= currentTimeConvert && currentTimeConvert < openTime.endTime)
					{
						findNewMark = true;
						break;
					}
				}
			}

			// The menu-container and menu marks are only ever set to true here. The quick-contents
			// popup mark is set to findNewMark every frame, so it turns off when no window is
			// open.
			if (findNewMark)
			{
				data.MainInterface.Control.MenuContainer.SetNewNotify(NGameObject.NControl.NMainInterface.MenuContainer.MenuType.QuickContents, true);
				NFunction.NUI.Menu.SetNewMark(NGameObject.NControl.Menu.EType.QuickContent, true);
			}

			NFunction.QuickContentsPopup.SetNewMark(NGameObject.NControl.QuickContentsPopup.EContent.Expedition, findNewMark);
			
			#endregion

			#region 파티원 요청 알림
			
			// The party alarm refreshes only while the player has no party and the alarm object is
			// active in the hierarchy.
			if (null == Static.Entity.User.Property.Player.Party)
			{
				if (true == data.MainInterface.Control.PartyAlarm.gameObject.activeInHierarchy)
				{
					data.MainInterface.Control.PartyAlarm.Refresh();
				}
			}
			#endregion
			
			#region 핑 메세지
			// The ping goes out only when the channel is a Swift.Infra.Network.Channel; a null
			// channel or any other type skips this block.
			var channel = Static.Entity.Channel as Swift.Infra.Network.Channel;
			if (null != channel)
			{
				DateTime currentTime	= Swift.Infra.Clock.Static.ServerTime.LocalTime();
				TimeSpan p				= currentTime - lastPingSendTime;
				// Tests the Seconds component of the elapsed TimeSpan. Example: 2.4 s since the
				// last send gives Seconds 2, so a ping carrying ServerTick is sent and the
				// timestamp is reset to the current server local time.
				if (p.Seconds > 1)
				{
					Logic.NPerform.NGame.NOperate.QA_Ping.Send(Static.Entity.ServerTick);
					lastPingSendTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
				}
			}
			#endregion
			

			#region 골드 떼어내기 알림
			// The package new-mark is only set here, never cleared.
			if (NGameProcess.NStatic.NFunction.MonthlyChargePopup.IsExtendible)
			{
				NFunction.NUI.Menu.SetNewMark(NGameObject.NControl.Menu.EType.Package, true);
			}
			#endregion


			#region 자동인술 해제
			// If the auto-hunt button and its disabled variant are both active, the disabled one
			// is hidden so that only one of them shows.
			if( data.MainInterface.Control.ControlContainer.AutoHuntButton.gameObject.activeSelf
				&& data.MainInterface.Control.ControlContainer.DisableAutoHuntButton.gameObject.activeSelf )
			{
				data.MainInterface.Control.ControlContainer.DisableAutoHuntButton.gameObject.SetActive(false);
			}
			#endregion
		}

		/// <summary>
		/// Points the world warp guide and the touch mark at the PC's warpgate, for players at
		/// level 3 or below. With no warpgate both are hidden whatever the level. At level 4 or
		/// above the method returns before touching them, so they keep whatever state they already
		/// had.
		/// </summary>
		private static void WarpGuideUpdate()
		{
			NGameObject.NObject.Field data	= NGameObject.NObject.Static.Instance.Field;

			if (null == data) return;
			if (null == data.MainInterface) return;
			if (null == data.World || null == data.World.WarpGuide)
				return;

			if (null == data.PC.warpgate)
			{
				data.World.WarpGuide.SetActive(false);
				data.MainInterface.Control.ControlContainer.TouchMark.SetActive(false);
				return;
			}

			int currentPlayerLevel = Static.Entity.User.Property.Player.Level.Level.Index.Value;
			if (currentPlayerLevel > 3) return;

			data.World.WarpGuide.SetPosition(data.PC.warpgate.transform.position);
			data.World.WarpGuide.SetActive(true);
			data.MainInterface.Control.ControlContainer.TouchMark.SetActive(true);
		}

		/// <summary>
		/// Plays the beauty-shop random-result sequence frame by frame from four AnimInfo trackers:
		/// blind, character, NPC and effect. Each section drives its visuals from its tracker's
		/// state and Ratio, and clears isFinish while that track is still waiting or playing. Only
		/// when every section leaves isFinish true does it open the success popup (regular or
		/// coupon) and clear IsPermissionUpdate.
		/// </summary>
		private static void BeautyShopRandomEffectUpdate()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
			if (null == Field) return;
			if (null == Field.BeautyShopRandomEffect) return;
			if (false == Field.BeautyShopRandomEffect.IsPermissionUpdate) return;
			if (null == Field.BeautyShopRandomEffect.Control) return;

			NGameObject.NControl.BeautyShopRandomEffect Control = Field.BeautyShopRandomEffect.Control;
			// isFinish starts true, and any section still in Idle, Start or Process sets it false;
			// the blind section blocks in any state other than Finish.
			bool isFinish = true;

			#region 블라인드
			{
				NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo info = Field.BeautyShopRandomEffect.BlindInfo;
				if (info.GetState() != NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo.EState.Finish)
				{
					// The blind follows the tracker ratio until it finishes, then is pinned at 1
					// so it stays fully applied.
					Control.Blind.SetRatio(info.Ratio);
					isFinish = false;
				}
				else
				{
					Control.Blind.SetRatio(1.0f);
				}
			}
			#endregion

			#region 캐릭터 철수
			{
				NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo info = Field.BeautyShopRandomEffect.CharacterInfo;
				if (info.GetState() == NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo.EState.Idle)
				{
					isFinish = false;
				}
				else if (info.GetState() == NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo.EState.Start)
				{
					isFinish = false;
				}
				else if (info.GetState() == NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo.EState.Process)
				{
					// Ratio is clamped to [0,1] so tracker overshoot cannot move the creature past
					// its end offset or give an out-of-range alpha.
					float ratio = info.Ratio;
					if (ratio < 0.0f)
						ratio = 0.0f;
					else if (ratio > 1.0f)
						ratio = 1.0f;

					NGameObject.NObject.Creature User = Field.BeautyShopRandomEffect.UserCreature;
					// The user creature sinks below ComplexTreeStartPosition.y by up to 90 units,
					// or 60 for a coupon, while the alpha of its black tint follows ratio.
					// Example: ratio 0.5 without a coupon gives moveSize 45, so y = start.y − 45
					// and alpha 0.5.
					int moveUpSize = 90;
					if (Field.BeautyShopRandomEffect.IsCoupon)
					{
						moveUpSize = 60;
					}
					float moveSize = moveUpSize * ratio;
					Vector3 position = User.GameObject.transform.localPosition;
					position.y = Field.BeautyShopRandomEffect.ComplexTreeStartPosition.y - moveSize;
					User.GameObject.transform.localPosition = position;

					Color c = Color.black;
					c.a = ratio;
					User.SetColor(c);

					isFinish = false;
				}
				else if (info.GetState() == NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo.EState.Finish)
				{
					// After the character track finishes, and while the effect track is still
					// Idle, the creature is held at the full offset (start.y − 90, or − 60 for a
					// coupon) with alpha 1, matching the last Process frame.
					NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo effectInfo = Field.BeautyShopRandomEffect.EffectInfo;
					if (effectInfo.GetState() == NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo.EState.Idle)
					{
						NGameObject.NObject.Creature User = Field.BeautyShopRandomEffect.UserCreature;
						int moveUpSize = 90;
						if (Field.BeautyShopRandomEffect.IsCoupon)
						{
							moveUpSize = 60;
						}
						Vector3 position = User.GameObject.transform.localPosition;
						position.y = Field.BeautyShopRandomEffect.ComplexTreeStartPosition.y - moveUpSize;
						User.GameObject.transform.localPosition = position;

						Color c = Color.black;
						c.a = 1.0f;
						User.SetColor(c);
					}
				}
			}
			#endregion

			#region 변경된 NPC 연기
			{
				NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo info = Field.BeautyShopRandomEffect.NpcInfo;
				// With no changed NPC this section leaves isFinish untouched, so it never blocks
				// completion.
				if (null == info)
				{
					// 변경된 NPC가 없는 경우
				}
				else
				{
					if (info.GetState() == NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo.EState.Idle)
					{
						isFinish = false;
					}
					else if (info.GetState() == NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo.EState.Start)
					{
						// 조종 하고 있는 캐릭터 근처로 옮긴다.
						NGameObject.NObject.Creature Npc = Field.BeautyShopRandomEffect.AnimNpcCreature;
						NGameObject.NObject.Creature User = Field.BeautyShopRandomEffect.UserCreature;
						// On Start the NPC is snapped onto the user creature's local position and
						// faced with Direction false.
						Npc.GameObject.transform.localPosition = User.GameObject.transform.localPosition;
					
						NGameObject.NObject.NCreature.Actor.UIDummy dummy = Npc.Actor as NGameObject.NObject.NCreature.Actor.UIDummy;
						dummy.Direction = false;
						isFinish = false;
					}
					else if (info.GetState() == NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo.EState.Process)
					{
						// During Process the NPC jumps every 0.5 s of real time
						// (realtimeSinceStartup ignores timeScale) and alternates sides via
						// isLeftNpcAnim. It first goes to a random x in [-100,-50) facing true,
						// then to x in [50,100) facing false. Integer Random.Range excludes its
						// upper bound, so y falls in [-80,80).
						float animationCheck = Time.realtimeSinceStartup - Field.BeautyShopRandomEffect.npcAnimUpdateTime;
						if (animationCheck >= 0.5f)
						{
							NGameObject.NObject.Creature Npc = Field.BeautyShopRandomEffect.AnimNpcCreature;
							Npc.SetAlpha(1.0f);

							int movePositionUpDown = 0;
							int movePositionLeftRight = UnityEngine.Random.Range(-80, 80);
							NGameObject.NObject.NCreature.Actor.UIDummy dummy = Npc.Actor as NGameObject.NObject.NCreature.Actor.UIDummy;
							if (false == Field.BeautyShopRandomEffect.isLeftNpcAnim)
							{
								dummy.Direction = true;
								movePositionUpDown = UnityEngine.Random.Range(-100, -50);
								Field.BeautyShopRandomEffect.isLeftNpcAnim = true;
							}
							else
							{
								dummy.Direction = false;
								movePositionUpDown = UnityEngine.Random.Range(50, 100);
								Field.BeautyShopRandomEffect.isLeftNpcAnim = false;
							}

							// movePositionUpDown becomes x and movePositionLeftRight becomes y,
							// while z is kept from the current position.
							Npc.GameObject.transform.localPosition = new Vector3(movePositionUpDown, movePositionLeftRight, Npc.GameObject.transform.localPosition.z);
							Field.BeautyShopRandomEffect.npcAnimUpdateTime = Time.realtimeSinceStartup;
						}
					
						isFinish = false;
					}
					else
					{
						// The remaining state, Finish, hides the NPC by setting its alpha to 0.
						NGameObject.NObject.Creature Npc = Field.BeautyShopRandomEffect.AnimNpcCreature;
						Npc.SetAlpha(0.0f);
					}
				}
			}
			#endregion

			#region Effect 관련
			{
				NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo info = Field.BeautyShopRandomEffect.EffectInfo;
				if (info.GetState() == NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo.EState.Idle)
				{
					isFinish = false;
				}
				else if (info.GetState() == NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo.EState.Start)
				{
					isFinish = false;
				}
				else if (info.GetState() == NGameObject.NObject.NField.NControl.BeautyShopRandomEffect.AnimInfo.EState.Process)
				{
					// Each light effect is enabled only while it is inactive, so Enable is not
					// repeated every frame.
					if(false == Field.BeautyShopRandomEffect.Control.LightEffect1.gameObject.activeSelf)
					{
						Field.BeautyShopRandomEffect.Control.LightEffect1.Enable();
					}

					if(false == Field.BeautyShopRandomEffect.Control.LightEffect2.gameObject.activeSelf)
					{
						Field.BeautyShopRandomEffect.Control.LightEffect2.Enable();
					}

					// Once the effect passes 10% while the new appearance is still invisible, the
					// new creature is moved onto the old one and their alphas are swapped. After
					// the swap the alpha check fails, so this happens once.
					if(info.Ratio > 0.1 && Field.BeautyShopRandomEffect.NewUserCreature.GetAlpha() == 0.0f)
					{
						Field.BeautyShopRandomEffect.NewUserCreature.GameObject.transform.localPosition = Field.BeautyShopRandomEffect.UserCreature.GameObject.transform.localPosition;
						Field.BeautyShopRandomEffect.UserCreature.SetAlpha(0.0f);
						Field.BeautyShopRandomEffect.NewUserCreature.SetAlpha(1.0f);
					}

					// Line1 is a format string whose {0} is filled with the localized name from
					// NewCustomizeLanguageCode. The talk is rebuilt every Process frame, and only
					// when the focused shop's RandomNpcTalk is set.
					ClientLogic.Table.NFlyweight.NBeautyShop.BeautyShop.Flyweight flyWeight = Field.BeautyShop.FocusBeautyShop.pair as ClientLogic.Table.NFlyweight.NBeautyShop.BeautyShop.Flyweight;
					if (false == flyWeight.RandomNpcTalk.Null)
					{
						string Line1 = NFunction.BeautyShop.GetNpcTalk(flyWeight.RandomNpcTalk.ResultTalk.Flyweight);
						string Line2 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(Field.BeautyShopRandomEffect.NewCustomizeLanguageCode);
						string NpcTalk = string.Format(Line1, Line2);
						Field.BeautyShopRandomEffect.Control.NpcTalk.SetText(NpcTalk);
					}

					isFinish = false;
				}
			}
			#endregion

			#region 최종 결과
			// Any unfinished section defers the popup to a later frame.
			if (!isFinish)
			{
				return;
			}
		

			if( !Field.BeautyShopRandomEffect.IsCoupon)
				NFunction.BeautyShop.OpenSuccessPopup();
			else
				NFunction.BeautyCoupon.OpenSuccessPopup();

			// Clearing IsPermissionUpdate makes the guard at the top return on later frames, so
			// the success popup opens once per run.
			Field.BeautyShopRandomEffect.IsPermissionUpdate = false;
			#endregion
		}

		#region 캐쉬샵 관련
		/// <summary>
		/// Empty body; Update still calls it each frame.
		/// </summary>
		private static void CashShopPreviewVehicleUpdate()
		{
		}
		#endregion

		#region 네비게이션 UI 관련
		/// <summary>
		/// Runs only while the control's UpdateFlag is set. It plays the notify sound once, because
		/// Sound is non-null after Create and that blocks a second creation. When server local time
		/// passes EndTime, it closes, unloads and nulls the panel, which ends further updates.
		/// </summary>
		private static void NavigationNotifyUpdate()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
			if (null == Field) return;

			NGameObject.NObject.NField.NControl.NavigationNotify NavigationUI = Field.NavigationNotify;
			if (null == NavigationUI) return;
			if (null == NavigationUI.Control) return;
			if (false == NavigationUI.Control.UpdateFlag) return;
			
			// 사운드가 존재하는가
			if (null != NavigationUI.Control.SoundAsset && null == NavigationUI.Control.Sound)
			{
				NavigationUI.Control.Sound = NBase.NObject.Sound.Create(NavigationUI.Control.gameObject, "NavigationNotify");
				NavigationUI.Control.Sound.Play(NavigationUI.Control.SoundAsset, false);
			}

			if (Swift.Infra.Clock.Static.ServerTime.LocalTime() > NavigationUI.Control.EndTime)
			{
				Field.NavigationNotify.Control.Close();

				NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NavigationNotify>.Unload(Field.NavigationNotify);
				Field.NavigationNotify = null;
			}
		}
		#endregion

		#region 원정대 시간 알림 관련
		/// <summary>
		/// For each open expedition past its first open time, picks today's window and posts
		/// notices through ExpeditionNotify. The 30-, 10- and 5-minute warnings are checked in that
		/// order, and the first match skips the rest for that expedition. The start and finish
		/// notices are checked independently, so both could fire in one frame. Every call passes 3
		/// and the boss name, with the lead time given in minutes.
		/// </summary>
		private static void ExpeditionNotifyUpdate()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
			if (null == Field) return;

			NGameObject.NObject.NField.NControl.MainInterface MainInterface = Field.MainInterface;
			if (null == MainInterface) return;
			if (null == MainInterface.Control) return;

			// 현재 서버 시간을 구하고, 해당 날짜만 받아온다.
			DateTime dt = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			int dayOffWeek = (int)dt.DayOfWeek;
			int hour = dt.Hour;
			int minute = dt.Minute;
			int second = dt.Second;

			// 마지막 쓰레숄드(끝난 시간에 걸렸는가)
			int currentTimeConvert = hour * 10000 + minute * 100 + second;

			// 현재가 포함되는 시간대를 구한다
			foreach (var kv in Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Tree)
			{
				var exdtion = kv.Value;

				// open 되지 않은 상태 or 첫 오픈 시간이 안 되었으면
				if (exdtion.FirstOpenTime > dt || false == exdtion.IsOpen)
					continue;

				// 해당 요일에 보유한 시간을 찾는다.
				Logic.NTable.NDynamic.Expedition.OpenDay openDay = null;
				bool isFind = exdtion.OpenDayTree.TryGetValue(dayOffWeek, out openDay);
				if (false == isFind)
					continue;

				// 현재 시간이 이 범위에 들어가 있는가
				Logic.NTable.NDynamic.Expedition.OpenTime currentTimeWithinTheRange = null;
				foreach (var time in openDay.openTimeList)
				{
					// 현재시간이 요 끝.보다 작다는 의미는, 이미 끝난거보다 작다는거임.
					// 해당 시간대에 걸렸으니까.
					if (currentTimeConvert < time.endTime)
					{
						currentTimeWithinTheRange = time;
						break;
					}
				}

				if (null == currentTimeWithinTheRange)
					continue;

				if (currentTimeConvert >= currentTimeWithinTheRange.StartThirtyAgoConvert && currentTimeConvert < currentTimeWithinTheRange.endThirtyAgoConvert)
				{
					MainInterface.Control.ExpeditionNotify.SetNotify(3, NGameObject.NControl.NMainInterface.ExpeditionNotify.MessageType.Expedition_Start_Ago, exdtion.BossName, 30, NGameObject.NControl.NMainInterface.ExpeditionNotify.ClockType.Expedition_Start_Ago_Min);
					continue;
				}
				if (currentTimeConvert >= currentTimeWithinTheRange.StartTenAgoConvertTime && currentTimeConvert < currentTimeWithinTheRange.endTenAgoConvertTime)
				{
					MainInterface.Control.ExpeditionNotify.SetNotify(3, NGameObject.NControl.NMainInterface.ExpeditionNotify.MessageType.Expedition_Start_Ago, exdtion.BossName, 10, NGameObject.NControl.NMainInterface.ExpeditionNotify.ClockType.Expedition_Start_Ago_Min);
					continue;
				}
				if (currentTimeConvert >= currentTimeWithinTheRange.StartFiveAgoConvertTime && currentTimeConvert < currentTimeWithinTheRange.endFiveAgoConvertTime)
				{
					MainInterface.Control.ExpeditionNotify.SetNotify(3, NGameObject.NControl.NMainInterface.ExpeditionNotify.MessageType.Expedition_Start_Ago, exdtion.BossName, 5, NGameObject.NControl.NMainInterface.ExpeditionNotify.ClockType.Expedition_Start_Ago_Min);
					continue;
				}


				// Unlike the warnings above, the start and finish checks do not continue, so both
				// are evaluated for the same window.
				if (currentTimeConvert >= currentTimeWithinTheRange.startNotiConvertTime && currentTimeConvert < currentTimeWithinTheRange.endNotiConvertTime)
				{
					MainInterface.Control.ExpeditionNotify.SetNotify(3, NGameObject.NControl.NMainInterface.ExpeditionNotify.MessageType.Expedition_Start, exdtion.BossName, 0, NGameObject.NControl.NMainInterface.ExpeditionNotify.ClockType.None);
				}

				if (currentTimeConvert >= currentTimeWithinTheRange.StartEndNotifyConvert && currentTimeConvert < currentTimeWithinTheRange.endEndNotifyConvert)
				{
					MainInterface.Control.ExpeditionNotify.SetNotify(3, NGameObject.NControl.NMainInterface.ExpeditionNotify.MessageType.Expedition_Finish, exdtion.BossName, 0, NGameObject.NControl.NMainInterface.ExpeditionNotify.ClockType.None);
				}
			}

		}
		#endregion

		#region 피버버프 
		/// <summary>
		/// Keeps the fever widget in one of its amass, use-ready or fever-mode panels, tracked in
		/// FeverBuffManager.State. Without an active flyweight it resets to Init, with an empty
		/// slider and only the amass panel shown.
		/// </summary>
		private static void FeverBuffUpdate()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
			if (null == Field) return;

			NGameObject.NObject.NField.NControl.MainInterface MainInterface = Field.MainInterface;
			if (null == MainInterface) return;
			if (null == MainInterface.Control) return;

			NGameObject.NObject.NField.FeverBuffManager FeverBuffManager = NGameObject.NObject.Static.Instance.Field.FeverBuffManager;
			if (null == FeverBuffManager) return;
			
			// 데이터가 없으면 멈춘다
			if (null == Static.Entity.User.FeverBuff.ActiveFlyweight)
			{
				FeverBuffManager.State = NGameObject.NObject.NField.FeverBuffManager.EState.Init;
				MainInterface.Control.FeverBuff.FerveBuffAmassSlider.SetValue(0.0f);
				MainInterface.Control.FeverBuff.FerveBuffAmassState.SetActive(true);
				MainInterface.Control.FeverBuff.FerveBuffUseState.SetActive(false);
				MainInterface.Control.FeverBuff.FerveBuffModeState.SetActive(false);
				return;
			}

			// 피버모드와 연결된다
			if (false == Static.Entity.User.FeverBuff.FeverMode)
			{
				// 수집
				if (FeverBuffManager.State == NGameObject.NObject.NField.FeverBuffManager.EState.Amass)
				{
					if (Static.Entity.User.FeverBuff.Point < Static.Entity.User.FeverBuff.ActiveFlyweight.MaxPoint.Value)
					{
						if (FeverBuffManager.UIFeverBuffPoint != Static.Entity.User.FeverBuff.Point)
						{
							FeverBuffManager.UIFeverBuffPoint = Static.Entity.User.FeverBuff.Point;

							float amassPercent = (float)Static.Entity.User.FeverBuff.Point / (float)Static.Entity.User.FeverBuff.ActiveFlyweight.MaxPoint.Value;
							MainInterface.Control.FeverBuff.FerveBuffAmassSlider.SetValue(amassPercent);
						}
					}
					else
					{
						FeverBuffManager.State = NGameObject.NObject.NField.FeverBuffManager.EState.FeverModeUseReady;
						MainInterface.Control.FeverBuff.FerveBuffAmassState.SetActive(false);
						MainInterface.Control.FeverBuff.FerveBuffUseState.SetActive(true);
						MainInterface.Control.FeverBuff.FerveBuffModeState.SetActive(false);
					}
				}
				else if (FeverBuffManager.State == NGameObject.NObject.NField.FeverBuffManager.EState.FeverModeUseReady)
				{
				}
				else
				{
					FeverBuffManager.State = NGameObject.NObject.NField.FeverBuffManager.EState.Amass;
					MainInterface.Control.FeverBuff.FerveBuffAmassState.SetActive(true);
					MainInterface.Control.FeverBuff.FerveBuffUseState.SetActive(false);
					MainInterface.Control.FeverBuff.FerveBuffModeState.SetActive(false);

					FeverBuffManager.UIFeverBuffPoint = Static.Entity.User.FeverBuff.Point;

					float amassPercent = (float)Static.Entity.User.FeverBuff.Point / (float)Static.Entity.User.FeverBuff.ActiveFlyweight.MaxPoint.Value;
					MainInterface.Control.FeverBuff.FerveBuffAmassSlider.SetValue(amassPercent);
				}
			}
			else
			{
				// Relies on enum declaration order: any state declared before FeverModeUseEffect
				// moves into it and shows the mode panel, once.
				if ((int)FeverBuffManager.State < (int)NGameObject.NObject.NField.FeverBuffManager.EState.FeverModeUseEffect)
				{
					FeverBuffManager.State = NGameObject.NObject.NField.FeverBuffManager.EState.FeverModeUseEffect;
					MainInterface.Control.FeverBuff.FerveBuffAmassState.SetActive(false);
					MainInterface.Control.FeverBuff.FerveBuffUseState.SetActive(false);
					MainInterface.Control.FeverBuff.FerveBuffModeState.SetActive(true);
				}
				else
				{
					// TimeLength is milliseconds, converted to seconds, and the remaining time is
					// LoadStartTime + length − now. Example: 30000 ms loaded at 100 s, now 112.5
					// s, leaves 17.5 s; the text shows "17" and the slider about 0.58. At expiry
					// FeverMode is cleared, and the next frame falls into the Amass branch.
					float time = (float)(uint)Static.Entity.User.FeverBuff.ActiveFlyweight.TimeLength.Value / 1000.0f;
					float fauseLostTime = FeverBuffManager.LoadStartTime + time;
					if (Time.realtimeSinceStartup < fauseLostTime)
					{
						float leftTime = fauseLostTime - Time.realtimeSinceStartup;
						uint leftTimeUint = (uint)leftTime;
						float ratio = leftTime / time;
						ratio = (ratio > 1.0f) ? 1.0f : ratio;

						MainInterface.Control.FeverBuff.FerveBuffModeSlider.SetValue(ratio);
						MainInterface.Control.FeverBuff.FerveBuffModeTimeText.text = leftTimeUint.ToString();
					}
					else
					{
						Static.Entity.User.FeverBuff.FeverMode = false;
					}
				}
			}
		}
		#endregion


		/// <summary>
		/// Shows queued quick-equip prompts one at a time. IsChange refreshes the manager and marks
		/// the visible prompt unshown, so it is displayed again. An invalid visible prompt calls
		/// CloseQuickEquip; an unshown one waits while a quick-skill prompt is up. With nothing
		/// visible, the next prompt is popped and shown on the following frame.
		/// </summary>
		public static void MainInterfaceQuickEquip()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
			if (null == Field || null == Field.MainInterface)
				return;
			
			if (Field.QuickEquipManager.IsChange)
			{
				NFunction.QuickEquipManager.Update();
				Field.QuickEquipManager.IsChange = false;

				if( null != Field.QuickEquipManager.VisibleInfo )
				{
					Field.QuickEquipManager.VisibleInfo.IsShow = false;
				}
			}

			NGameObject.NObject.NField.QuickEquipManager.ComparedInfo ComparedInfo = Field.QuickEquipManager.VisibleInfo;
			if (null != ComparedInfo)
			{
				if (false == ComparedInfo.IsValid)
				{
					NFunction.NUI.MainInterface.CloseQuickEquip();
					return;
				}
				if (true == ComparedInfo.IsShow)
				{
					return;
				}
				if (Field.QuickSkillManager.IsShow)
				{
					return;
				}

				NFunction.NUI.MainInterface.ShowQuickEquip(ComparedInfo.Item, ComparedInfo);
				ComparedInfo.IsShow = true;
				return;
			}

			ComparedInfo = Field.QuickEquipManager.Pop();
			if (null == ComparedInfo)
				return;
			
			Field.QuickEquipManager.VisibleInfo = ComparedInfo;
		}

		/// <summary>
		/// Opens the quick-skill prompt only when no equip prompt is visible or queued and a point
		/// change is pending. IsPointChange is cleared and init runs before the IsShow and tutorial
		/// checks. So a change arriving while a prompt is shown or before the tutorial finishes
		/// does not wait for a later frame.
		/// </summary>
		private static void MainInterfaceQuickSkillSet()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
			if (null == Field || null == Field.MainInterface)
				return;

			if (null != Field.QuickEquipManager.VisibleInfo)
				return;

			if (Field.QuickEquipManager.getQueueCount() != 0)
				return;

			if (false == Field.QuickSkillManager.IsPointChange)
				return;

			Field.QuickSkillManager.IsPointChange = false;
			Field.QuickSkillManager.init();

			if (Field.QuickSkillManager.IsShow)
				return;
			if (false == Field.TutorialManager.IsFinish)
				return;
			
			NFunction.NUI.MainInterface.ShowQuickSkillSet(Field.QuickSkillManager.PointChangeLayerIdx); 
			Field.QuickSkillManager.IsShow = true;
		}

		/// <summary>
		/// Skips the combat refresh while the PC's CombatStatus HUD is locked.
		/// </summary>
		private static void UpdateCombat()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
			if (null == Field || null == Field.PC || null == Field.PC.CombatStatus)
				return;

			UIBase.NHud.CombatStatus hudScript = Field.PC.CombatStatus;
			if (hudScript.IsLock) return;

			NFunction.Combat.UpdateCombat(false, true);
		}

		/// <summary>
		/// Notify HUD updates are held back while a level-up HUD exists or level-up skill icons are
		/// still listed.
		/// </summary>
		private static void UpdateNotifyHud()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
			if( null == Field.PC 
				|| null != Field.PC.LevelUp || 0 < NGameObject.NObject.NField.NHud.LevelUp.OpenSkillIconList.Count)
				return;

			NFunction.NotifyHudManager.Update();
		}
	
		/// <summary>
		/// Both stick and direction updates run every frame once the main interface exists.
		/// </summary>
		private static void UpdateMainInterfaceController()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
			if (null == Field || null == Field.MainInterface)
				return;
			
			NFunction.NUI.MainInterface.UpdateStick();
			NFunction.NUI.MainInterface.UpdateDirectionActive();
		}
	
		/// <summary>
		/// Mirrors the facade's Withdrawal flag: it opens the popup when the flag is true and none
		/// exists, and closes it when the flag is false and one exists.
		/// </summary>
		private static void UpdateToyWithdrawalPopup()
		{
			if(false == NGameObject.NToy.Static.Instance.Facade.Withdrawal)
			{
				if(NGameObject.NObject.NStatic.Static.Instance.ToyWithdrawalPopup != null)
				{
					NGameProcess.NStatic.NFunction.ToyWithdrawalPopup.Close();
				}
			}
			else
			{
				if(NGameObject.NObject.NStatic.Static.Instance.ToyWithdrawalPopup == null)
				{
					NGameProcess.NStatic.NFunction.ToyWithdrawalPopup.Open();
				}
			}
		}

		/// <summary>
		/// Remaining buff times refresh only while the popup's control is loaded.
		/// </summary>
		private static void UpdateBuffInfoPopup()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
			if (null == Field.BuffInfoPopup || null == Field.BuffInfoPopup.Control)
				return;
			
			NFunction.BuffInfoPopup.UpdateRemainTime();
		}

		/// <summary>
		/// While LocalActive is set, it closes a visible alarm and clears the stored schedule, then
		/// returns. Otherwise it walks NotifyList: reserve entries wait, Invalid entries are queued
		/// for removal, and the focus is closed if it pointed at one of them. The first displayable
		/// entry becomes FocusInfo when nothing is focused.
		/// </summary>
		private static void UpdateMainInterfaceMaintenanceAlarm()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
			if (null == Field.MainInterface || null == Field.MainInterface.Control)
				return;

			/** 이미 점검됨?
				*/
			if (Logic.Static.Entity.GameServer.LocalActive.Active)
			{
				if (Field.MainInterface.Control.MaintenanceAlarm.gameObject.activeInHierarchy)
				{
					NFunction.NUI.MainInterface.CloseMaintenanceAlarm();

					/** 이미 반영된 점검예약 일정 지움
						*/
					Field.Maintenance.Clear();
				}
				return;
			}

			foreach (NGameObject.NObject.NField.Maintenance.Notify notify in Field.Maintenance.NotifyList)
			{
				NGameObject.NObject.NField.Maintenance.Notify.EState state =
					Field.Maintenance.GetNotifyState(notify, Time.realtimeSinceStartup);

				if (state == NGameObject.NObject.NField.Maintenance.Notify.EState.reserve)
				{
					// 아직 예약 시간이 지나지 않음
					continue;
				}

				if (state == NGameObject.NObject.NField.Maintenance.Notify.EState.Invalid)
				{
					// 표시 시간이 아님
					if (notify == Field.Maintenance.FocusInfo)
					{
						Field.Maintenance.FocusInfo = null;
						NFunction.NUI.MainInterface.CloseMaintenanceAlarm();
					}
					Field.Maintenance.RemoveNotifyList.Add(notify);
					continue;
				}

				if (null != Field.Maintenance.FocusInfo)
				{
					// 표시할 점검 정보가 있음
					continue;
				}
				
				// 표시할 점검 정보가 없음
				NFunction.NUI.MainInterface.ShowMaintenanceAlarm(notify.IsForce);
				Field.Maintenance.FocusInfo = notify;
			}

			// Removal is deferred to here because removing from NotifyList inside its own foreach
			// would make the enumerator throw.
			foreach (NGameObject.NObject.NField.Maintenance.Notify notify in Field.Maintenance.RemoveNotifyList)
			{
				Field.Maintenance.NotifyList.Remove(notify);
			}
			Field.Maintenance.RemoveNotifyList.Clear();

			// The kick-time countdown updates only while the alarm is visible.
			if (false == Field.MainInterface.Control.MaintenanceAlarm.gameObject.activeInHierarchy)
				return;

			NFunction.NUI.MainInterface.UpdateMaintenanceAlarm(Static.Entity.GameServer.LocalActive.KickTime);
		}
	
		/// <summary>
		/// Eye items and wave time refresh only while the net pyramid panel's control is loaded.
		/// </summary>
		private static void UpdateNetPyramid()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;

			if (null == Field.NetPyramidPanel || null == Field.NetPyramidPanel.Control)
				return;
			
			NFunction.NThemaDungeon.NNetPyramid.Panel.RefreshEyeItems(false);
			NFunction.NThemaDungeon.NNetPyramid.Panel.UpdateWaveRemainTime(false);
		}

		// 입장이 끊어졌다가 다시 돌아올 경우 체크
		private static void UpdateThemaDungeonUI()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;

			if (null != Field.ReconnectPopup && null != Field.ReconnectPopup.Control)
				return;

			// Runs only in ThemaDungeon worlds with no reconnect popup up. When a dungeon panel is
			// not loaded but the user state says DungeonUI without MainUI, it flips to main UI and
			// sends CN_DungeonSerialize. The flip prevents resending, though both dungeons could
			// send in one frame.
			var type = Static.Entity.User.Property.World.Flyweight.Emigrater.eType;
			if (type != Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.ThemaDungeon)
				return;

			var user = Static.Entity.User;

			if (null == Field.NetPyramidPanel || null == Field.NetPyramidPanel.Control)
			{
				if (user.ThemaDungeon.NetPyramid.DungeonUI && (false == user.ThemaDungeon.NetPyramid.MainUI))
				{
					user.ThemaDungeon.NetPyramid.DungeonUI = false;
					user.ThemaDungeon.NetPyramid.MainUI = true;

					Logic.NPerform.NGame.NThemaDungeon.CN_DungeonSerialize.Send();
				}
			}

			if (null == Field.QuestDungeonPanel || null == Field.QuestDungeonPanel.Control)
			{
				if (user.ThemaDungeon.QuestDungeon.DungeonUI && (false == user.ThemaDungeon.QuestDungeon.MainUI))
				{
					user.ThemaDungeon.QuestDungeon.DungeonUI = false;
					user.ThemaDungeon.QuestDungeon.MainUI = true;

					Logic.NPerform.NGame.NThemaDungeon.CN_DungeonSerialize.Send();
				}
			}
		}
	
		/// <summary>
		/// Remaining time and help messages update only while the quest dungeon panel's control is
		/// loaded.
		/// </summary>
		private static void UpdateQuestDungeon()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
			if (null == Field.QuestDungeonPanel || null == Field.QuestDungeonPanel.Control)
				return;
			
			NFunction.NThemaDungeon.NQuestDungeon.Panel.UpdateRemainTime(false);
			NFunction.NThemaDungeon.NQuestDungeon.Panel.UpdateShowDialogHelpMsg();
		}
	
		/// <summary>
		/// The daily dungeon's reset time is refreshed with server local time while its control is
		/// loaded.
		/// </summary>
		private static void UpdateDailyDungeon()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
			if (null == Field.DailyDungeon || null == Field.DailyDungeon.Control)
				return;

			var now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			NFunction.NThemaDungeon.NDailyDungeon.DailyDungeon.UpdateInitTime( now );
		}

		/// <summary>
		/// Runs only when the panel is loaded and IsEnableTimer is set; the timer is then set to
		/// the user's daily dungeon EndTime.
		/// </summary>
		private static void UpdateDailyDungeonPanelTimer()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;

			if (null == Field.DailyDungeonPanel || null == Field.DailyDungeonPanel.Control)
				return;

			if( false == Field.DailyDungeonPanel.IsEnableTimer )
				return;

			var CloseTime = Logic.Static.Entity.User.ThemaDungeon.DailyDungeon.EndTime;
			NFunction.NThemaDungeon.NDailyDungeon.Panel.SetTimer( CloseTime );
		}
		
		/// <summary>
		/// Counts the revive popup down by one on each tick, once the elapsed span's Seconds
		/// component reaches 1. At zero with no revives left, it sends a respawn at the PC's
		/// terrain and truncated x, closes the timer and unloads the popup. Otherwise it sends
		/// QA_Revive with whether the check icon is active. SendPacket blocks further ticks after
		/// either send.
		/// </summary>
		public static void ExpeditionReviveLimitPopup()
		{
			NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
			if( null == Field.ExpeditionReviveLimitPopup || null == Field.ExpeditionReviveLimitPopup.Control )
				return;
			
			NGameObject.NControl.ExpeditionReviveLimitPopup Control = Field.ExpeditionReviveLimitPopup.Control;
			if( true == Control.SendPacket )
				return;
			
			DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			TimeSpan ts = now - Control.LastUpdateTime;
			if( 1 > ts.Seconds )
				return;
			
			Control.LastUpdateTime = now;
			
			// 부활 카운트다운 갱신
			Control.Countdown--;
			Control.CountDown.SetText(Control.Countdown.ToString() );
			
			if (0 != Control.Countdown)
				return;		

			// 부활 횟수 0회
			if( 0 == Logic.Static.Entity.User.Expedition.ReviveLimit.RemainCount )
			{
				Control.SendPacket							= true;
				NGameObject.NObject.NField.Agent pc			= NGameObject.NObject.Static.Instance.Field.PC;
				Logic.NPerform.NGame.NWorld.CQ_Respawn.Send(pc.ActionNew.Walker.Terrain.Index, (int)pc.ActionNew.Walker.Absolute.x, pc.ActionNew.BaseDirection, false ); 
				
				Field.MainInterface.Control.ExpeditionTimer.Close();		
				NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ExpeditionReviveLimitPopup>.Unload(Field.ExpeditionReviveLimitPopup);				
				Field.ExpeditionReviveLimitPopup = null;
				
				return;
			}
			
			// 아이콘을 사용하는 경우 처리
			bool ActiveFlag = Control.CheckIconObject.activeInHierarchy;
			Control.SendPacket = true;
			Logic.NPerform.NGame.NExpedition.QA_Revive.Send(ActiveFlag);
		}

		/// <summary>
		/// Slots refresh only while the main interface is loaded and the buff panel reports itself
		/// active.
		/// </summary>
		public static void MainInterfaceBuffPanel()
		{
			var Field			= NGameObject.NObject.Static.Instance.Field;
			if (null == Field.MainInterface || null == Field.MainInterface.Control)
				return;
			bool IfActivePanel = NFunction.NUI.NMainInterface.BuffPanel.IsActivePanel();
			if (false == IfActivePanel)
				return;
			NFunction.NUI.NMainInterface.BuffPanel.UpdateSlotAll();
		}

		/// <summary>
		/// Runs each updater in this fixed order, then the general refreshes: experience bar,
		/// device status, hot time, side panel marks and menu marks. The quick-equip step must come
		/// before the quick-skill step, since the latter checks VisibleInfo and the queue that
		/// quick-equip changes.
		/// </summary>
		public static void Update()
		{
			BuffDeckUpdate();
			MaininterfaceMenuUpdate();
			MaininterfaceUpdate();
			WarpGuideUpdate();
			BeautyShopRandomEffectUpdate();
			CashShopPreviewVehicleUpdate();
			NavigationNotifyUpdate();
			ExpeditionNotifyUpdate();
			FeverBuffUpdate();
			MainInterfaceQuickEquip();
			MainInterfaceQuickSkillSet();
			UpdateCombat();
			UpdateNotifyHud();	// 콤보의 시작과 끝 위치 간 연산이 프레임 단위...
								// 각각의 타이밍이 달라 오차가 심하므로 문제가 어느 정도 해결될 때까지 Update에서 처리함
			UpdateMainInterfaceController();
			UpdateToyWithdrawalPopup();
			UpdateBuffInfoPopup();
			UpdateMainInterfaceMaintenanceAlarm();
			UpdateNetPyramid();
			UpdateQuestDungeon();
			UpdateThemaDungeonUI();
			UpdateDailyDungeon();
			UpdateDailyDungeonPanelTimer();
			ExpeditionReviveLimitPopup();
			MainInterfaceBuffPanel();

			NFunction.NUI.MainInterface.UpdateExpBarSize();		// 현재 경험치 바 길이 계산

			NFunction.NUI.NMainInterface.DeviceStatus.Update();     // Device Status Layout update
			NFunction.NUI.NMainInterface.HotTimePanel.Update();     // Hot Time Layout update
			NFunction.NUI.NMainInterface.SidePanelContainer.UpdateNewMark();	// SidePanel NewMark
			NFunction.NUI.Menu.Update();							// Menu NewMark
		}
	}
}
