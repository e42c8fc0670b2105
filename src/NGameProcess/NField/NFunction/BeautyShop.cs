/*
 * Runs the field UI for a beauty shop: the main shop window, an entry popup, a buy popup, one
 * shared popup object that shows fail, confirm, random and success panels, and a random-result
 * effect. Each screen follows one pattern. Open returns early if its slot on the Field singleton
 * is already filled, starts a Loader load with a completion callback, and stores its inputs on the
 * returned object. The callback passes the asset to Field.LoadCompleteUI, then wires handlers and
 * fills texts. Close unloads and clears the slot. Per-category list, label, cost and restore logic
 * comes from an IType strategy, and every price display switches on GetSpendType.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using NGameObject.NObject;
using NGameObject.NObject.NStatic;
using NGameObject.NResource;

using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;

using NGameProcess.NField.NFunction.NStrategy.NBeautyShop;

using NGameProcess.NField.NFunction.NResource.NUI;



namespace NGameProcess.NField.NFunction
{
	public static class BeautyShop
	{
		/// <summary>
		/// Sends the entry request with the target place's Index value. It reads or writes no Field
		/// state.
		/// </summary>
		public static void EnterBeautyShop(Logic.NTable.NFlyweight.NWorld.Place.Flyweight toPlace)
		{
			Logic.NPerform.NGame.NUser.QA_EnterBeautyShop.Send(toPlace.Index.Value);
		}

		/// <summary>
		/// Stores the NPC and shop flyweights on the new BeautyShop object. The typed LoadComplete
		/// reads both, so they must be in place before that callback runs.
		/// </summary>
		public static void Open(Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight npcFlyweight, Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight flyweight)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			// Only one shop window can exist. A second Open while one is loaded is ignored, and
			// the new flyweights are dropped.
			if (field.BeautyShop != null)
			{
				return;
			}

			// The assignment comes first so that the completion callback, which asserts that its
			// argument equals field.BeautyShop, finds the slot already filled.
			field.BeautyShop = Loader<NGameObject.NObject.NField.NControl.BeautyShop>.Load(LoadComplete);

			field.BeautyShop.FocusNPC = npcFlyweight;
			field.BeautyShop.FocusBeautyShop = flyweight;
		}

		/// <summary>
		/// Does nothing when no shop is loaded, so it can be called more than once.
		/// </summary>
		public static void Close()
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.BeautyShop == null)
			{
				return;
			}

			// The slot is cleared after unloading so that the null check in Open lets the shop be
			// opened again.
			Loader<NGameObject.NObject.NField.NControl.BeautyShop>.Unload(field.BeautyShop);
			field.BeautyShop = null;
		}

		/// <summary>
		/// Assumes the shop is loaded, since it dereferences field.BeautyShop. The stored
		/// FocusDrawData and the on-screen UserCreature are kept in step by updating both here.
		/// </summary>
		public static void RefreshDummyPC(CharacterDrawData drawData)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			field.BeautyShop.FocusDrawData = drawData;

			NGameProcess.NCreature.Character.UpdateCreatureResource(field.BeautyShop.UserCreature, drawData, false);
		}

		/// <summary>
		/// Rebuilds the item list by handing the focused shop flyweight to its IType strategy.
		/// Which list appears depends entirely on the strategy.
		/// </summary>
		public static void RefreshList()
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			// Type.Value holds the strategy object itself and is cast to IType. A value that does
			// not implement IType throws InvalidCastException here.
			IType type = (IType)field.BeautyShop.FocusBeautyShop.Type.Value;
			type.SetList(field.BeautyShop.FocusBeautyShop);
		}

		/// <summary>
		/// Marks the item whose dictionary key equals order as selected and every other non-owned
		/// item as not selected. For example, with keys 1 to 5, key 2 owned and order 3: items 1, 4
		/// and 5 become NoneSelect, 3 becomes Select, and 2 is left untouched. If no key matches,
		/// SelectItem keeps its previous value, but the item name label is still updated.
		/// </summary>
		public static void SelectListItem(int order)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			foreach (KeyValuePair<int, NGameObject.NObject.NField.NControl.BeautyShop.Item> iter in field.BeautyShop.DicItem)
			{
				NGameObject.NObject.NField.NControl.BeautyShop.Item item = iter.Value;

				// Owned items keep whatever display state they already have and can never become
				// SelectItem.
				if (item.IsOwn)
				{
					continue;
				}

				int key = iter.Key;
				if (key != order)
				{
					item.listItem.SetType(NGameObject.NControl.NBeautyShop.ListItem.EType.NoneSelect);
				}
				else
				{
					item.listItem.SetType(NGameObject.NControl.NBeautyShop.ListItem.EType.Select);
					// SelectItem is what later steps read as the current choice. It is set only on
					// a key match.
					field.BeautyShop.SelectItem = item;

					ClientLogic.Table.NFlyweight.NBeautyShop.BeautyShop.Flyweight beautyShopFlyweight = (ClientLogic.Table.NFlyweight.NBeautyShop.BeautyShop.Flyweight)field.BeautyShop.FocusBeautyShop.pair;

					// Picks a random line from the Talk table on each selection, so repeated
					// clicks can show different NPC lines.
					string talk = GetNpcTalk(beautyShopFlyweight.NpcTalk.Talk.Flyweight);
					field.BeautyShop.Control.NpcTalk.SetText(talk, false);
				}
			}

			{
				// Runs after the loop, so the name label follows order even when no list item
				// matched it.
				IType type = (IType)field.BeautyShop.FocusBeautyShop.Type.Value;
				string text = type.GetLanguageName(field.BeautyShop.FocusBeautyShop, order);
				field.BeautyShop.Control.ItemName.SetText(text, false);
			}
		}

		/// <summary>
		/// Puts the preview back to the appearance captured when the shop loaded. It then clears
		/// the selection, shows a basic NPC line and lets the strategy reset its own state. It
		/// assumes the shop is loaded.
		/// </summary>
		public static void Restore()
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			{
				// Only these six appearance fields are copied back. Job, gender, suit parts and
				// other fields of FocusDrawData keep their current values.
				field.BeautyShop.FocusDrawData.BodyFlyweight   = field.BeautyShop.DefaultDrawData.BodyFlyweight;
				field.BeautyShop.FocusDrawData.EarFlyweight    = field.BeautyShop.DefaultDrawData.EarFlyweight;
				field.BeautyShop.FocusDrawData.FaceFlyweight   = field.BeautyShop.DefaultDrawData.FaceFlyweight;
				field.BeautyShop.FocusDrawData.HairColorFlyweight  = field.BeautyShop.DefaultDrawData.HairColorFlyweight;
				field.BeautyShop.FocusDrawData.HairFlyweight   = field.BeautyShop.DefaultDrawData.HairFlyweight;
				field.BeautyShop.FocusDrawData.LensColorFlyweight  = field.BeautyShop.DefaultDrawData.LensColorFlyweight;

				// Pushes the restored data onto the preview creature so the screen matches
				// FocusDrawData.
				RefreshDummyPC(field.BeautyShop.FocusDrawData);
			}

			// Clears the selection after the appearance reset, so no list item still shows as
			// selected once the preview is back to default.
			DeselectAllListItem();

			{
				ClientLogic.Table.NFlyweight.NBeautyShop.BeautyShop.Flyweight beautyShopFlyweight = (ClientLogic.Table.NFlyweight.NBeautyShop.BeautyShop.Flyweight)field.BeautyShop.FocusBeautyShop.pair;

				// Uses the Basic talk table rather than the Talk table that SelectListItem uses.
				string talk = GetNpcTalk(beautyShopFlyweight.NpcTalk.Basic.Flyweight);
				field.BeautyShop.Control.NpcTalk.SetText(talk, false);
			}

			{
				IType type = (IType)field.BeautyShop.FocusBeautyShop.Type.Value;
				// Called last, after the shared preview and selection are reset.
				type.Restore();
			}
		}

		/// <summary>
		/// Sets every non-owned item to NoneSelect. Owned items are skipped, as in SelectListItem.
		/// </summary>
		public static void DeselectAllListItem()
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			foreach (KeyValuePair<int, NGameObject.NObject.NField.NControl.BeautyShop.Item> iter in field.BeautyShop.DicItem)
			{
				NGameObject.NObject.NField.NControl.BeautyShop.Item item = iter.Value;

				if (item.IsOwn)
				{
					continue;
				}

				item.listItem.SetType(NGameObject.NControl.NBeautyShop.ListItem.EType.NoneSelect);
			}

			// Null means no current choice. Anything reading SelectItem after this sees nothing
			// selected.
			field.BeautyShop.SelectItem = null;
		}

		/// <summary>
		/// Decides payment in a fixed priority order. A coupon wins when one is configured and
		/// Common.GetPriorityPeriodItem finds one for it. Otherwise UseCommonCost chooses the flat
		/// cost, and the fallback is a per-item cost. Example: a shop with a coupon that the lookup
		/// cannot find and UseCommonCost true yields CommonCrystal. NONE is never returned.
		/// </summary>
		public static ESpendType GetSpendType(Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight flyweight)
		{
			// 뷰티샵 이용권 아이템에 의한 구매(이용권을 사용함)
			if (flyweight.Coupon != null &&
				Common.GetPriorityPeriodItem(flyweight.Coupon) != null)
			{
				return ESpendType.Coupon;
			}

			// 상점 정책에 의한 구매(상관션의 정액제)
			if (flyweight.UseCommonCost.Value == true)
			{
				return ESpendType.CommonCrystal;
			}
			 
			// 개별 비용(변경할 종류별 모델의 비용)
			return ESpendType.IndividualCrystal;
		}

		/// <summary>
		/// Builds the shop window once its asset is loaded. The steps run in this order: wire
		/// buttons, title, two appearance snapshots, preview and NPC creatures, NPC name and
		/// greeting, background, price area, then the strategy list. The strategy is initialized
		/// last because it works on the list inside an already built window.
		/// </summary>
		private static void LoadComplete(NGameObject.NObject.NField.NControl.BeautyShop objectControl)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			// The loaded object must be the one stored in the slot. This catches a callback that
			// belongs to a load that has since been replaced.
			Swift.Infra.Trace.Assert(objectControl == field.BeautyShop);

			// Each button gets its own handler instance from the NBeautyShop handler namespace.
			field.BeautyShop.Control.RestoreButton.Handler = new NGameProcess.NField.NHandler.NControl.NBeautyShop.Restore();
			field.BeautyShop.Control.NpcTouchButton.Handler = new NGameProcess.NField.NHandler.NControl.NBeautyShop.TouchNpc();
			field.BeautyShop.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NBeautyShop.Close();
			field.BeautyShop.Control.BuyButton.Handler = new NGameProcess.NField.NHandler.NControl.NBeautyShop.Buy();
			field.BeautyShop.Control.Enable(true);

			{
				string languageCode = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(field.BeautyShop.FocusBeautyShop.NameLanguage.Value);
				field.BeautyShop.Control.TitleDouble.SetText(languageCode, false);
			}

			// 기본 모습 정보
			CharacterDrawData defaultDrawData = CreateShownDrawData();
			// Default and Focus come from two separate CreateShownDrawData calls, so they are
			// distinct objects. Restore copies Default into Focus, which only works while they are
			// not the same instance.
			field.BeautyShop.DefaultDrawData = defaultDrawData;

			// 변경 모습 정보
			CharacterDrawData focusDrawData = CreateShownDrawData();
			// FocusDrawData is the working copy that selections modify and that the preview shows.
			field.BeautyShop.FocusDrawData = focusDrawData;
			
			ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight npcFlyweight = (ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight)field.BeautyShop.FocusNPC.pair;

			// The preview is built from focusDrawData, the same object stored in FocusDrawData, so
			// later updates through RefreshDummyPC act on what is displayed.
			field.BeautyShop.UserCreature = CreateDummyPC(focusDrawData, field.BeautyShop.Control.PCAttachPoint.Sprite.transform, field.BeautyShop.Control.PCAttachPoint.Sprite);
			// The NPC is drawn at 1.2 times its size on X and Y, and Z is left at 1.
			field.BeautyShop.NpcCreature = AttachNpcOnUI(field.BeautyShop.FocusNPC, field.BeautyShop.Control.NpcAttachPoint.transform, field.BeautyShop.Control.NpcAttachPoint.Sprite, new Vector3(1.2f, 1.2f, 1.0f));

			{
				string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(npcFlyweight.Language);
				field.BeautyShop.Control.NpcName.SetText(text, false);
			}

			ClientLogic.Table.NFlyweight.NBeautyShop.BeautyShop.Flyweight beautyShopFlyweight = (ClientLogic.Table.NFlyweight.NBeautyShop.BeautyShop.Flyweight)field.BeautyShop.FocusBeautyShop.pair;

			{
				string talk = GetNpcTalk(beautyShopFlyweight.NpcTalk.Basic.Flyweight);
				field.BeautyShop.Control.NpcTalk.SetText(talk, false);
			}

			// The background sprite name comes from the client-side pair of the shop flyweight.
			field.BeautyShop.Control.Background.SetSprite(beautyShopFlyweight.Background.Value, false);

			// The price area depends on the spend type. Coupon shows the coupon icon with a cost
			// of "1". CommonCrystal shows the crystal icon and the flat CommonCost.
			// IndividualCrystal only sets the buy button state, and the cost label is not written
			// here.
			ESpendType spendType = GetSpendType(field.BeautyShop.FocusBeautyShop);
			switch (spendType)
			{
			case ESpendType.Coupon:
				{
					// The icon comes from the client-side pair of the coupon item.
					var item = (ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight)field.BeautyShop.FocusBeautyShop.Coupon.pair;

					field.BeautyShop.Control.BuyButton.SetState(false, true);
					field.BeautyShop.Control.Crystal.Disable();
					field.BeautyShop.Control.Coupon.Enable();
					field.BeautyShop.Control.Coupon.SetSprite(item.IconName, true);
					// A coupon purchase always costs exactly one coupon.
					field.BeautyShop.Control.Cost.SetText("1", false);
				}
				break;

			case ESpendType.CommonCrystal:
				{
					field.BeautyShop.Control.BuyButton.SetState(false, true);
					field.BeautyShop.Control.Crystal.Enable();
					field.BeautyShop.Control.Coupon.Disable();
					field.BeautyShop.Control.Cost.SetText(field.BeautyShop.FocusBeautyShop.CommonCost.Value.ToString(), false);
				}
				break;

			case ESpendType.IndividualCrystal:
				{
					field.BeautyShop.Control.BuyButton.SetState(true, true);
				}
				break;
			}

			{
				IType type = (IType)field.BeautyShop.FocusBeautyShop.Type.Value;

				// Initialize runs before SetList, so the list is built against freshly initialized
				// strategy state.
				type.Initialize();
				type.SetList(field.BeautyShop.FocusBeautyShop);
			}
		}

		/// <summary>
		/// Loader callback overload. Field.LoadCompleteUI handles the raw asset first, then the
		/// typed overload builds the window, and fonts are applied last so they cover the texts
		/// just set.
		/// </summary>
		private static void LoadComplete(UnityEngine.Object obj, IContext context)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			field.LoadCompleteUI(obj, context);
			LoadComplete(field.BeautyShop);
			NGameProcess.NField.NHandler.NControl.Common.SetFont(field.BeautyShop.Control);
		}

		/// <summary>
		/// Produces draw data for the user's current look minus accessories, equipment and props.
		/// Shop previews therefore show only the body and customization parts. Each call returns a
		/// new object.
		/// </summary>
		public static CharacterDrawData CreateShownDrawData()
		{
			// 비비드가 현재 입고(조합, 유니크)있는 의상을 그대로 착용시켜 실루엣을 구한다. 
			// 타일(탭 조각)을 착용시키려면 이 드로우데이터를 구한 이후에 변경하면 된다.
			var drawData = new CharacterDrawData();
			// Fills the data from the logged-in user entity, including the DicSuit part map that
			// is filtered below.
			NGameProcess.NStatic.NFunction.CharacterDrawData.Update(drawData, Logic.Static.Entity.User);

			// 뷰티샵에서 보여줄 필요가 없는 파츠들은 빼서,
			// UI에 보여줄 캐릭터에서는 착용하지 않은 걸로 하도록 한다.
			var removeParts = new List<Logic.NTable.NFlyweight.NItem.Parts.Flyweight>();
			// Matching parts are first gathered into a list and removed afterwards. Removing keys
			// from a Dictionary while enumerating it throws InvalidOperationException.
			foreach (var iter in drawData.DicSuit)
			{
				Logic.NTable.NFlyweight.NItem.Parts.Flyweight parts = iter.Key;
				string partsCode = parts.Code.Value;
				// The match is on the exact, case-sensitive Code string. Any part code not listed
				// stays in the preview.
				switch (partsCode)
				{
				case "Cap":
				case "Cap_Cash":
				case "EarAcc":
				case "Medal":
				case "Vehicle":
				case "Forehead":
				case "EyeAcc":
				case "EarAcc_Cash":
				case "Forehead_Cash":
				case "EyeAcc_Cash":
				case "Title":
				case "Chair":
				case "Effect":
				case "Ring":
				case "Ring_Cash":
				case "Pendant":
				case "Weapon":
				case "Weapon_Cash":
					{
						removeParts.Add(parts);
					}
					break;

				default:
					break;
				}
			}

			// Removes the collected keys once the enumeration has finished.
			foreach (Logic.NTable.NFlyweight.NItem.Parts.Flyweight iter in removeParts)
			{
				drawData.DicSuit.Remove(iter);
			}

			return drawData;
		}

		// EnterPopup Creature와 같은 코드
		public static Creature AttachNpcOnUI(Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight flyweight, Transform parent, UISprite attachSprite, Vector3 scale)
		{
			// Casts to the client-side pair and passes a fixed true where the entry popup passes
			// the agent's look direction, so NPCs attached through this method always use that
			// setting.
			ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight binaryFlyweight = (ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight)flyweight.pair;
			return Common.AttachNpcOnUI(binaryFlyweight, true, parent.gameObject, attachSprite.gameObject, scale);
		}

		/// <summary>
		/// Checks the battler flag before touching the agent. The overload repeats the check, so
		/// callers going straight to the overload are covered as well.
		/// </summary>
		public static void OpenEnterPopup(NGameObject.NObject.NField.Agent agent)
		{
			if (Logic.Static.Entity.User.Property.Battler.IsEnable == false)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
				return;
			}

			OpenEnterPopup(agent.LogicAgent.Property.Dummy.Flyweight, agent.ActionNew.LookDirection);
		}

		/// <summary>
		/// Refuses with the CannotUseAutoMove system message when the user's battler is not
		/// enabled. Otherwise it loads the entry popup once and stores the NPC and its facing for
		/// the callback.
		/// </summary>
		public static void OpenEnterPopup(Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight, bool lookDirection)
		{
			if (Logic.Static.Entity.User.Property.Battler.IsEnable == false)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
				return;
			}


			Field field = NGameObject.NObject.Static.Instance.Field;
			// A second request while the popup exists is ignored, and its dummy and direction are
			// dropped.
			if (field.BeautyShopEnterPopup != null)
			{
				return;
			}
			field.BeautyShopEnterPopup =
				Loader<BeautyShopEnterPopup>.Load(LoadCompleteEnterPopup);

			field.BeautyShopEnterPopup.DummyFlyweight = dummyFlyweight;
			field.BeautyShopEnterPopup.LookDirection = lookDirection;
		}

		public static void CloseEnterPopup()
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.BeautyShopEnterPopup == null)
			{
				return;
			}

			Loader<BeautyShopEnterPopup>.Unload(field.BeautyShopEnterPopup);
			field.BeautyShopEnterPopup = null;
		}

		/// <summary>
		/// Wires Confirm, Cancel and Close, attaches the NPC facing the stored direction, and fills
		/// the description from the NPC's BeautyShopGate data and the NPC name. The window is
		/// enabled only after all content is set.
		/// </summary>
		private static void LoadCompleteEnterPopup(BeautyShopEnterPopup objectControl)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.BeautyShopEnterPopup);

			var control = field.BeautyShopEnterPopup.Control;
			control.ConfirmButton.Handler = new NHandler.NControl.NBeautyShopEnterPopup.Confirm();
			control.CancelButton.Handler = new NHandler.NControl.NBeautyShopEnterPopup.Cancel();
			control.CloseButton.Handler = new NHandler.NControl.NBeautyShopEnterPopup.Close();

			Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight = field.BeautyShopEnterPopup.DummyFlyweight;
			var data = (ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight)dummyFlyweight.pair;
			var lookDirection = field.BeautyShopEnterPopup.LookDirection;

			// This Common overload takes the attach point and background objects directly and gets
			// no scale, unlike AttachNpcOnUI in this class.
			Common.AttachNpcOnUI(data, lookDirection, control.NPCAttachPoint, control.BackgroundObject);
			{
				string language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(dummyFlyweight.Npc.BeautyShopGate.EnterPopupDesc);
				control.Desc.SetText(language, false);
			}
			{
				string language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(data.Language);
				control.NPCName.SetText(language, false);
			}

			control.Enable(true);
		}

		/// <summary>
		/// Same loader pattern as the shop window: the UI load comes first, then the content, then
		/// the fonts.
		/// </summary>
		private static void LoadCompleteEnterPopup(UnityEngine.Object obj, IContext context)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			field.LoadCompleteUI(obj, context);
			LoadCompleteEnterPopup(field.BeautyShopEnterPopup);
			NHandler.NControl.Common.SetFont(field.BeautyShopEnterPopup.Control);
		}

		/// <summary>
		/// Stores the shop, the chosen order and the gender flag for the callback. The callback
		/// also reads field.BeautyShop, so the shop window must still be loaded when it runs.
		/// </summary>
		public static void OpenBuyPopup(Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight flyweight, int selectOrder, bool isMale)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.BeautyShopBuyPopup != null)
			{
				return;
			}
			field.BeautyShopBuyPopup =
				Loader<BeautyShopBuyPopup>.Load(LoadCompleteBuyPopup);

			field.BeautyShopBuyPopup.FocusBeautyShop = flyweight;
			field.BeautyShopBuyPopup.SelectOrder = selectOrder;
			field.BeautyShopBuyPopup.IsMale = isMale;
		}

		public static void CloseBuyPopup()
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.BeautyShopBuyPopup == null)
			{
				return;
			}

			Loader<BeautyShopBuyPopup>.Unload(field.BeautyShopBuyPopup);
			field.BeautyShopBuyPopup = null;
		}

		/// <summary>
		/// Fills the buy popup with the title, a before preview, an after preview or a random
		/// placeholder, and the balance lines. Before, price and after are computed in the
		/// payment's own unit: coupon count or crystal cash.
		/// </summary>
		private static void LoadCompleteBuyPopup(BeautyShopBuyPopup objectControl)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.BeautyShopBuyPopup);

			var control = field.BeautyShopBuyPopup.Control;
			control.CloseButton.Handler = new NHandler.NControl.NBeautyShopBuyPopup.Close();
			control.BuyButton.Handler = new NHandler.NControl.NBeautyShopBuyPopup.Buy();

			{
				string languageCode = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(field.BeautyShopBuyPopup.FocusBeautyShop.NameLanguage.Value);
				field.BeautyShopBuyPopup.Control.Title.SetText(languageCode, false);
			}

			control.Enable(true);

			// before
			{
				// The before view reuses the shared DefaultDrawData instance. Setting PrevData to
				// null here changes that stored snapshot for every later reader too.
				CharacterDrawData drawData = field.BeautyShop.DefaultDrawData;
				drawData.PrevData = null;
				CreateDummyPC(drawData, control.BeforeAttachPoint.Sprite.transform, control.BeforeAttachPoint.Sprite);
			}

			// after
			if (field.BeautyShopBuyPopup.FocusBeautyShop.UseRandom.Value == true)
			{
				// For a random shop the result is unknown, so a placeholder replaces the after
				// preview.
				field.BeautyShopBuyPopup.Control.RandomAfter.SetActive(true);
				field.BeautyShopBuyPopup.Control.AfterAttachPoint.gameObject.SetActive(false);
				field.BeautyShopBuyPopup.Control.BuyButton.SetState(true, true);
			}
			else
			{
				// The after view starts from a fresh filtered snapshot of the user. It then takes
				// job, gender and the six customization fields from FocusDrawData, so it shows the
				// selection without changing the shop's own data.
				CharacterDrawData drawData = CreateShownDrawData();
				drawData.JobFlyweight = field.BeautyShop.FocusDrawData.JobFlyweight;
				drawData.GenderFlyweight = field.BeautyShop.FocusDrawData.GenderFlyweight;
				drawData.BodyFlyweight = field.BeautyShop.FocusDrawData.BodyFlyweight;
				drawData.EarFlyweight = field.BeautyShop.FocusDrawData.EarFlyweight;
				drawData.FaceFlyweight = field.BeautyShop.FocusDrawData.FaceFlyweight;
				drawData.HairColorFlyweight = field.BeautyShop.FocusDrawData.HairColorFlyweight;
				drawData.HairFlyweight = field.BeautyShop.FocusDrawData.HairFlyweight;
				drawData.LensColorFlyweight = field.BeautyShop.FocusDrawData.LensColorFlyweight;

				CreateDummyPC(drawData, control.AfterAttachPoint.Sprite.transform, control.AfterAttachPoint.Sprite);
			}

			// price
			control.PriceCrystal.Disable();
			// All six icons are turned off first, and the spend-type branch below re-enables
			// exactly one set, either coupons or crystals.
			control.BeforeCrystal.Disable();
			control.AfterCrystal.Disable();
			control.PriceCoupon.Disable();
			control.BeforeCoupon.Disable();
			control.AfterCoupon.Disable();

			// The balance is a long and the price an int. The after amount is computed in long so
			// the subtraction cannot overflow int.
			long accountAmount = 0;
			int selectMoneyAmount = 0;

			ESpendType spendType = GetSpendType(field.BeautyShopBuyPopup.FocusBeautyShop);
			switch (spendType)
			{
			case ESpendType.Coupon:
				{
					Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight focusItem = field.BeautyShopBuyPopup.FocusBeautyShop.Coupon;

					// 이용가능한 전체 수량
					accountAmount = (long)Common.GetPeriodItemStackCount(focusItem);
					// For coupons the balance is the usable stack count of the coupon item, and
					// the price is one.
					selectMoneyAmount = 1;

					control.PriceCoupon.Enable();
					control.BeforeCoupon.Enable();
					control.AfterCoupon.Enable();

					var staticItem = (ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight)field.BeautyShopBuyPopup.FocusBeautyShop.Coupon.pair;

					control.PriceCoupon.SetSprite(staticItem.IconName, true);
					control.BeforeCoupon.SetSprite(staticItem.IconName, true);
					control.AfterCoupon.SetSprite(staticItem.IconName, true);

					{
						string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(staticItem.Language);
						string desc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_BeautyShopBuyPopup_Description_Coupon");
						// The localized template receives the coupon's item name as its first
						// argument.
						string description = string.Format(desc, itemName);
						control.Description.SetText(description, false);
					}
				}
				break;

			case ESpendType.CommonCrystal:
				{
					// Crystal payments measure the balance against the account's Cash.
					accountAmount = Logic.Static.Entity.Account.Cash;
					selectMoneyAmount = field.BeautyShop.FocusBeautyShop.CommonCost.Value;

					control.PriceCrystal.Enable();
					control.BeforeCrystal.Enable();
					control.AfterCrystal.Enable();

					{
						string desc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_BeautyShopBuyPopup_Description_Crystal");
						string description = desc;
						control.Description.SetText(description, false);
					}
				}
				break;

			case ESpendType.IndividualCrystal:
				{
					accountAmount = Logic.Static.Entity.Account.Cash;
					{
						IType type = (IType)field.BeautyShop.FocusBeautyShop.Type.Value;
						// The per-item price comes from the strategy for the order chosen when the
						// popup was opened.
						selectMoneyAmount = type.GetIndividualCost(field.BeautyShopBuyPopup.FocusBeautyShop, field.BeautyShopBuyPopup.SelectOrder);
					}

					control.PriceCrystal.Enable();
					control.BeforeCrystal.Enable();
					control.AfterCrystal.Enable();

					{
						string desc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_BeautyShopBuyPopup_Description_Crystal");
						string description = desc;
						control.Description.SetText(description, false);
					}
				}
				break;
			}

			// Example: a balance of 50 and a price of 80 give -30, which is shown in the alert
			// color as "-30". A balance of 100 gives 20, shown in the basic color.
			long remainAmount = accountAmount - selectMoneyAmount;
			
			// Both amounts are cast to ulong for formatting, which assumes they are not negative.
			control.Price.SetText(Common.FormatMoneyType((ulong)selectMoneyAmount), false);
			control.Before.SetText(Common.FormatMoneyType((ulong)accountAmount), false);

			if (remainAmount < 0)
			{
				// The value is made positive and "-" is prepended by hand. Casting a negative long
				// to ulong would wrap to a huge number instead.
				remainAmount = Math.Abs(remainAmount);
				{
					control.After.SetColor(NGameObject.NControl.BeautyShopBuyPopup.COLOR_FONT_ALERT);
					control.After.SetText("-" + Common.FormatMoneyType((ulong)remainAmount), false);
				}
			}
			else
			{
				control.After.SetColor(NGameObject.NControl.BeautyShopBuyPopup.COLOR_FONT_BASIC);
				control.After.SetText(Common.FormatMoneyType((ulong)remainAmount), false);
			}
		}

		private static void LoadCompleteBuyPopup(UnityEngine.Object obj, IContext context)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			field.LoadCompleteUI(obj, context);
			LoadCompleteBuyPopup(field.BeautyShopBuyPopup);
			NHandler.NControl.Common.SetFont(field.BeautyShopBuyPopup.Control);
		}

		/// <summary>
		/// Fail, confirm, random-confirm, random-info and success all share this one
		/// BeautyShopPopup slot. Closing removes whichever of them is showing.
		/// </summary>
		public static void ClosePopup()
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.BeautyShopPopup == null)
			{
				return;
			}

			Loader<BeautyShopPopup>.Unload(field.BeautyShopPopup);
			field.BeautyShopPopup = null;
		}

		/// <summary>
		/// Because the slot is shared, this returns silently while any other variant of the popup
		/// is open, and the message is not shown.
		/// </summary>
		public static void OpenFailPopup(string title, string description)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.BeautyShopPopup != null)
			{
				return;
			}
			field.BeautyShopPopup =
				Loader<BeautyShopPopup>.Load(LoadCompleteFailPopup);

			// Title and text are kept on the object because the callback that displays them runs
			// later.
			field.BeautyShopPopup.Title = title;
			field.BeautyShopPopup.Description = description;
		}

		/// <summary>
		/// Fills the fail panel, wires Confirm and registers that button with StackBackButton
		/// before the panel is shown.
		/// </summary>
		private static void LoadCompleteFailPopup(BeautyShopPopup objectControl)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.BeautyShopPopup);

			var control = field.BeautyShopPopup.Control;
			control.FailPopup.Title.SetText(field.BeautyShopPopup.Title, false);
			control.FailPopup.Description.SetText(field.BeautyShopPopup.Description, false);
			control.FailPopup.ConfirmButton.Handler = new NHandler.NControl.NBeautyShopPopup.NFailPopup.Confirm();

			NGameObject.NControl.StackBackButton.Push(control.FailPopup.ConfirmButton);

			// The shared prefab holds every panel. Each variant activates only its own.
			control.FailPopup.gameObject.SetActive(true);
			control.Enable(true);
		}

		private static void LoadCompleteFailPopup(UnityEngine.Object obj, IContext context)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			field.LoadCompleteUI(obj, context);
			LoadCompleteFailPopup(field.BeautyShopPopup);
		}

		/// <summary>
		/// Stores the shop, order and gender for the confirm panel. It returns early when any
		/// shared-popup variant is open.
		/// </summary>
		public static void OpenConfirmPopup(Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight flyweight, int selectOrder, bool isMale)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.BeautyShopPopup != null)
			{
				return;
			}
			field.BeautyShopPopup =
				Loader<BeautyShopPopup>.Load(LoadCompleteConfirmPopup);

			field.BeautyShopPopup.FocusFlyweight = flyweight;
			field.BeautyShopPopup.SelectOrder = selectOrder;
			field.BeautyShopPopup.IsMale = isMale;
		}

		/// <summary>
		/// Builds the purchase confirmation. The description names the item through the strategy's
		/// label, and the cost line repeats the spend-type amount.
		/// </summary>
		private static void LoadCompleteConfirmPopup(BeautyShopPopup objectControl)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.BeautyShopPopup);

			var control = field.BeautyShopPopup.Control;

			{
				IType type = (IType)field.BeautyShopPopup.FocusFlyweight.Type.Value;
				string label = type.GetLabel(field.BeautyShopPopup.FocusFlyweight);

				string form = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_BeautyShopPopup_ConfirmPopup_Description");
				string desc = string.Format(form, label);
				control.ConfirmPopup.Description.SetText(desc, false);
			}

			// Both icons are cleared, and the branch below enables only the one that matches the
			// spend type.
			control.ConfirmPopup.Crystal.Disable();
			control.ConfirmPopup.Coupon.Disable();

			int spendAmount = 0;

			ESpendType spendType = GetSpendType(field.BeautyShopPopup.FocusFlyweight);
			switch (spendType)
			{
			case ESpendType.Coupon:
				{
					// The coupon icon is taken from the open shop window's flyweight rather than
					// from FocusFlyweight.
					var item = (ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight)field.BeautyShop.FocusBeautyShop.Coupon.pair;
		
					control.ConfirmPopup.Coupon.Enable();
					control.ConfirmPopup.Coupon.SetSprite(item.IconName, true);

					spendAmount = 1;
				}
				break;

			case ESpendType.CommonCrystal:
				{
					control.ConfirmPopup.Crystal.Enable();
					// This branch and the next read from field.BeautyShopBuyPopup, so they require
					// the buy popup to still be loaded when this panel builds.
					spendAmount = field.BeautyShopBuyPopup.FocusBeautyShop.CommonCost.Value;
				}
				break;
				
			case ESpendType.IndividualCrystal:
				{
					control.ConfirmPopup.Crystal.Enable();

					IType type = (IType)field.BeautyShopPopup.FocusFlyweight.Type.Value;
					spendAmount = type.GetIndividualCost(field.BeautyShopBuyPopup.FocusBeautyShop, field.BeautyShopBuyPopup.SelectOrder);
				}
				break;
			}
			
			{
				string form = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_BeautyShopPopup_ConfirmPopup_CostDescription");
				// The formatted amount fills the first placeholder of the localized cost template.
				string desc = string.Format(form, Common.FormatMoneyType((ulong)spendAmount));
				control.ConfirmPopup.CostDescription.SetText(desc, false);
			}

			control.ConfirmPopup.BuyButton.Handler = new NHandler.NControl.NBeautyShopPopup.NConfirmPopup.Buy();
			control.ConfirmPopup.CancelButton.Handler = new NHandler.NControl.NBeautyShopPopup.NConfirmPopup.Cancel();
			
			// The Cancel button, not Buy, is the one registered with StackBackButton.
			NGameObject.NControl.StackBackButton.Push(control.ConfirmPopup.CancelButton);

			control.ConfirmPopup.gameObject.SetActive(true);
			control.Enable(true);
		}

		private static void LoadCompleteConfirmPopup(UnityEngine.Object obj, IContext context)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			field.LoadCompleteUI(obj, context);
			LoadCompleteConfirmPopup(field.BeautyShopPopup);
		}

		/// <summary>
		/// 랜덤에 의한 뷰티샵 구매에서 띄우는 랜덤 선택 컨펌 팝업
		/// </summary>
		public static void OpenRandomConfirmPopup(Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight flyweight, bool isMale)
		{
			// No select order is stored, because the random purchase has no chosen item.
			Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.BeautyShopPopup != null)
			{
				return;
			}
			field.BeautyShopPopup =
				Loader<BeautyShopPopup>.Load(LoadCompleteRandomConfirmPopup);

			field.BeautyShopPopup.FocusFlyweight = flyweight;
			field.BeautyShopPopup.IsMale = isMale;
		}

		/// <summary>
		/// Same layout as the confirm panel, but it uses the random text keys and the
		/// RandomConfirmPopup panel and handlers.
		/// </summary>
		private static void LoadCompleteRandomConfirmPopup(BeautyShopPopup objectControl)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.BeautyShopPopup);

			var control = field.BeautyShopPopup.Control;

			{
				IType type = (IType)field.BeautyShopPopup.FocusFlyweight.Type.Value;
				string label = type.GetLabel(field.BeautyShopPopup.FocusFlyweight);

				string form = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_BeautyShopPopup_RandomConfirmPopup_Description");
				string desc = string.Format(form, label);
				control.RandomConfirmPopup.Description.SetText(desc, false);
			}

			control.RandomConfirmPopup.Crystal.Disable();
			control.RandomConfirmPopup.Coupon.Disable();

			int spendAmount = 0;

			ESpendType spendType = GetSpendType(field.BeautyShopPopup.FocusFlyweight);
			switch (spendType)
			{
			case ESpendType.Coupon:
				{
					var item = (ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight)field.BeautyShop.FocusBeautyShop.Coupon.pair;

					control.RandomConfirmPopup.Coupon.Enable();
					control.RandomConfirmPopup.Coupon.SetSprite(item.IconName, true);

					spendAmount = 1;
				}
				break;

			case ESpendType.CommonCrystal:
				{
					control.RandomConfirmPopup.Crystal.Enable();
					spendAmount = field.BeautyShopBuyPopup.FocusBeautyShop.CommonCost.Value;
				}
				break;

			case ESpendType.IndividualCrystal:
				{
					control.RandomConfirmPopup.Crystal.Enable();

					IType type = (IType)field.BeautyShopPopup.FocusFlyweight.Type.Value;
					// Like the confirm panel, the per-item cost here reads the order and shop from
					// the buy popup, so that popup must still be loaded.
					spendAmount = type.GetIndividualCost(field.BeautyShopBuyPopup.FocusBeautyShop, field.BeautyShopBuyPopup.SelectOrder);
				}
				break;
			}

			{
				string form = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_BeautyShopPopup_RandomConfirmPopup_CostDescription");
				string desc = string.Format(form, Common.FormatMoneyType((ulong)spendAmount));
				control.RandomConfirmPopup.CostDescription.SetText(desc, false);
			}
		
			control.RandomConfirmPopup.BuyButton.Handler = new NHandler.NControl.NBeautyShopPopup.NRandomConfirmPopup.Buy();
			control.RandomConfirmPopup.CancelButton.Handler = new NHandler.NControl.NBeautyShopPopup.NRandomConfirmPopup.Cancel();

			NGameObject.NControl.StackBackButton.Push(control.RandomConfirmPopup.CancelButton);

			control.RandomConfirmPopup.gameObject.SetActive(true);
			control.Enable(true);
		}

		private static void LoadCompleteRandomConfirmPopup(UnityEngine.Object obj, IContext context)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			field.LoadCompleteUI(obj, context);
			LoadCompleteRandomConfirmPopup(field.BeautyShopPopup);
		}

		/// <summary>
		/// 랜덤에 의한 뷰티샵 구매에서 띄우는 랜덤 정보 팝업
		/// </summary>
		public static void OpenRandomInfoPopup(Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight flyweight, bool isMale)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.BeautyShopPopup != null)
			{
				return;
			}
			field.BeautyShopPopup =
				Loader<BeautyShopPopup>.Load(LoadCompleteRandomInfoPopup);

			field.BeautyShopPopup.FocusFlyweight = flyweight;
			field.BeautyShopPopup.IsMale = isMale;
		}

		/// <summary>
		/// Only wires and registers the confirm button before showing the panel. All other content
		/// comes from the prefab as loaded.
		/// </summary>
		private static void LoadCompleteRandomInfoPopup(BeautyShopPopup objectControl)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.BeautyShopPopup);

			var control = field.BeautyShopPopup.Control;

			control.RandomInfoPopup.BuyButton.Handler = new NHandler.NControl.NBeautyShopPopup.NRandomInfoPopup.Confirm();

			NGameObject.NControl.StackBackButton.Push(control.RandomInfoPopup.BuyButton);

			control.RandomInfoPopup.gameObject.SetActive(true);
			control.Enable(true);
		}

		private static void LoadCompleteRandomInfoPopup(UnityEngine.Object obj, IContext context)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			field.LoadCompleteUI(obj, context);
			LoadCompleteRandomInfoPopup(field.BeautyShopPopup);
		}

		/// <summary>
		/// 구매 완료 팝업은 구매 비용 지불 컨펌으로 부터 팝업으로 띄우기도 하지만
		/// 랜덤 뷰티샵 구매의 경우 선택 컨펌 팝업에서 정보 팝업이 있으며
		/// 구매로 이어진다면 연출 씬을 보여줘야 하는데 && 이때는 이미 선택 컨펌 팝업 UI가 닫혀있는 상태이다.
		/// 갑자기 일반 구매할 때 처럼 팝업을 띄우는 것은 연출 자체가 꼬이는 상황이 생긴다.
		/// 1. 한번도 구매 작업이 이루어지지 않은 랜덤 구매일 때, 구매 비용 지불 컨펌에서 온 구매 완료 팝업일 경우에는 UI가 null이다. 
		/// 2. 연출 후 구매 완료 팝업의 경우, 구매로 이어져 연출 씬으로 갈 때는 UI를 열었다가 닫기 때문에 null이다.
		/// </summary>
		public static void OpenSuccessPopup()
		{
			// When the shared popup is already loaded, it is reset with Initialize and turned into
			// the success panel in place, with no reload. Otherwise a fresh load is started. Both
			// routes build the label from the same shop flyweight.
			Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.BeautyShopPopup != null)
			{
				var control = field.BeautyShopPopup.Control;
				// Resets the already loaded control before the success panel is wired on top of
				// it.
				control.Initialize();

				control.SuccessPopup.ConfirmButton.Handler = new NHandler.NControl.NBeautyShopPopup.NSuccessPopup.Confirm();

				NGameObject.NControl.StackBackButton.Push(control.SuccessPopup.ConfirmButton);

				{
					IType type = (IType)field.BeautyShop.FocusBeautyShop.Type.Value;
					string label = type.GetLabel(field.BeautyShop.FocusBeautyShop);

					string form = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_BeautyShopPopup_SuccessPopup_Description");
					string desc = string.Format(form, label);
					control.SuccessPopup.Description.SetText(desc, false);
				}

				control.SuccessPopup.gameObject.SetActive(true);
				control.Enable(true);
			}
			else
			{
				field.BeautyShopPopup =
					Loader<BeautyShopPopup>.Load(LoadCompleteSuccessPopup);

				// Copying the shop flyweight into FocusFlyweight lets the load callback build the
				// same label that the reuse branch builds.
				field.BeautyShopPopup.FocusFlyweight = field.BeautyShop.FocusBeautyShop;
			}
		}

		private static void LoadCompleteSuccessPopup(BeautyShopPopup objectControl)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.BeautyShopPopup);

			var control = field.BeautyShopPopup.Control;
			control.SuccessPopup.ConfirmButton.Handler = new NHandler.NControl.NBeautyShopPopup.NSuccessPopup.Confirm();

			NGameObject.NControl.StackBackButton.Push(control.SuccessPopup.ConfirmButton);

			{
				IType type = (IType)field.BeautyShopPopup.FocusFlyweight.Type.Value;
				string label = type.GetLabel(field.BeautyShopPopup.FocusFlyweight);

				string form = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_BeautyShopPopup_SuccessPopup_Description");
				string desc = string.Format(form, label);
				control.SuccessPopup.Description.SetText(desc, false);
			}

			control.SuccessPopup.gameObject.SetActive(true);
			control.Enable(true);
		}

		private static void LoadCompleteSuccessPopup(UnityEngine.Object obj, IContext context)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			field.LoadCompleteUI(obj, context);
			LoadCompleteSuccessPopup(field.BeautyShopPopup);
		}

		/// <summary>
		/// Stores the NPC to show in the effect. A second call while the effect is loaded is
		/// ignored.
		/// </summary>
		public static void OpenRandomEffect(Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight focusNpc)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			if (field.BeautyShopRandomEffect != null)
			{
				return;
			}

			field.BeautyShopRandomEffect =
				Loader<BeautyShopRandomEffect>.Load(LoadCompleteRandomEffect);

			field.BeautyShopRandomEffect.FocusNpc = focusNpc;
		}

		/// <summary>
		/// Unloads the effect and clears its slot so a later OpenRandomEffect can load it again.
		/// </summary>
		public static void CloseRandomEffect()
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.BeautyShopRandomEffect == null)
			{
				return;
			}

			Loader<BeautyShopRandomEffect>.Unload(field.BeautyShopRandomEffect);
			field.BeautyShopRandomEffect = null;
		}

		/// <summary>
		/// Sets up a reveal of the old and new looks. Both creatures start invisible, and the NPC
		/// is attached. Unless skipping is on, four timed animation stages are scheduled from now.
		/// When skipping is on, the result is shown at once and the success popup opens.
		/// </summary>
		private static void LoadCompleteRandomEffect(BeautyShopRandomEffect objectControl)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.BeautyShopRandomEffect);

			var control = field.BeautyShopRandomEffect.Control;

			// The control stays disabled at this point. This method never enables it.
			control.Enable(false);

			var beautyShopFlyweight = (ClientLogic.Table.NFlyweight.NBeautyShop.BeautyShop.Flyweight)field.BeautyShop.FocusBeautyShop.pair;
			// The progress line is shown only when the shop defines random NPC talk.
			if (beautyShopFlyweight.RandomNpcTalk.Null == false)
			{
				string talk = GetNpcTalk(beautyShopFlyweight.RandomNpcTalk.ProgressTalk.Flyweight);
				field.BeautyShopRandomEffect.Control.NpcTalk.SetText(talk, false);
			}

			{
				// The old look is the snapshot captured when the shop opened. PrevData is cleared
				// on that shared instance, as in the buy popup.
				CharacterDrawData drawData = field.BeautyShop.DefaultDrawData;
				drawData.PrevData = null;
				field.BeautyShopRandomEffect.UserCreature = CreateDummyPC(drawData, control.PCAttachPoint.Sprite.transform, control.PCAttachPoint.Sprite);
				field.BeautyShopRandomEffect.UserCreature.SetAlpha(0.0f);
			}

			{
				// The new look is read again from the user entity, not from FocusDrawData.
				// Comparing it with DefaultDrawData below finds what the random purchase changed.
				CharacterDrawData drawData = CreateShownDrawData();
				field.BeautyShopRandomEffect.NewUserCreature = CreateDummyPC(drawData, control.PCAttachPoint.Sprite.transform.transform, control.PCAttachPoint.Sprite);
				field.BeautyShopRandomEffect.NewUserCreature.SetAlpha(0.0f);

				// Face is checked before hair, so if both changed the face name is used. If
				// neither changed, NewCustomizeLanguageCode is left as it was.
				if (field.BeautyShop.DefaultDrawData.FaceFlyweight != drawData.FaceFlyweight)
				{
					var face = (ClientLogic.Table.NFlyweight.NCustomize.Face.BinaryFlyweight)drawData.FaceFlyweight.pair;
					field.BeautyShopRandomEffect.NewCustomizeLanguageCode = face.Language;
				}
				else if (field.BeautyShop.DefaultDrawData.HairFlyweight != drawData.HairFlyweight)
				{
					var hair = (ClientLogic.Table.NFlyweight.NCustomize.Hair.BinaryFlyweight)drawData.HairFlyweight.pair;
					field.BeautyShopRandomEffect.NewCustomizeLanguageCode = hair.Language;
				}
			}

			field.BeautyShopRandomEffect.NpcCreature = AttachNpcOnUI(field.BeautyShopRandomEffect.FocusNpc, control.NpcAttachPoint.Sprite.transform, control.NpcAttachPoint.Sprite, new Vector3(1.2f, 1.2f, 1.0f));

			{
				var npc = (ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight)field.BeautyShopRandomEffect.FocusNpc.pair;
				string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(npc.Language);
				field.BeautyShopRandomEffect.Control.NpcName.SetText(text, false);
			}

			// When skipping is off, a second NPC on NpcAttachPlane is made at scale 1 for the
			// animation, and the stage timers are set.
			if (field.MainInterface.Control.BeautyShopSkip == false)
			{
				field.BeautyShopRandomEffect.AnimNpcCreature = AttachNpcOnUI(field.BeautyShopRandomEffect.FocusNpc, control.NpcAttachPlane.Sprite.transform, control.NpcAttachPlane.Sprite, new Vector3(1f, 1f, 1f));
				field.BeautyShopRandomEffect.AnimNpcCreature.SetAlpha(0.0f);

				// Start times use realtimeSinceStartup, which is not affected by Time.timeScale.
				// The stages begin 0, 1, 4 and 9 seconds from now.
				field.BeautyShopRandomEffect.BlindInfo     = new BeautyShopRandomEffect.AnimInfo(Time.realtimeSinceStartup, 1);
				field.BeautyShopRandomEffect.CharacterInfo = new BeautyShopRandomEffect.AnimInfo(Time.realtimeSinceStartup + 1.0f, 1);
				field.BeautyShopRandomEffect.NpcInfo       = new BeautyShopRandomEffect.AnimInfo(Time.realtimeSinceStartup + 4.0f, 5);
				field.BeautyShopRandomEffect.EffectInfo    = new BeautyShopRandomEffect.AnimInfo(Time.realtimeSinceStartup + 9.0f, 3);
				// Set only after all four stage infos exist, so nothing reads them half built.
				field.BeautyShopRandomEffect.IsPermissionUpdate = true;
			}
			else
			{
				// Skip path: the old look stays hidden and the new one is shown fully, with no
				// animation.
				field.BeautyShopRandomEffect.UserCreature.SetAlpha(0.0f);
				field.BeautyShopRandomEffect.NewUserCreature.SetAlpha(1.0f);

				if (beautyShopFlyweight.RandomNpcTalk.Null == false)
				{
					string talk = GetNpcTalk(beautyShopFlyweight.RandomNpcTalk.ResultTalk.Flyweight);
					var customize = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(field.BeautyShopRandomEffect.NewCustomizeLanguageCode);
					// The result talk template receives the localized name of the changed face or
					// hair as its first argument.
					string text = string.Format(talk, customize);
					field.BeautyShopRandomEffect.Control.NpcTalk.SetText(text, false);
				}
				// On the skip path the success popup opens immediately.
				OpenSuccessPopup();
			}
		}

		/// <summary>
		/// Effect loader overload. It passes the asset to Field.LoadCompleteUI, then builds the
		/// effect, with no font step.
		/// </summary>
		private static void LoadCompleteRandomEffect(UnityEngine.Object obj, IContext context)
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			field.LoadCompleteUI(obj, context);
			LoadCompleteRandomEffect(field.BeautyShopRandomEffect);
		}

		/// <summary>
		/// Adds a UI character on the UIMain layer under parent, then scales it to suit the UI
		/// camera. With pixel resizing on, it starts from scale 2 and adjusts by the rounded UI
		/// ratio and camera size when the ratio is near a whole number. With pixel resizing off, it
		/// divides by 240 over the camera size.
		/// </summary>
		public static Creature CreateDummyPC(CharacterDrawData drawData, Transform parent, UISprite attachSprite)
		{
			int layer = LayerMask.NameToLayer("UIMain");
			Creature creature = NGameProcess.NCreature.Character.AddUICreatureComponent(parent.gameObject, false, layer, attachSprite, drawData, false);

			float cameraSize = UIBase.UIMain.Instance.CameraManager.MainCamera.orthographicSize;
			if(UIBase.UIMain.Instance.CameraManager.UiPixelResizeCtrl == true)
			{
				// Integer part of UiRatio, kept as a float. For example, a ratio of 2.9 gives 2
				// here and 0.9 on the next line.
				float excUiRatio = (int)(UIBase.UIMain.Instance.CameraManager.UiRatio / 1.0f);
				float decUiRatio = UIBase.UIMain.Instance.CameraManager.UiRatio % 1.0f;
				// A fractional part of 0.85 or more rounds up, so 2.9 becomes 3.
				if (decUiRatio >= 0.85)
				{
					++excUiRatio;
				}
				creature.GameObject.transform.localScale = new Vector3(2.0f, 2.0f, 1.0f);
				if(cameraSize < 0.0f)
				{
					// Scaling happens only when the fraction is within 0.15 of a whole number. At
					// 2.5 the creature keeps the base scale of 2.
					if (decUiRatio <= 0.15 || decUiRatio >= 0.85)
					{
						creature.GameObject.transform.localScale *= excUiRatio;
						creature.GameObject.transform.localScale *= cameraSize;
					}
				}
				else
				{
					if (decUiRatio <= 0.15 || decUiRatio >= 0.85)
					{
						// Example: ratio 2.9 and camera size 1.5 give 2 / 3 × 1.5 = 1 on X and Y.
						creature.GameObject.transform.localScale /= excUiRatio;
						creature.GameObject.transform.localScale *= cameraSize;
					}
				}
				// Z is reset to 1 after scaling, because the operations above multiply all three
				// axes.
				creature.GameObject.transform.localScale = new Vector3(creature.GameObject.transform.localScale.x, creature.GameObject.transform.localScale.y, 1.0f);
			}
			else
			{
				// Example: camera size 120 gives a zoom ratio of 2, which halves the creature's X
				// and Y scale.
				float zoomRatio = 240.0f / cameraSize;
				Vector3 to = creature.GameObject.transform.localScale / zoomRatio;
				to.z = 1.0f;
				creature.GameObject.transform.localScale = to;
			}

			// Centered on the attach point and pulled to Z -1.
			creature.GameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);

			return creature;
		}

		/// <summary>
		/// Returns a random localized line from the talk table, or an empty string when the table
		/// is empty.
		/// </summary>
		public static string GetNpcTalk(ClientLogic.Table.NFlyweight.NBeautyShop.NpcTalk.Flyweight flyweight)
		{
			if (flyweight.Tree.Count == 0)
			{
				return string.Empty;
			}

			ClientLogic.Table.NFlyweight.NBeautyShop.NpcTalk.Element item;
			// Range with int arguments excludes the maximum, so a table of 3 gives 0, 1 or 2.
			var value = UnityEngine.Random.Range(0, flyweight.Tree.Count);
			// The table is looked up by key, so this relies on keys running from 0 to Count - 1. A
			// missing key returns empty.
			if (flyweight.Tree.TryGetValue(value, out item) == false)
			{
				return string.Empty;
			}

			string langCode = item.LanguageCode.Value;
			string talk = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(langCode);
			return talk;
		}

		/// <summary>
		/// NONE is -1, and GetSpendType never returns it. The three payment values are the ones
		/// every switch in this class handles.
		/// </summary>
		public enum ESpendType
		{
			NONE = -1,
			Coupon = 0,
			CommonCrystal = 1,
			IndividualCrystal = 2,
		}
	}
}
