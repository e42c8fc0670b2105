/*
 * Drives the star force screen for one equipment item. It opens from the item info popup's focused
 * item and builds the upgrade, transmission and toad hammer tabs. It previews upgrade chances from
 * the checked support items, sends the upgrade, transmission, toad hammer and unseal requests, and
 * shows their results. SelectedItem is the shared state the builders read, so it must be set
 * before the screen loads and stays set until Close clears it. Screens and popups come from the UI
 * loader, which takes a completion callback: each Load result is stored in a field slot and the
 * matching LoadComplete method finishes setup. The Control property resolves whichever window is
 * open, so most methods work from either the field screen or the item popup's upgrade popup.
 */
using System.Collections.Generic;
using System.Text;

namespace NGameProcess.NField.NFunction
{
	public static class StarforceUpgrade
	{
		/// <summary>
		/// Money text color used when the user's bag holds enough money for the next upgrade;
		/// colorRed is used when it does not.
		/// </summary>
		private static UnityEngine.Color colorOrange = new UnityEngine.Color32(243, 114, 0, 255);
		private static UnityEngine.Color colorRed = new UnityEngine.Color32(255, 0, 0, 255);
		/// <summary>
		/// Inline color tags of the form [RRGGBBAA]; the format strings here close each one with
		/// [-]. orangeTag carries the same color as colorOrange.
		/// </summary>
		private static string orangeTag = "[F37200FF]";
		private static string darkGrayTag = "[656565FF]";
		private static string grayTag = "[828282FF]";
		private static string redTag = "[E12000FF]";
		private static string lightBlueTag = "[02A7C0FF]";
		private static string yellowTag = "[E8B814FF]";
		/// <summary>
		/// Remembers that the last chance calculation had to trim a total above 100, so the notice
		/// popup appears once when trimming starts and not on every rebuild. It is cleared when a
		/// later calculation fits and on Close.
		/// </summary>
		private static bool totalUpgradeChanceWasOverflowed = false;
		/// <summary>
		/// Set when OpenRestorePopup had to load the screen first; LoadComplete then opens it.
		/// </summary>
		private static bool openRestoreOnLoad = false;

		/// <summary>
		/// The item the screen works on. OpenMenu sets it from the focused item and clears it again
		/// on rejection, ConfirmToadHammerSuccess replaces it with the result item, and Close
		/// clears it. Many methods dereference it without a null check, so it must be set while the
		/// screen is open.
		/// </summary>
		public static Logic.NFeature.Item SelectedItem { get; set; }
		public static NGameObject.NControl.NTransactionSet.BagSlot ItemSlot { get; set; }

		/// <summary>
		/// The open screen: the field's star force window, else the item popup's upgrade popup,
		/// which is the same window (NDraw.UpgradePopup).
		/// </summary>
		public static NGameObject.NControl.StarforceUpgrade Control
		{
			get
			{
				var fieldObject = NGameObject.NObject.Static.Instance.Field;
				// The field screen wins when both exist; a null result means neither window is
				// open, which OpenRestorePopup takes as its cue to load the screen.
				if (fieldObject.StarforceUpgrade != null) { return fieldObject.StarforceUpgrade.Control; }
				return fieldObject.ItemPopupUpgradePopup == null ? null : fieldObject.ItemPopupUpgradePopup.Control;
			}
		}

		/// <summary>
		/// Puts a freshly loaded screen into a known state, with every sub-popup hidden and each
		/// button bound to its handler. Its only caller is LoadComplete, before any tab is built,
		/// because the tab builders show just their own parts and rely on the rest being hidden.
		/// </summary>
		private static void Initialize()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var starforce = Control;

			starforce.Enable(true);
			starforce.UpgradeTab.gameObject.SetActive(false);
			starforce.FailPopup.gameObject.SetActive(false);
			starforce.UpgradeAskPopup.gameObject.SetActive(false);
			starforce.UpgradeNoticePopup.gameObject.SetActive(false);
			starforce.UpgradeResultPopup.gameObject.SetActive(false);
			starforce.UpgradeMiniGamePopup.gameObject.SetActive(false);
			starforce.RestorePopup.gameObject.SetActive(false);
			starforce.InitializeAskPopup.gameObject.SetActive(false);
			starforce.InitializeLackPopup.gameObject.SetActive(false);
			starforce.InitializeResultPopup.gameObject.SetActive(false);

			starforce.CloseButton.Handler = new NField.NHandler.NControl.NStarforceUpgrade.CloseMenu();
			starforce.ButtonUpgradeTab.Handler = new NField.NHandler.NControl.NStarforceUpgrade.ButtonUpgradeTab();
			starforce.ButtonToadhammerTab.Handler = new NField.NHandler.NControl.NStarforceUpgrade.ButtonToadHammerTab();
			starforce.ButtonTransmissionTab.Handler = new NField.NHandler.NControl.NStarforceUpgrade.ButtonTransmissionTab();

			// The upgrade button opens the ask popup instead of sending at once. The checkbox
			// handlers toggle the support options, and UpdateUpgradeChances later reads their
			// state from the check markers.
			starforce.UpgradeTab.UpgradeEnableButton.Handler = new NField.NHandler.NControl.NStarforceUpgrade.OpenUpgradeAskPopup();
			starforce.UpgradeTab.Starcatch.Button.Handler = new NField.NHandler.NControl.NStarforceUpgrade.SelectStarCatch();
			starforce.UpgradeTab.Luckyday.Button.Handler = new NField.NHandler.NControl.NStarforceUpgrade.SelectLuckyDay();
			starforce.UpgradeTab.Safety.Button.Handler = new NField.NHandler.NControl.NStarforceUpgrade.SelectSafety();
			starforce.UpgradeTab.Protect.Button.Handler = new NField.NHandler.NControl.NStarforceUpgrade.SelectProtect();

			starforce.UpgradeNoticePopup.OkButton.Handler = new NField.NHandler.NControl.NStarforceUpgrade.CloseUpgradeNoticePopup();

			starforce.UpgradeAskPopup.ConfirmButton.Handler = new NField.NHandler.NControl.NStarforceUpgrade.ConfirmUpgradeAsk();
			starforce.UpgradeAskPopup.CancelButton.Handler = new NField.NHandler.NControl.NStarforceUpgrade.CancelUpgradeAsk();

			starforce.FailPopup.OkButton.Handler = new NField.NHandler.NControl.NStarforceUpgrade.CloseMenu();
			starforce.UpgradeMiniGamePopup.StopEnableButton.Handler = new NField.NHandler.NControl.NStarforceUpgrade.StopUpgradeMiniGame();

			starforce.UpgradeResultPopup.OkButton.Handler = new NField.NHandler.NControl.NStarforceUpgrade.CloseUpgradeResultPopup();

			starforce.FailPopup.OkButton.Handler = new NField.NHandler.NControl.NStarforceUpgrade.CloseMenu();
		}


		/// <summary>
		/// Entry point from the item info popup. It refuses when the screen is already loaded or
		/// there is no item info popup to take the item from. It loads the screen only for an
		/// equipment item that has an upgrade table and a current star entry.
		/// </summary>
		public static void OpenMenu()
		{
			var field = NGameObject.NObject.Static.Instance.Field;

			// 이미 StarforceUpgrade를 띄웠으면 리턴
			if (field.StarforceUpgrade != null)
			{
				return;
			}

			if (field.ItemInfoPopup == null)
			{
				return;
			}

			var item = field.ItemInfoPopup.FocusItem;
			// SelectedItem is set before the check and cleared on rejection, so a rejected item
			// never stays selected.
			SelectedItem = item;

			// 아이템이 null 이거나 장비아이템이 아닐 경우 Return 한다.
			if (item == null || item.Equip == null || item.Base.Flyweight.Equip.Upgrade.Null || item.Equip.DefaultFlyweight == null)
			{
				SelectedItem = null;
				return;
			}

			// Load returns the screen object and calls LoadComplete with it. The object is stored
			// here for two reasons: LoadComplete asserts that it matches the stored one, and the
			// early return above checks this slot to block a second load.
			field.StarforceUpgrade = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.StarforceUpgrade>
										.Load(LoadComplete);
		}
		/// <summary>
		/// Finishes opening once the screen asset is ready. If the suit, the bag or the item info
		/// popup is gone by then, it closes again instead of building.
		/// </summary>
		private static void LoadComplete(NGameObject.NObject.NField.NControl.StarforceUpgrade objectControl)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.StarforceUpgrade);

			if (field.Suit == null || field.Bag == null || field.ItemInfoPopup == null)
			{ 
				Close();
				return;
			}

			// The item info popup stays disabled while the screen is open; Close enables it again.
			field.ItemInfoPopup.Control.Disable();
			Initialize();


			// A sealed item opens on the transmission tab, and every other item opens on the
			// upgrade tab.
			if (SelectedItem.Equip.IsSealed == false)
			{
				SelectMenuTab(NGameObject.NControl.StarforceUpgrade.ETab.Upgrade);
			}
			else
			{
				SelectMenuTab(NGameObject.NControl.StarforceUpgrade.ETab.Transmission);
			}

			// Set by OpenRestorePopup when it had to load the screen. It is cleared before the
			// popup opens, so the popup opens once per load.
			if (openRestoreOnLoad)
			{
				openRestoreOnLoad = false;
				OpenRestorePopup();
			}
		}


		/// <summary>
		/// Shows one tab. It first hides all three tabs, marks all three buttons unselected and
		/// enables their colliders. The chosen Build method then shows its tab, marks its button
		/// selected and disables that button's collider, so the current tab's button cannot be
		/// pressed again.
		/// </summary>
		public static void SelectMenuTab(NGameObject.NControl.StarforceUpgrade.ETab tab)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var starforce = Control;

			// BaseFrame is activated on every call, so it shows even when the toad hammer checks
			// below return early.
			starforce.BaseFrame.SetActive(true);

			Control.UpgradeTab.gameObject.SetActive(false);
			Control.TransmissionTab.gameObject.SetActive(false);
			Control.ToadHammerTab.gameObject.SetActive(false);

			Control.ButtonUpgradeTab.SetState(false, true);
			Control.ButtonTransmissionTab.SetState(false, true);
			Control.ButtonToadhammerTab.SetState(false, true);

			Control.ButtonUpgradeTab.GetComponent<UnityEngine.BoxCollider>().enabled = true;
			Control.ButtonTransmissionTab.GetComponent<UnityEngine.BoxCollider>().enabled = true;
			Control.ButtonToadhammerTab.GetComponent<UnityEngine.BoxCollider>().enabled = true;


			if (tab == NGameObject.NControl.StarforceUpgrade.ETab.Upgrade)
			{
				BuildUpgradeTab(SelectedItem);
			}
			else if (tab == NGameObject.NControl.StarforceUpgrade.ETab.Transmission)
			{
				BuildTransmissionTab(SelectedItem);
			}
			else if (tab == NGameObject.NControl.StarforceUpgrade.ETab.ToadHammer)
			{
				// The toad hammer tab needs an item with at least one star that GetValued accepts;
				// otherwise the method returns with every tab hidden. The star check also keeps
				// the count preview in SelectToadHammerItem, which subtracts one, at zero or
				// above.
				if (SelectedItem.Equip.Count <= 0) { return; }
				if (SelectedItem.Equip.GetValued() == false) { return; }
				BuildToadHammerTab(SelectedItem);
			}
		}


		/// <summary>
		/// The four outcome chances of one upgrade attempt. The values are already divided by 100,
		/// and the review shows them with a percent sign.
		/// </summary>
		private struct Chance
		{
			public float Normal;
			public float KeepLevel;
			public float LevelDown;
			public float Destroy;
		}
		/// <summary>
		/// Splits the chances into the table's basic values and the change caused by the checked
		/// support items, so the review can show both. basicChance comes straight from the next
		/// star's probability row, optionalChance holds only deltas, and the shown value is their
		/// sum. Only the lucky day, safety and protect check markers take part; star catch does not
		/// change these numbers.
		/// </summary>
		private static void UpdateUpgradeChances(Logic.NFeature.Item item, out Chance basicChance, out Chance optionalChance)
		{
			basicChance = new Chance();
			optionalChance = new Chance();
			var field = NGameObject.NObject.Static.Instance.Field;
			var upgrade = Control.UpgradeTab;

			// 기본 확률은 그대로 나온다.
			var basicProbability = item.Equip.DefaultFlyweight.Next.Probability;
			// Example: table values 3000, 4000, 2000 and 1000 give basic chances of 30, 40, 20 and
			// 10.
			basicChance.Normal = basicProbability.NormalSuccess/100f;
			basicChance.KeepLevel = basicProbability.NothingHappen/100f;
			basicChance.LevelDown = basicProbability.LevelDown/100f;
			basicChance.Destroy = basicProbability.Seal/100f;

			optionalChance.Normal = 0;
			optionalChance.KeepLevel = 0;
			optionalChance.LevelDown = 0;
			optionalChance.Destroy = 0;

			// 보호재료 확률
			if (upgrade.Safety.CheckMarker.activeSelf == true)
			{
				// Safety moves the whole level-down chance into keep level. With basic level down
				// 20, the deltas are -20 for level down and +20 for keep, so the shown level down
				// becomes 0.
				optionalChance.KeepLevel += basicChance.LevelDown;
				optionalChance.LevelDown -= basicChance.LevelDown;
			}

			// 보장재료 확률
			if (upgrade.Protect.CheckMarker.activeSelf == true)
			{
				// Protect does the same for the destroy chance: a basic destroy of 10 is shown as
				// 0 and keep level gains 10.
				optionalChance.KeepLevel += basicChance.Destroy;
				optionalChance.Destroy -= basicChance.Destroy;
			}

			// 업☆재료 확률
			if (upgrade.Luckyday.CheckMarker.activeSelf == true)
			{
				// Lucky day moves its rate from keep level into normal success. The rate is read
				// from the next cost row's lucky day item, so a rate of 1000 moves 10.
				var costFlyweight = item.Equip.CostFlyweight.next;
				optionalChance.Normal += costFlyweight.LuckydayItem.LuckyDay.Rate/100f;
				optionalChance.KeepLevel -= costFlyweight.LuckydayItem.LuckyDay.Rate/100f;
			}

			// KeepLevel 값이 0 이하면 0으로 치환.
			if (basicChance.KeepLevel + optionalChance.KeepLevel < 0)
			{
				// Lucky day can push keep level below zero, for example basic keep 5 with a move
				// of 10 gives -5. The delta is then set to minus the basic value, so the shown
				// keep level is exactly 0 while normal keeps its full bonus.
				optionalChance.KeepLevel = -basicChance.KeepLevel;
			}

			// 옵션아이템의 확률이 초과되는 부분 깎아줌
			var totalChance = basicChance.Normal + basicChance.KeepLevel + basicChance.LevelDown + basicChance.Destroy +
					 optionalChance.Normal + optionalChance.KeepLevel + optionalChance.LevelDown + optionalChance.Destroy;
			if (totalChance > 100)
			{
				// The excess is taken from normal success. Example: basic 50, 5, 25 and 20 with a
				// lucky day rate of 10 gives normal 60 and keep -5, which is clamped to 0. The
				// total is then 105, so normal drops by 5 to 55.
				optionalChance.Normal -= (totalChance - 100);

				// Normal 값이 0 이하면 0으로 치환.
				if (basicChance.Normal + optionalChance.Normal < 0)
				{
					// Normal is floored at 0 the same way keep level was.
					optionalChance.Normal = -basicChance.Normal;
				}

				totalChance = basicChance.Normal + basicChance.KeepLevel + basicChance.LevelDown + basicChance.Destroy +
							optionalChance.Normal + optionalChance.KeepLevel + optionalChance.LevelDown + optionalChance.Destroy;

				// The notice opens only on the first calculation that needs trimming. Later
				// rebuilds stay quiet while trimming persists, until a calculation fits again.
				if (totalUpgradeChanceWasOverflowed == false)
				{
					OpenUpgradeNoticePopup(
						"UIStarforceUpgrade_UpgradeNoticePopup_NoticeChanceInfo",
						"UIStarforceUpgrade_UpgradeNoticePopup_NoticeChanceInfoDesc");
				}
				totalUpgradeChanceWasOverflowed = true;
			}
			else
			{
				totalUpgradeChanceWasOverflowed = false;
			}
		}
	
		/// <summary>
		/// Shows the transmission tab for item, the sealed item whose stars are to be passed on. It
		/// stores item as destroyedItem for SendTransmission, shows its icon and clears the target
		/// icon. The send button gets its Basic look, which OpenTransmissionConfirmPopup checks to
		/// refuse until a target is chosen.
		/// </summary>
		private static void BuildTransmissionTab(Logic.NFeature.Item item)
		{
			var field = NGameObject.NObject.Static.Instance.Field;

			Control.TransmissionTab.gameObject.SetActive(true);
			Control.ButtonTransmissionTab.SetState(true, true);
			Control.ButtonTransmissionTab.GetComponent<UnityEngine.BoxCollider>().enabled = false;
			var transmission = Control.TransmissionTab;
			transmission.ButtonItemSelect.Handler = new NField.NHandler.NControl.NStarforceUpgrade.NTransmission.ItemSelect();
			transmission.ButtonTransmission.Handler = new NField.NHandler.NControl.NStarforceUpgrade.NTransmission.Transmission();
			transmission.destroyedItem = item;

			// The table entry's pair is cast to the client-side item flyweight to reach display
			// data such as the icon name. The same cast appears wherever this file draws an item.
			var flyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			transmission.IconFrom.SetSpriteCustomSize(flyweight.IconName, 2);

			Control.TransmissionTab.ButtonTransmission.Basic.SetActive(true);
			Control.TransmissionTab.ButtonTransmission.Active.SetActive(false);
			Control.TransmissionTab.IconTo.SetDefault();
		}
		/// <summary>
		/// Shows the toad hammer tab with item as the source. The source side gets its icon, grade,
		/// potential grade and star count. The target and result sides are reset to empty and
		/// DstItem is cleared. The send button keeps its Basic look until SelectToadHammerItem
		/// fills the target.
		/// </summary>
		private static void BuildToadHammerTab(Logic.NFeature.Item item)
		{
			var field = NGameObject.NObject.Static.Instance.Field;

			Control.ToadHammerTab.gameObject.SetActive(true);
			Control.ButtonToadhammerTab.SetState(true, true);
			Control.ButtonToadhammerTab.GetComponent<UnityEngine.BoxCollider>().enabled = false;
			var toadHammer = Control.ToadHammerTab;
			toadHammer.ButtonItemSelect.Handler = new NField.NHandler.NControl.NStarforceUpgrade.NToadHammer.ItemSelect();
			toadHammer.ButtonTransmission.Handler = new NField.NHandler.NControl.NStarforceUpgrade.NToadHammer.ToadHammer();
			toadHammer.SrcItem = item;
			toadHammer.DstItem = null;

			var flyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			toadHammer.IconFrom.SetSpriteCustomSize(flyweight.IconName, 2);
			// The icon name is kept on the tab because LoadCompleteToadHammerResultPopup draws the
			// source side from it after the request.
			toadHammer.IconFromName = flyweight.IconName;

			toadHammer.GradeFrom.SetSprite(flyweight.Equip.Grade.IconName.Value, false);

			var potentialGrade = item.Equip.GetPotentialGrade();
			var potentialGradeFlyweight = Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance.IndexContainer[potentialGrade];
			toadHammer.PotentialFrom.SetSprite(potentialGradeFlyweight.BagIconName, false);

			// A zero-star item hides the star count instead of showing 0.
			if (item.Equip.Count == 0)
			{
				toadHammer.UpgradeFromObject.SetActive(false);
			}
			else
			{
				toadHammer.UpgradeFromObject.SetActive(true);
				toadHammer.UpgradeFrom.SetText(item.Equip.Count);
			}

			toadHammer.IconTo.SetDefault();
			toadHammer.GradeTo.Disable();
			toadHammer.PotentialTo.Disable();
			toadHammer.UpgradeTo.Disable();
			toadHammer.EmptyTo.SetActive(true);


			toadHammer.IconResult.SetDefault();
			toadHammer.GradeResult.Disable();
			toadHammer.PotentialResult.Disable();
			toadHammer.UpgradeResult.Disable();
			toadHammer.EmptyResult.SetActive(true);

			Control.ToadHammerTab.ButtonTransmission.Basic.SetActive(true);
			Control.ToadHammerTab.ButtonTransmission.Active.SetActive(false);

		}


		/// <summary>
		/// Rebuilds the whole upgrade tab for item: star icons, review list, support option counts,
		/// support item icons, cost and the upgrade button. It runs on tab select, after an upgrade
		/// result and after an initialize result, and each run resets the support choices.
		/// </summary>
		private static void BuildUpgradeTab(Logic.NFeature.Item item)
		{
			var field = NGameObject.NObject.Static.Instance.Field;

			Control.UpgradeTab.gameObject.SetActive(true);
			Control.ButtonUpgradeTab.SetState(true, true);
			Control.ButtonUpgradeTab.GetComponent<UnityEngine.BoxCollider>().enabled = false;
			Control.UpgradeTab.HotTimeTag.SetActive(false);
			var upgrade = Control.UpgradeTab;


			// 강화 연출 이미지는 qa-upgradeResponse 받으면 SetActive(true) 한다.
			upgrade.Effect.gameObject.SetActive(false);


			// With no item, the button is left in its Basic look and nothing else is drawn.
			if (item == null)
			{
				upgrade.UpgradeEnableButton.Basic.SetActive(true);
				upgrade.UpgradeEnableButton.Active.SetActive(false);
				return;
			}

			// The check markers are set before BuildReview because UpdateUpgradeChances reads
			// them. With lucky day, safety and protect off, the review shows the plain table
			// chances.
			upgrade.Starcatch.CheckMarker.SetActive(true);

			upgrade.Luckyday.CheckMarker.SetActive(false);
			upgrade.Safety.CheckMarker.SetActive(false);
			upgrade.Protect.CheckMarker.SetActive(false);

			// BuildUpgradeOptions, called after the review, sets star catch again from the item's
			// level and turns the other three markers off once more.
			BuildStarIcon(item);

			// 강화 리뷰 UI
			BuildReview(item);

			// 보조옵션 개당 수량/ 확률 표시
			BuildUpgradeOptions(item);

			// 강화재료 아이템 아이콘 갱신
			SetItemIcons();


			// 다음단계 아이템의 강화 비용
			Logic.NTable.NFlyweight.NUpgrade.Cost.Flyweight costFlyweight = null;
			// The cost row is looked up by the next star's level. If there is no next star or no
			// such row, costFlyweight stays null and the button below is disabled.
			if (item.Equip.DefaultFlyweight.Next != null)
			{
				item.Base.Flyweight.Equip.Upgrade.CostRef.Tree.TryGetValue(item.Equip.DefaultFlyweight.Next.Level, out costFlyweight);
			}

			// Effect On/op
			upgrade.Effect.Initialize();
			// The upgrade effect stays hidden here; OpenUpgradeMiniGamePopup and
			// OnFinishUpgradeMiniGame show it when an upgrade is sent.
			upgrade.Effect.gameObject.SetActive(false);


			// 강화가 최대 레벨인 경우 강화 버튼 비활성화
			if (item.Base.Flyweight.Equip.Upgrade.MaxLevel <= item.Equip.Count || item.Equip.DefaultFlyweight.Next == null || costFlyweight == null)
			{
				// Three cases disable the button: the star count has reached MaxLevel, there is no
				// next star entry, or no cost row was found. The cost text is blanked, and every
				// support marker, star catch included, is turned off.
				upgrade.UpgradeEnableButton.Basic.SetActive(true);
				upgrade.UpgradeEnableButton.Active.SetActive(false);
				upgrade.NeedMethoValueText.SetText(string.Empty);
				upgrade.Starcatch.CheckMarker.SetActive(false);
				upgrade.Luckyday.CheckMarker.SetActive(false);
				upgrade.Safety.CheckMarker.SetActive(false);
				upgrade.Protect.CheckMarker.SetActive(false);
			}

			// 그 외의 경우 강화 버튼 활성화
			else
			{
				// The money color compares the cost with the user's bag money: a cost equal to or
				// below the money is orange, a higher cost is red. The button has its Active look
				// either way.
				upgrade.UpgradeEnableButton.Basic.SetActive(false);
				upgrade.UpgradeEnableButton.Active.SetActive(true);
				// 강화에 필요한 메소 출력 색상을 조절한다.
				if (costFlyweight.Money.Value <= Logic.Static.Entity.User.Bag.Money)
				{
					upgrade.NeedMethoValueText.SetColor(colorOrange);
				}
				else
				{
					upgrade.NeedMethoValueText.SetColor(colorRed);
				}
				upgrade.NeedMethoValueText.SetText(NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)costFlyweight.Money.Value));
				// Both cost fields start equal to the table cost of the next star.
				upgrade.originMetho = costFlyweight.Money.Value;
				upgrade.CurrentMetho = costFlyweight.Money.Value;
			}
		}


		/// <summary>
		/// Refills the review list. At max star it shows the current star and a max note. Otherwise
		/// it shows the current and next star, a success header, one line for each integer option
		/// that changes on success, and the four chances from UpdateUpgradeChances. The support
		/// option handlers call it again, so the chances follow the check markers.
		/// </summary>
		private static void BuildReview(Logic.NFeature.Item item)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var upgrade = Control.UpgradeTab;

			// Old rows are removed and the scroll position reset when any exist, so a rebuild
			// never stacks entries on top of old ones.
			if (0 < upgrade.ReviewLevelList.Count)
			{
				upgrade.ReviewLevelList.RemoveAll();
				upgrade.ReviewLevelList.ResetPosition();
			}

			// formatString wraps text in one color tag and closes it with [-]. starCode is the
			// localized star word appended to each level number.
			string formatString = "{0}{1}[-]";
			var starCode = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_StarName");

			// This is the same max test the tab uses for its button: the star count is at or above
			// MaxLevel, or there is no next star entry.
			if (item.Base.Flyweight.Equip.Upgrade.MaxLevel <= item.Equip.Count || item.Equip.DefaultFlyweight.Next == null)
			{
				var reviewStarMax = upgrade.ReviewLevelList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NStarforceUpgrade.ReviewListItem;
				var startStr = string.Format(formatString, darkGrayTag, item.Equip.DefaultFlyweight.Level + starCode);
				reviewStarMax.SetType(NGameObject.NControl.NStarforceUpgrade.ReviewListItem.EType.StarMax, startStr, string.Empty);
			}
			else
			{
                // 성공시
				var reviewStarNext = upgrade.ReviewLevelList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NStarforceUpgrade.ReviewListItem;
				var nowStarLevelStr = string.Format(formatString, darkGrayTag, item.Equip.DefaultFlyweight.Level + starCode);
				var nextStarLevelStr = string.Format(formatString, darkGrayTag, item.Equip.DefaultFlyweight.Next.Level + starCode);
				reviewStarNext.SetType(NGameObject.NControl.NStarforceUpgrade.ReviewListItem.EType.StarNext, nowStarLevelStr, nextStarLevelStr);

				var reviewUpgradeHead = upgrade.ReviewLevelList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NStarforceUpgrade.ReviewListItem;
				var headTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_Review_UpgradeSuccess");
				headTitle = string.Format(formatString, orangeTag, headTitle);
				reviewUpgradeHead.SetType(NGameObject.NControl.NStarforceUpgrade.ReviewListItem.EType.SingleText, headTitle, string.Empty);

				// 강화 성공시 옵션 변동
				var container = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
				var currentOption = new Logic.NFeature.NProperty.NBattler.Option();
				currentOption.Append(item.Equip.DefaultFlyweight.Option);
				var nextOption = new Logic.NFeature.NProperty.NBattler.Option();
				nextOption.Append(item.Equip.DefaultFlyweight.Next.Option);

				// Walks every integer option type. Types without a label entry are skipped, and so
				// are types whose value is the same at the current and the next star.
				foreach (Logic.NTable.NSubFlyweight.Option.Type.EInteger type in System.Enum.GetValues(typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger)))
				{
					var label = container.SearchCode(type.ToString());
					if (label == null)
					{
						continue;
					}

					// Example: an option at 10 on this star and 12 on the next gives a row reading
					// +2 after its label.
					int variationValue = nextOption.GetInteger(type) - currentOption.GetInteger(type);
					if (variationValue == 0)
					{
						continue;
					}

					var optionString = string.Format("{0}{1}:[-] {2}+{3}[-]", grayTag, label.Label.Value, orangeTag, variationValue);
					var reviewOption = upgrade.ReviewLevelList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NStarforceUpgrade.ReviewListItem;
					reviewOption.SetType(NGameObject.NControl.NStarforceUpgrade.ReviewListItem.EType.SingleText, optionString, string.Empty);
				}
			}

			if (item.Base.Flyweight.Equip.Upgrade.MaxLevel <= item.Equip.Count || item.Equip.DefaultFlyweight.Next == null)
			{
				var reviewDescMax = upgrade.ReviewLevelList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NStarforceUpgrade.ReviewListItem;
				reviewDescMax.SetType(NGameObject.NControl.NStarforceUpgrade.ReviewListItem.EType.DescMax, string.Empty, string.Empty);
			}
			else
			{
				// 강화 성공 확률 변동
				Chance basic, optional;
				// The chances are computed while the review is being built, so a total above 100
				// can open the notice popup from here.
				UpdateUpgradeChances(item, out basic, out optional);

				var reviewUpgradeHead = upgrade.ReviewLevelList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NStarforceUpgrade.ReviewListItem;
				var headTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeTab_SuccessRateInfo");
				headTitle = string.Format(formatString, darkGrayTag, headTitle);
				reviewUpgradeHead.SetType(NGameObject.NControl.NStarforceUpgrade.ReviewListItem.EType.SingleText, headTitle, string.Empty);


				// Two empty Newline4 rows sit between the header and the chance rows.
				var reviewUpgrade = upgrade.ReviewLevelList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NStarforceUpgrade.ReviewListItem;
				reviewUpgrade.SetType(NGameObject.NControl.NStarforceUpgrade.ReviewListItem.EType.Newline4, string.Empty, string.Empty);

				var reviewUpgrade2 = upgrade.ReviewLevelList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NStarforceUpgrade.ReviewListItem;
				reviewUpgrade2.SetType(NGameObject.NControl.NStarforceUpgrade.ReviewListItem.EType.Newline4, string.Empty, string.Empty);

				var normalSuccessLabel = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeTab_NormalSuccessLabel") + ":";
				// The plus sign is written only for a delta of zero or more, since a negative
				// number already prints its minus. Basic 40 with delta -10 gives 30.0%
				// (40.0-10.0); with delta 20 it gives 60.0% (40.0+20.0).
				var format = optional.Normal < 0 ? "{0:0.0}% ({1:0.0}{2:0.0})" : "{0:0.0}% ({1:0.0}+{2:0.0})";
                var normalSuccessVal = string.Format(format, basic.Normal + optional.Normal, basic.Normal, optional.Normal);
				normalSuccessLabel = string.Format(formatString, orangeTag, normalSuccessLabel);
	            normalSuccessVal = string.Format(formatString, orangeTag, normalSuccessVal);
				var reviewUpgradeSuccessRate = upgrade.ReviewLevelList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NStarforceUpgrade.ReviewListItem;
				reviewUpgradeSuccessRate.SetType2(NGameObject.NControl.NStarforceUpgrade.ReviewListItem.EType.DoubleText2, normalSuccessLabel, UIWidget.Pivot.Left, normalSuccessVal, UIWidget.Pivot.Right);

                // The other three rows repeat the same pattern in gray; only the normal success
                // row is orange.
                var keepLevelLabel = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeTab_KeepLevel") + ":";
				format = optional.KeepLevel < 0 ? "{0:0.0}% ({1:0.0}{2:0.0})" : "{0:0.0}% ({1:0.0}+{2:0.0})";
                var keepLevelVal = string.Format(format, basic.KeepLevel + optional.KeepLevel, basic.KeepLevel, optional.KeepLevel);
				keepLevelLabel = string.Format(formatString, grayTag, keepLevelLabel);
                keepLevelVal = string.Format(formatString, grayTag, keepLevelVal);
                var reviewUpgradeKeepLevelSuccessRate = upgrade.ReviewLevelList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NStarforceUpgrade.ReviewListItem;
                reviewUpgradeKeepLevelSuccessRate.SetType2(NGameObject.NControl.NStarforceUpgrade.ReviewListItem.EType.DoubleText2, keepLevelLabel, UIWidget.Pivot.Left, keepLevelVal, UIWidget.Pivot.Right);

                var levelDownLabel = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeTab_LevelDown") + ":";
                format = optional.LevelDown < 0 ? "{0:0.0}% ({1:0.0}{2:0.0})" : "{0:0.0}% ({1:0.0}+{2:0.0})";
                var levelDownVal = string.Format(format, basic.LevelDown + optional.LevelDown, basic.LevelDown, optional.LevelDown);
				levelDownLabel = string.Format(formatString, grayTag, levelDownLabel);
				levelDownVal = string.Format(formatString, grayTag, levelDownVal);
                var reviewUpgradeLevelDownSuccessRate = upgrade.ReviewLevelList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NStarforceUpgrade.ReviewListItem;
                reviewUpgradeLevelDownSuccessRate.SetType2(NGameObject.NControl.NStarforceUpgrade.ReviewListItem.EType.DoubleText2, levelDownLabel, UIWidget.Pivot.Left, levelDownVal, UIWidget.Pivot.Right);

                var DestroyLabel = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeTab_Destroy") + ":";
                format = optional.Destroy < 0 ? "{0:0.0}% ({1:0.0}{2:0.0})" : "{0:0.0}% ({1:0.0}+{2:0.0})";
                var DestroyDownVal = string.Format(format, basic.Destroy + optional.Destroy, basic.Destroy, optional.Destroy);
				DestroyLabel = string.Format(formatString, grayTag, DestroyLabel);
				DestroyDownVal = string.Format(formatString, grayTag, DestroyDownVal);
                var reviewUpgradeDestroySuccessRate = upgrade.ReviewLevelList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NStarforceUpgrade.ReviewListItem;
                reviewUpgradeDestroySuccessRate.SetType2(NGameObject.NControl.NStarforceUpgrade.ReviewListItem.EType.DoubleText2, DestroyLabel, UIWidget.Pivot.Left, DestroyDownVal, UIWidget.Pivot.Right);
			}

			// Each list entry copies its row widget's Size before Sort arranges the list.
			foreach (var listItem in upgrade.ReviewLevelList.ListItem)
			{
				var reviewListItem = listItem.Item as NGameObject.NControl.NStarforceUpgrade.ReviewListItem;
				listItem.Size = reviewListItem.Size;
			}

			upgrade.ReviewLevelList.Sort();
		}
		/// <summary>
		/// Draws the star strip, capped at the icon array length: filled stars for the current
		/// count, a target star for the next one when MaxLevel is above the count, faded stars up
		/// to MaxLevel, and hidden slots after that. Example: 3 stars, MaxLevel 5 and 10 slots give
		/// slots 0-2 filled, slot 3 target, slot 4 faded and slots 5-9 hidden.
		/// </summary>
		private static void BuildStarIcon(Logic.NFeature.Item item)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var upgrade = Control.UpgradeTab;

			// Clamped so that a star count beyond the strip cannot index past the array.
			int starIndex = System.Math.Min(item.Equip.Count, upgrade.StarIconArray.Length);

			// 강화 레벨만큼 보여준다.
			int i = 0;
			for ( ; i < starIndex; ++i)
			{
				var iconSprite = upgrade.StarIconArray[i];
				if (iconSprite.gameObject.activeInHierarchy == false)
				{
					iconSprite.gameObject.SetActive(true);
				}
				iconSprite.SetSprite("tooltip_star_icon01", false);
			}

			// 아이콘 배열 길이가 부족하면 더이상 처리하지 않는다.
			if (upgrade.StarIconArray.Length <= i)
			{
				return;
			}

			// 강화가 가능한 아이템이면 위치해 있는 아이콘 슬롯을 현재 업그레이드 목표로 설정해준다.
			if (item.Base.Flyweight.Equip.Upgrade.MaxLevel > item.Equip.Count)
			{
				var targetSprite = upgrade.StarIconArray[i];
				if (targetSprite.gameObject.activeInHierarchy == false)
				{
					targetSprite.gameObject.SetActive(true);
				}
				targetSprite.SetSprite("tooltip_star_icon03", false);
				++i;
			}

			// 아이템이 달성할 수 있는 별의 수량만큼을 반투명 별로 보여준다.
			for (; i < item.Base.Flyweight.Equip.Upgrade.MaxLevel; ++i)
			{
				// This loop is bounded by MaxLevel, which may be larger than the strip, so it also
				// checks the array length.
				if (i >= upgrade.StarIconArray.Length)
				{
					break;
				}
				var iconSprite = upgrade.StarIconArray[i];
				if (iconSprite.gameObject.activeInHierarchy == false)
				{
					iconSprite.gameObject.SetActive(true);
				}
				iconSprite.SetSprite("tooltip_star_icon02", false);
			}

			// 나머지는 가려준다.
			for (; i < upgrade.StarIconArray.Length; ++i)
			{
				var iconSprite = upgrade.StarIconArray[i];
				if (iconSprite.gameObject.activeInHierarchy == true)
				{
					iconSprite.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Pushes the changed SelectedItem back into whichever view shows it. An equipped item
		/// refreshes its suit slot, the bag list, the suit sync, the character models and the
		/// suit's damage skin and destroyed flag. An item in the bag redraws only its own slot, and
		/// only while the bag is open on the tab that holds it. Close and BuildUpgradeResultPopup
		/// both call it.
		/// </summary>
		public static void UpdateInventory()
		{
			var field = NGameObject.NObject.Static.Instance.Field;

			// 선택한 아이템이 인벤토리에 없으면 장비 아이템이므로 장비창에 아이템 갱신 (강화/승화 공용)
			var slots = Logic.Static.Entity.User.Property.Suit.SlotTree;
			bool itemIsSuit = false;
			// Whether the item is equipped is decided by matching its ItemNo against every suit
			// slot.
			foreach (var slot in slots)
			{
				if (SelectedItem.Base.ItemNo == slot.Value.Item.Base.ItemNo)
				{
					itemIsSuit = true;
					break;
				}
			}

			if (itemIsSuit == true)
			{
				Suit.UpdateSlot(SelectedItem);
				NGameProcess.NField.NFunction.NTransactionSet.Bag.RefreshShownList();

				Logic.NPerform.NLogic.NProcess.Suit.SyncTree(Logic.Static.Entity.User.Property.Suit);
				// In this branch the player's creature is always refreshed; the suit window's own
				// creature is refreshed only when that window is open.
				NGameProcess.NCreature.Character.UpdateCreatureResource(field.PC.Creature, field.PC.LogicAgent);

				if (field.Suit != null)
				{
					NGameProcess.NCreature.Character.UpdateCreatureResource(field.Suit.Creature, field.PC.LogicAgent);
				}

				var suit = Logic.Static.Entity.User.Property.Suit;

				// Both suit flags are rebuilt from scratch: they are cleared here and set again
				// while scanning every slot. An item that is no longer sealed therefore also
				// clears HasDestroyedSuit.
				suit.HasDestroyedSuit = false;
				suit.DamageSkin = null;

				foreach (var slot in suit.SlotTree)
				{
					if (slot.Value.Item.Equip == null) { continue; }
					// A slot whose part code equals StringRef.DamageSkin sets suit.DamageSkin from
					// its client flyweight, when the cast succeeds.
					if (StringRef.DamageSkin == slot.Value.Item.Base.Flyweight.Equip.Parts.Code.Value)
					{
						var item = slot.Value.Item;
						var itemFlyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
						if (itemFlyweight != null)
						{
							suit.DamageSkin = itemFlyweight.DamageSkin.SkinFlyweight;
						}
					}

					if (slot.Value.Item.Equip.IsSealed == true)
					{
						suit.HasDestroyedSuit = true;
					}
				}
			}
			// 선택한 아이템이 장비아이템이 아니면 인벤토리 아이콘 갱신 (강화/승화 공용)
			else if (field.Bag != null)
			{
				// The item's position is looked up only in the package of the currently selected
				// bag tab, so an item kept on another tab is not redrawn here.
				var packageCode = field.Bag.SelectedBagTabCode;

				var package = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.Search(packageCode) as Logic.NTable.NFlyweight.NItem.Package.Flyweight;
				var place = NGameObject.NObject.Static.Instance.Global.Bag.Search(package.Place.Flyweight);
				var bagPackage = place.Search(packageCode);

				uint itemIndexInScrollView;
				// SearchPosition gives the item's index in the scroll view. If a slot widget
				// exists at that index it is redrawn in place; otherwise the bag list is
				// recreated.
				if (bagPackage.SearchPosition(SelectedItem.Base.ItemNo, out itemIndexInScrollView))
				{
					var slot = field.Bag.Control.bag.GetListItem((int)itemIndexInScrollView) as NGameObject.NControl.NTransactionSet.BagSlot;
					if (null != slot)
					{
						var bagType = NGameProcess.NField.NFunction.NTransactionSet.Static.Instance.Type;
						var bag = NGameProcess.NField.NFunction.NTransactionSet.Static.Instance.GetBag(bagType);
						bag.SetSlot(slot, SelectedItem);
					}
					else
					{
						NField.NFunction.NTransactionSet.Bag.ReCreate();
					}
				}
			}
		}

		/// <summary>
		/// Closes the screen and restores the item info popup. UpdateInventory and ShowItem run
		/// before SelectedItem is cleared because both read it. The screen is then unloaded and its
		/// slot nulled so OpenMenu can load it again, and both flags are reset for the next
		/// opening.
		/// </summary>
		public static void Close()
		{
			var field = NGameObject.NObject.Static.Instance.Field;

			if (field.ItemInfoPopup != null)
				field.ItemInfoPopup.Control.Enable(true);

			UpdateInventory();
			NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowItem(SelectedItem);

			if (field.StarforceUpgrade != null)
			{
				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.StarforceUpgrade>
					.Unload(field.StarforceUpgrade);
				field.StarforceUpgrade = null;
			}

			SelectedItem = null;

			totalUpgradeChanceWasOverflowed = false;
			openRestoreOnLoad = false;
		}

		/// <summary>
		/// Shows the notice popup, looking up both the title and the description as message codes.
		/// </summary>
		public static void OpenUpgradeNoticePopup(string titleCode, string descCode)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var noticePopup = Control.UpgradeNoticePopup;

			noticePopup.gameObject.SetActive(true);

			noticePopup.TitleDouble.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(titleCode));
			noticePopup.Desc.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(descCode));
		}

		/// <summary>
		/// Works like OpenUpgradeNoticePopup, except that the description is shown as given,
		/// without a message lookup.
		/// </summary>
		public static void OpenUpgradeNoticePopup2(string titleCode, string description)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var noticePopup = Control.UpgradeNoticePopup;

			noticePopup.gameObject.SetActive(true);

			noticePopup.TitleDouble.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(titleCode));
			noticePopup.Desc.SetText(description);
		}

		/// <summary>
		/// Reports one upgrade shortage. Money is reported when lackMethoValue is above zero;
		/// otherwise the scroll count is reported when lackScrollValue is above zero. If both are
		/// zero the description is empty.
		/// </summary>
		public static void OpenUpgradeNoticePopup(ulong lackMethoValue, int lackScrollValue)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var noticePopup = Control.UpgradeNoticePopup;

			noticePopup.gameObject.SetActive(true);


			var descMsg = string.Empty;
			if (0ul < lackMethoValue)
			{
				var format = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeLackPopup_MethoDesc");
				descMsg = string.Format(format, NGameProcess.NField.NFunction.Common.FormatMoneyType(lackMethoValue));
			}
			else if (0 < lackScrollValue)
			{
				var format = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeLackPopup_ScrollDesc");
				descMsg = string.Format(format, lackScrollValue);
			}

			noticePopup.TitleDouble.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeLackPopup_UpgradeTitle"));
			noticePopup.Desc.SetText(descMsg);
		}

		public static void CloseUpgradeNoticePopup()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var noticePopup = Control.UpgradeNoticePopup;

			noticePopup.gameObject.SetActive(false);
		}
		/// <summary>
		/// Asks for confirmation of an upgrade, showing the money and scroll cost passed in and the
		/// support options checked right now. The cancel button is pushed onto the back-button
		/// stack.
		/// </summary>
		public static void OpenUpgradeAskPopup(ulong methoValue, int scrollCount)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var askPopup = Control.UpgradeAskPopup;

			askPopup.gameObject.SetActive(true);
			NGameObject.NControl.StackBackButton.Push(askPopup.CancelButton);

			askPopup.MethoText.SetText(NGameProcess.NField.NFunction.Common.FormatMoneyType(methoValue));
			askPopup.ScrollText.SetText(scrollCount.ToString());

			// Options are listed in a fixed order: star catch, lucky day, safety, protect.
			List<string> optionMessages = new List<string>(4);
			if (Control.UpgradeTab.Starcatch.CheckMarker.activeSelf)
			{
				optionMessages.Add(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_StartCatch"));
			}
			if (Control.UpgradeTab.Luckyday.CheckMarker.activeSelf)
			{
				optionMessages.Add(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_LuckyDay"));
			}
			if (Control.UpgradeTab.Safety.CheckMarker.activeSelf)
			{
				optionMessages.Add(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_Safety"));
			}
			if (Control.UpgradeTab.Protect.CheckMarker.activeSelf)
			{
				optionMessages.Add(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_Protect"));
			}

			askPopup.ChoosedOptions.gameObject.SetActive(true);
			var sb = new StringBuilder();
			// With nothing checked, the line shows the label followed by the not-chosen text.
			// Otherwise the checked names are joined with a comma and a space, so two options read
			// "A, B".
			if (optionMessages.Count == 0)
			{
				sb.Append(darkGrayTag);
				sb.Append(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeAskPopup_ChoosedUpgradeOption"));
				sb.Append(": [-]");
				sb.Append(lightBlueTag);
				sb.Append(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_Not_Choosed"));
				askPopup.ChoosedOptions.SetText(sb.ToString());
			}
			else
			{
				sb.Append(darkGrayTag);
				sb.Append(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeAskPopup_ChoosedUpgradeOption"));
				sb.Append(": [-]");
				sb.Append(lightBlueTag);
				for (int i = 0; i < optionMessages.Count; ++i)
				{
					sb.Append(optionMessages[i]);
					if (i < optionMessages.Count - 1)
					{
						sb.Append(", ");
					}
				}
				sb.Append("[-]");
				askPopup.ChoosedOptions.SetText(sb.ToString());
			}
		}
		public static void CloseUpgradeAskPopup()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var askPopup = Control.UpgradeAskPopup;

			askPopup.gameObject.SetActive(false);
		}

		/// <summary>
		/// Starts an upgrade. Without star catch it sends the request at once, plays the effect and
		/// sound, and shows the result popup in its initial state; BuildUpgradeResultPopup is the
		/// method here that fills that popup. With star catch it switches the upgrade button to its
		/// Basic look and starts the mini game, and OnFinishUpgradeMiniGame sends the request
		/// afterwards.
		/// </summary>
		public static void OpenUpgradeMiniGamePopup()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			if (Control.UpgradeTab.Starcatch.CheckMarker.activeSelf == false)
			{
				// 스타캐치를 선택하지 않았으면 미니게임 없이 바로 패킷 보냄
				bool usingLuckday = Control.UpgradeTab.Luckyday.CheckMarker.activeSelf;
				bool useSafety = Control.UpgradeTab.Safety.CheckMarker.activeSelf;
				bool useProtect = Control.UpgradeTab.Protect.CheckMarker.activeSelf;
				// The second argument carries the mini game outcome; it is false here because no
				// mini game ran.
				Logic.NPerform.NGame.NItem.CQ_UpgradeItem.Send(SelectedItem.Base.ItemNo, false, usingLuckday, useSafety, useProtect);

				Control.UpgradeResultPopup.Initialize();
				Control.UpgradeResultPopup.gameObject.SetActive(true);

				Control.UpgradeTab.Effect.Initialize();
				Control.UpgradeTab.Effect.gameObject.SetActive(true);

				var assetNetJaw = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(@"Sound/Upgrade/EnchantHyper", true);
				var assetEnchant = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(@"Sound/Upgrade/Enchant", true);
				var list = new List<NBase.NObject.Sound.Continue>();
				list.Add(new NBase.NObject.Sound.Continue(assetNetJaw, 1.0f));
				list.Add(new NBase.NObject.Sound.Continue(assetEnchant));
				NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(list);
			}
			else
			{
				Control.UpgradeTab.UpgradeEnableButton.Basic.SetActive(true);
				Control.UpgradeTab.UpgradeEnableButton.Active.SetActive(false);

				var miniGame = Control.UpgradeMiniGamePopup;

				miniGame.gameObject.SetActive(true);

				// The mini game settings come from the next star's row. Example: a LuckyBonus of
				// 500 appears as 5 in the description, and a StarTripTime of 2000 becomes 2000 /
				// 1000 / 2 = 1 when passed to Initialize.
				var flyweight = SelectedItem.Equip.DefaultFlyweight.Next.Minigame;

				float luckyBonus = flyweight.LuckyBonus / 100.0f;
				var format = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeMiniGamePopup_Desc");
				var bonusDesc = string.Format(format, luckyBonus);
				miniGame.Initialize(flyweight.BarWidth, flyweight.StarTripTime / 1000.0f / 2, bonusDesc);

				var asset1 = NBase.NObject.NFlyweight.Static.Instance.AssetContainer
																	.Insert(@"Sound/Upgrade/EnchantStar1", true);
				var list = new List<NBase.NObject.Sound.Continue>();
				// PlayUIEffect takes an ordered list of entries; the first one here has no asset
				// and a 0.5 value, and the star sound follows it.
				list.Add(new NBase.NObject.Sound.Continue(null, 0.5f));
				list.Add(new NBase.NObject.Sound.Continue(asset1));
				NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(list);
			}
		}

		/// <summary>
		/// Ends the mini game. It hides the mini game, plays the upgrade effect and sound, sends
		/// the upgrade with the mini game outcome and the three support flags read from the check
		/// markers at this moment, and then shows the result popup in its initial state.
		/// </summary>
		public static void OnFinishUpgradeMiniGame(bool minigameSuccess)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var starforceUpgrade = Control;
			starforceUpgrade.UpgradeMiniGamePopup.gameObject.SetActive(false);
			starforceUpgrade.UpgradeTab.Effect.Initialize();
			starforceUpgrade.UpgradeTab.Effect.gameObject.SetActive(true);
			var assetNetJaw = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(@"Sound/Upgrade/EnchantHyper", true);
			var assetEnchant = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(@"Sound/Upgrade/Enchant", true);
			var list = new List<NBase.NObject.Sound.Continue>();
			list.Add(new NBase.NObject.Sound.Continue(assetNetJaw, 1.0f));
			list.Add(new NBase.NObject.Sound.Continue(assetEnchant));
			NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(list);

			bool usingLuckday = starforceUpgrade.UpgradeTab.Luckyday.CheckMarker.activeSelf;
			bool useSafety = starforceUpgrade.UpgradeTab.Safety.CheckMarker.activeSelf;
			bool useProtect = starforceUpgrade.UpgradeTab.Protect.CheckMarker.activeSelf;
			var item2 = SelectedItem;
			Logic.NPerform.NGame.NItem.CQ_UpgradeItem.Send(item2.Base.ItemNo, minigameSuccess, usingLuckday, useSafety, useProtect);

			starforceUpgrade.UpgradeResultPopup.Initialize();
			starforceUpgrade.UpgradeResultPopup.gameObject.SetActive(true);
		}

		/// <summary>
		/// Fills the result popup after an upgrade. The outcome comes from comparing item's new
		/// star entry with prevDefaultFlyweight: sealed first, then a lower level, then the same
		/// level, and otherwise success. Each outcome sets its own title, color, effect and sound,
		/// and a level change without sealing also lists the option changes.
		/// </summary>
		public static void BuildUpgradeResultPopup(Logic.NFeature.Item item, Logic.NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight prevDefaultFlyweight)
		{
			try	// 인벤토리 갱신이 실패하더라도 결과는 보여줘야 하므로, 예외를 무시한다.
			{
				UpdateInventory();
			}
			catch (System.Exception e)
			{
				UnityEngine.Debug.LogException(e);
			}

			// From here on the popup is filled even if UpdateInventory threw, since that exception
			// was only logged.
			var updatedDefaultFlyweight = item.Equip.DefaultFlyweight;

			var resultTitle = string.Empty;
			var resultDesc1 = string.Empty;
			var resultDesc2 = string.Empty;
			var field = NGameObject.NObject.Static.Instance.Field;
			var starforce = Control;
			starforce.UpgradeResultPopup.FailEffect.gameObject.SetActive(false);
			starforce.UpgradeResultPopup.DestroyEffect.gameObject.SetActive(false);
			starforce.UpgradeResultPopup.NormalEffect.gameObject.SetActive(false);
			starforce.UpgradeResultPopup.MaxIcon.gameObject.SetActive(false);
			starforce.UpgradeResultPopup.DestroyedIcon.gameObject.SetActive(false);

			int resultLevel = updatedDefaultFlyweight.Level;
			int prevLevel = prevDefaultFlyweight.Level;
			var formatString = "{0}{1}[-]";

			string soundPath = string.Empty;

			// Sealing is tested before the level, so a sealed item shows the destroyed result
			// whatever its level is.
			if (item.Equip.IsSealed)
			{
				resultTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeResultPopup_Sealed");
				resultDesc1 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeResultPopup_Sealed_Desc1");
				resultDesc2 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeResultPopup_Sealed_Desc2");
				resultDesc1 = string.Format(formatString, redTag, resultDesc1);
				resultDesc2 = string.Format(formatString, grayTag, resultDesc2);
				starforce.UpgradeResultPopup.DestroyEffect.Initialize();
				starforce.UpgradeResultPopup.DestroyEffect.gameObject.SetActive(true);

				starforce.UpgradeResultPopup.DestroyedIcon.gameObject.SetActive(true);

				soundPath = @"Sound/Upgrade/EnchantDestroyed";
			}
			else if (resultLevel < prevLevel)
			{
				resultTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeResultPopup_LevelDown");
				resultDesc1 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeResultPopup_LevelDown_Desc");
				resultDesc1 = string.Format(formatString, redTag, resultDesc1);

				starforce.UpgradeResultPopup.FailEffect.Initialize();
				starforce.UpgradeResultPopup.FailEffect.gameObject.SetActive(true);

				soundPath = @"Sound/Upgrade/EnchantFail";
			}
			else if (resultLevel == prevLevel)
			{
				resultTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeResultPopup_NothingHappen");
				resultDesc1 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeResultPopup_NothingHappen_Desc1");
				resultDesc2 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeResultPopup_NothingHappen_Desc2");
				resultDesc1 = string.Format(formatString, yellowTag, resultDesc1);
				resultDesc2 = string.Format(formatString, grayTag, resultDesc2);

				starforce.UpgradeResultPopup.FailEffect.Initialize();
				starforce.UpgradeResultPopup.FailEffect.gameObject.SetActive(true);

				soundPath = @"Sound/Upgrade/EnchantFail";
			}
			else
			{
				resultTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeResultPopup_NormalSuccess");
				resultDesc1 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeResultPopup_NormalSuccess_Desc");
				resultDesc1 = string.Format(formatString, orangeTag, resultDesc1);

				starforce.UpgradeResultPopup.NormalEffect.Initialize();
				starforce.UpgradeResultPopup.NormalEffect.gameObject.SetActive(true);

				soundPath = @"Sound/Upgrade/EnchantSuccess";
			}

			// The max marker depends only on the new level equal to SelectedItem's MaxLevel, so it
			// can join any outcome that lands on that level. Its text goes on a new line under the
			// first description.
			if (SelectedItem.Base.Flyweight.Equip.Upgrade.MaxLevel == resultLevel)
			{
				// 최대레벨이면 MAX 출력
				starforce.UpgradeResultPopup.MaxIcon.gameObject.SetActive(true);
				var maxText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeResultPopup_MaxLevel");
				resultDesc1 = string.Format("{0}\n{1}{2}[-]", resultDesc1, orangeTag, maxText);
			}

			starforce.UpgradeResultPopup.Title.SetText(resultTitle);
			starforce.UpgradeResultPopup.Desc1.SetText(resultDesc1);
			starforce.UpgradeResultPopup.Desc2.SetText(resultDesc2);
			var resultSound = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(soundPath, true);
			NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(resultSound);

			// Old option rows are cleared first so the lines of a previous result do not remain.
			if (0 < starforce.UpgradeResultPopup.ResultList.Count)
			{
				starforce.UpgradeResultPopup.ResultList.RemoveAll();
				starforce.UpgradeResultPopup.ResultList.ResetPosition();
			}

			// 파괴시, 별이 변동되지 않았다면 강화전/강화후 옵션 변동 리스트를 리턴한다.
			if (resultLevel == prevLevel || item.Equip.IsSealed == true)
			{
				return;
			}

			// 강화 이후 아이템의 옵션 변동을 표시한다.
			var updatedItemOption = new Logic.NFeature.NProperty.NBattler.Option();
			// Each star row's option list is collected into an Option so that the integer values
			// can be compared type by type.
			updatedItemOption.Append(updatedDefaultFlyweight.Option);

			var prevDefaultFlyweightOption = new Logic.NFeature.NProperty.NBattler.Option();
			prevDefaultFlyweightOption.Append(prevDefaultFlyweight.Option);

			// 옵션 변동 타이틀을 넣어준다.
			var starCode = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_StarName");
			var titleListItem = starforce.UpgradeResultPopup.ResultList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NStarforceUpgrade.ResultListItem;
			var strFormat = "{0}{1}{2} > [-]{3}{4}{5}[-]";
			// Title row example: going from 4 to 5 stars shows 4 and the star word in gray, then "
			// > ", then 5 and the star word in red.
			titleListItem.SetType(NGameObject.NControl.NStarforceUpgrade.ResultListItem.EType.LargeText, string.Format(strFormat, grayTag, prevLevel, starCode, redTag, resultLevel, starCode), string.Empty);

			var container = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
			foreach (Logic.NTable.NSubFlyweight.Option.Type.EInteger type in System.Enum.GetValues(typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger)))
			{
				var label = container.SearchCode(type.ToString());
				if (label == null)
				{
					continue;
				}

				int newOption = updatedItemOption.GetInteger(type);
				int prevOption = prevDefaultFlyweightOption.GetInteger(type);

				// 전/후의 옵션이 모두 0이면 출력하지 않는다.
				if (newOption == 0 && prevOption == 0)
				{
					continue;
				}

				// 업그레이드 전/후의 옵션값 차이가 0이면 변동이 없는 것이므로 출력하지 않는다.
				int variationValue = updatedItemOption.GetInteger(type) - prevDefaultFlyweightOption.GetInteger(type);
				if (variationValue == 0)
				{
					continue;
				}


				int valueToDisplay = variationValue;

				// A positive change gets a plus sign and a negative one keeps its own minus: 10 to
				// 15 shows +5, and 15 to 12 shows -3.
				var valueString = string.Format("{0}{1} : {2}{3}[-]",
					grayTag,
					label.Label.Value,
					valueToDisplay < 0 ? string.Empty : "+",
					valueToDisplay
					);
				var listItem = starforce.UpgradeResultPopup.ResultList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NStarforceUpgrade.ResultListItem;
				listItem.SetType(NGameObject.NControl.NStarforceUpgrade.ResultListItem.EType.SmallText, valueString, string.Empty);
			}

			foreach (var listItem in starforce.UpgradeResultPopup.ResultList.ListItem)
			{
				var resultListItem = listItem.Item as NGameObject.NControl.NStarforceUpgrade.ResultListItem;
				listItem.Size = resultListItem.Size;
			}

			starforce.UpgradeResultPopup.ResultList.Sort();
		}

		/// <summary>
		/// Hides the result popup and its effects, then moves on. A sealed item goes to the
		/// transmission tab; any other item gets the upgrade tab rebuilt with its new stars and
		/// cost.
		/// </summary>
		public static void CloseUpgradeResultPopup()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var starforceUpgrade = Control;
			starforceUpgrade.UpgradeResultPopup.FailEffect.gameObject.SetActive(false);
			starforceUpgrade.UpgradeResultPopup.DestroyEffect.gameObject.SetActive(false);
			starforceUpgrade.UpgradeResultPopup.NormalEffect.gameObject.SetActive(false);
			starforceUpgrade.UpgradeResultPopup.gameObject.SetActive(false);

			if (SelectedItem.Equip.IsSealed)
			{
				SelectMenuTab(NGameObject.NControl.StarforceUpgrade.ETab.Transmission);
			}
			else
			{
				BuildUpgradeTab(SelectedItem);
			}
		}

		/// <summary>
		/// Shows the fail popup, whose OK button Initialize binds to CloseMenu.
		/// </summary>
		public static void OpenFailPopup()
		{
			var field = NGameObject.NObject.Static.Instance.Field;

			var failPopup = Control.FailPopup;
			failPopup.gameObject.SetActive(true);
		}

		/// <summary>
		/// Fills the support option row. Star catch shows no count and is enabled and checked
		/// whenever another star is possible. Lucky day, safety and protect show how many of their
		/// item the user holds, are enabled only with at least one, and start unchecked.
		/// </summary>
		private static void BuildUpgradeOptions(Logic.NFeature.Item item)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var upgrade = Control.UpgradeTab;

			upgrade.Starcatch.Count.SetText(string.Empty, false);

			if (item.Base.Flyweight.Equip.Upgrade.MaxLevel <= item.Equip.Count || item.Equip.DefaultFlyweight.Next == null)
			{
				upgrade.Starcatch.Button.SetState(false, true);
				upgrade.Starcatch.CheckMarker.SetActive(false);
			}
			else
			{
				upgrade.Starcatch.Button.SetState(true, true);
				upgrade.Starcatch.CheckMarker.SetActive(true);
			}
			


			var xString = "x";

			// The support items are the ones named by the next cost row.
			var itemFlyweight = SelectedItem.Equip.CostFlyweight.next;

			int luckyDayStackCount = Common.GetPeriodItemStackCount(itemFlyweight.LuckydayItem);
			upgrade.Luckyday.Count.SetText(xString + luckyDayStackCount);
			upgrade.Luckyday.Button.SetState(0 < luckyDayStackCount, true);
			upgrade.Luckyday.CheckMarker.SetActive(false);

			int safetyStackCount = Common.GetPeriodItemStackCount(itemFlyweight.SafetyItem);
			upgrade.Safety.Count.SetText(xString + safetyStackCount);
			upgrade.Safety.Button.SetState(0 < safetyStackCount, true);
			upgrade.Safety.CheckMarker.SetActive(false);

			int protectStackCount = Common.GetPeriodItemStackCount(itemFlyweight.ProtectItem);
			upgrade.Protect.Count.SetText(xString + protectStackCount);
			upgrade.Protect.Button.SetState(0 < protectStackCount, true);
			upgrade.Protect.CheckMarker.SetActive(false);
		}

		/// <summary>
		/// Sums the stack counts of every bag item with the flyweight's code, so stacks spread over
		/// several slots add up: stacks of 3 and 2 give 5.
		/// </summary>
		private static int GetItemCount(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
		{
			var ret = 0;
			foreach (var itemKV in Logic.Static.Entity.User.Bag.ItemTree)
			{
				var item = itemKV.Value;
				if (flyweight.Code != item.Base.Flyweight.Code)
				{
					continue;
				}

				ret += item.Normal.StackCount;
			}

			return ret;
		}

		/// <summary>
		/// Toggles star catch. It refuses and unchecks when the item has no next star or its star
		/// level has reached MaxLevel. The review is not rebuilt, because star catch does not enter
		/// UpdateUpgradeChances.
		/// </summary>
		public static void OnStarCatchSelected()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var upgrade = Control.UpgradeTab;
			if (SelectedItem.Equip.DefaultFlyweight.Next == null || SelectedItem.Base.Flyweight.Equip.Upgrade.MaxLevel <= SelectedItem.Equip.DefaultFlyweight.Level)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Upgrade_ImpossibleItem");
				upgrade.Starcatch.CheckMarker.SetActive(false);
				return;
			}

			upgrade.Starcatch.CheckMarker.SetActive(!upgrade.Starcatch.CheckMarker.activeSelf);
		}

		/// <summary>
		/// Toggles lucky day. The holding check comes first, then the level check, and each failure
		/// unchecks the marker. A successful toggle rebuilds the review so the chances follow the
		/// new marker state. Safety and protect below follow the same steps.
		/// </summary>
		public static void OnLuckyDaySelected()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var upgrade = Control.UpgradeTab;

			var itemFlyweight = SelectedItem.Equip.CostFlyweight.next;

			int luckyDayStackCount = Common.GetPeriodItemStackCount(itemFlyweight.LuckydayItem);
			if (luckyDayStackCount == 0)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Upgrade_NotEnoughOptionalScroll");
				upgrade.Luckyday.CheckMarker.SetActive(false);
				return;
			}

			if (SelectedItem.Equip.DefaultFlyweight.Next == null || SelectedItem.Base.Flyweight.Equip.Upgrade.MaxLevel <= SelectedItem.Equip.DefaultFlyweight.Level)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Upgrade_ImpossibleItem");
				upgrade.Luckyday.CheckMarker.SetActive(false);
				return;
			}

			upgrade.Luckyday.CheckMarker.SetActive(!upgrade.Luckyday.CheckMarker.activeSelf);
			BuildReview(SelectedItem);
		}

		public static void OnSafetySelected()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var upgrade = Control.UpgradeTab;

			var itemFlyweight = SelectedItem.Equip.CostFlyweight.next;
			int safetyStackCount = Common.GetPeriodItemStackCount(itemFlyweight.SafetyItem);
			if (safetyStackCount == 0)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Upgrade_NotEnoughOptionalScroll");
				upgrade.Safety.CheckMarker.SetActive(false);
				return;
			}

			if (SelectedItem.Equip.DefaultFlyweight.Next == null || SelectedItem.Base.Flyweight.Equip.Upgrade.MaxLevel <= SelectedItem.Equip.DefaultFlyweight.Level)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Upgrade_ImpossibleItem");
				upgrade.Safety.CheckMarker.SetActive(false);
				return;
			}

			upgrade.Safety.CheckMarker.SetActive(!upgrade.Safety.CheckMarker.activeSelf);
			BuildReview(SelectedItem);
		}

		public static void OnProtectSelected()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var upgrade = Control.UpgradeTab;

			var itemFlyweight = SelectedItem.Equip.CostFlyweight.next;
			int protectStackCount = Common.GetPeriodItemStackCount(itemFlyweight.ProtectItem);
			if (protectStackCount == 0)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Upgrade_NotEnoughOptionalScroll");
				upgrade.Protect.CheckMarker.SetActive(false);
				return;
			}

			if (SelectedItem.Equip.DefaultFlyweight.Next == null || SelectedItem.Base.Flyweight.Equip.Upgrade.MaxLevel <= SelectedItem.Equip.DefaultFlyweight.Level)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Upgrade_ImpossibleItem");
				upgrade.Protect.CheckMarker.SetActive(false);
				return;
			}

			upgrade.Protect.CheckMarker.SetActive(!upgrade.Protect.CheckMarker.activeSelf);
			BuildReview(SelectedItem);
		}
		/// <summary>
		/// Draws the item's icon on the upgrade tab, the mini game popup and both sides of the
		/// result popup, and the support item icons from the next cost row. It runs during
		/// BuildUpgradeTab, so the popups already have their icons when they open.
		/// </summary>
		private static void SetItemIcons()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var upgrade = Control.UpgradeTab;

			var itemFlyweight = SelectedItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			upgrade.ItemIcon.SetSpriteCustomSize(itemFlyweight.IconName, 2);

			var costFlyweight = SelectedItem.Equip.CostFlyweight.next;

			var luckyDayItemFlyweight = costFlyweight.LuckydayItem.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			var safetyItemFlyweight = costFlyweight.SafetyItem.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			var protectItemFlyweight = costFlyweight.ProtectItem.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			upgrade.Luckyday.ItemIcon.SetSprite(luckyDayItemFlyweight.IconName, false);
			upgrade.Safety.ItemIcon.SetSprite(safetyItemFlyweight.IconName, false);
			upgrade.Protect.ItemIcon.SetSprite(protectItemFlyweight.IconName, false);

			Control.UpgradeMiniGamePopup.ItemIcon.SetSpriteCustomSize(itemFlyweight.IconName, 2);
			Control.UpgradeResultPopup.ItemIconLeft.SetSpriteCustomSize(itemFlyweight.IconName, 2);
			Control.UpgradeResultPopup.ItemIconRight.SetSpriteCustomSize(itemFlyweight.IconName, 2);
		}

		#region 승화
		/// <summary>
		/// Loads the transmission target picker. The slot check stops a second load while one is
		/// already stored.
		/// </summary>
		public static void OpenTransmissionItemSelect()
		{
			var field = NGameObject.NObject.Static.Instance.Field;

			if (field.StarforceTransmissionItemSelect != null)
			{
				return;
			}

			field.StarforceTransmissionItemSelect = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NStarforceTransmission.TransmissionItemSelect>
										.Load(LoadCompleteTransmissionItemSelect);
		}
		/// <summary>
		/// Binds the close button, enables the picker and fills it through ListTransmissionItems;
		/// an empty list shows the empty description instead.
		/// </summary>
		private static void LoadCompleteTransmissionItemSelect(NGameObject.NObject.NField.NControl.NStarforceTransmission.TransmissionItemSelect objectControl)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.StarforceTransmissionItemSelect);

			var itemSelect = field.StarforceTransmissionItemSelect;
			var control = itemSelect.Control;
			control.CloseButton.Handler = new NField.NHandler.NControl.NStarforceUpgrade.NTransmission.NItemSelect.Close();

			control.Enable(true);

			ListTransmissionItems(AddList);

			if (control.List.Count == 0)
			{
				control.DescEmpty.Enable();
			}
		}

		/// <summary>
		/// Offers transmission targets with the same item code as SelectedItem and reports each one
		/// to the callback with whether it is equipped. Equipped items come first and leave out
		/// SelectedItem itself by ItemNo. Bag items are taken only from equipment groups and skip
		/// sealed items. The callback lets a caller supply its own row builder for the same filter.
		/// </summary>
		internal static void ListTransmissionItems(System.Action<Logic.NFeature.Item, bool> AddList)
		{
			// 현재 선택한 아이템은 파괴된 아이템
			var destroyItem = SelectedItem;

			// 장착아이템 세팅
			foreach (var suitSlot in Logic.Static.Entity.User.Property.Suit.SlotTree)
			{
				var checkingItem = suitSlot.Value.Item;

				// 파괴된 아이템 자신은 대상에서 제외
				if (checkingItem.Base.ItemNo == destroyItem.Base.ItemNo)
				{
					continue;
				}

				var checkCode = checkingItem.Base.Flyweight.Code;
				if (destroyItem.Base.Flyweight.Code.Equals(checkCode) == false)
				{
					continue;
				}

				AddList(checkingItem, true);
			}

			foreach (var bagSortElement in Logic.Static.Entity.User.Bag.SortTree)
			{
				var flyweight = bagSortElement.Key;
				if (flyweight.Equip.Null)
				{
					continue;
				}

				foreach (var checkingItem in bagSortElement.Value)
				{
					if (checkingItem.Equip.IsSealed == true)
					{
						continue;
					}

					var checkCode = checkingItem.Base.Flyweight.Code;
					if (destroyItem.Base.Flyweight.Code.Equals(checkCode) == false)
					{
						continue;
					}

					AddList(checkingItem, false);
				}
			}
		}
		/// <summary>
		/// Adds one picker row for logicItem with its name in gray, icon, equipped marker,
		/// potential grade when the item type has potential, star count and grade icon. The row
		/// keeps logicItem so that SelectTransmissionItem can read it back.
		/// </summary>
		private static void AddList(Logic.NFeature.Item logicItem, bool isEquipped)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var flyweight = logicItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			var listItem = field.StarforceTransmissionItemSelect.Control.List.Add(new UIBase.NComponent.NList.ListItem(), true);
			var nativeListItem = listItem as NGameObject.NControl.NStarforceTransmission.ListItem;
			nativeListItem.LogicItem = logicItem;
			nativeListItem.ButtonItemInfo.Handler = new NField.NHandler.NControl.NStarforceUpgrade.NTransmission.NItemSelect.ItemInfo();
			nativeListItem.ButtonSelect.Handler = new NField.NHandler.NControl.NStarforceUpgrade.NTransmission.NItemSelect.Select();
			var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language);
			nativeListItem.ItemName.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + language);
			nativeListItem.Icon.SetSpriteCustomSize(flyweight.IconName, 2);

			if (isEquipped)
			{
				nativeListItem.IsEquiped.SetActive(true);
			}
			else
			{
				nativeListItem.IsEquiped.SetActive(false);
			}

			if (logicItem.Base.Flyweight.Equip.Potential.Null == false)
			{
				var potentialGrade = logicItem.Equip.GetPotentialGrade();
				var potentialGradeFlyweight = Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance
																	.IndexContainer[potentialGrade];
				// If no potential grade entry is found, the method returns here, before the star
				// count and grade icon are set.
				if (potentialGradeFlyweight == null) { return; }

				nativeListItem.ItemPotential.SetSprite(potentialGradeFlyweight.BagIconName, false);
			}

			if (logicItem.Equip.Count == 0)
			{
				nativeListItem.Upgrade.SetActive(false);
			}
			else
			{
				nativeListItem.Upgrade.SetActive(true);
				nativeListItem.ItemUpgrade.SetText(logicItem.Equip.Count);
			}
			nativeListItem.ItemGrade.SetSprite(flyweight.Equip.Grade.IconName.Value, false);



		}

		/// <summary>
		/// Handles a picker row's select button. The picker is unloaded first, then the pressed row
		/// is taken from UIBase.NComponent.Static.Instance.Temp. When that is null, nothing is
		/// chosen.
		/// </summary>
		public static void SelectTransmissionItem()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NStarforceTransmission.TransmissionItemSelect>
			   .Unload(field.StarforceTransmissionItemSelect);
			field.StarforceTransmissionItemSelect = null;

			//리스트 아이템 검증
			var selectedButton = UIBase.NComponent.Static.Instance.Temp;
			if(null == selectedButton)
			{
				return;
			}

			SelectTransmissionItem(selectedButton.GetComponent<NGameObject.NControl.NStarforceTransmission.ListItem>().LogicItem);
		}

		/// <summary>
		/// Sets the chosen target on the tab and makes the send button ready.
		/// </summary>
		internal static void SelectTransmissionItem(Logic.NFeature.Item item)
		{
			// transmissionItem is what SendTransmission sends as the target.
			Control.TransmissionTab.transmissionItem = item;

			// 아이콘 세팅
			var flyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			Control.TransmissionTab.IconTo.SetSpriteCustomSize(flyweight.IconName, 2);

			//강화창에서 전송버튼 활성화
			Control.TransmissionTab.ButtonTransmission.Basic.SetActive(false);
			Control.TransmissionTab.ButtonTransmission.Active.SetActive(true);

			//아이템 선택 버튼 텍스트를 Change 스트링으로 변경
			var transmissionSelectLabel = Control.TransmissionTab.ButtonItemSelect.GetComponent<UIBase.NComponent.CUIText>();
			var changeFormat = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceTransmission_Equip_Change");
			transmissionSelectLabel.SetText(changeFormat);
		}

		/// <summary>
		/// Refuses with a notice while the send button still has its Basic look, which means no
		/// target was chosen. It also does nothing if the confirm popup is already loaded.
		/// </summary>
		public static void OpenTransmissionConfirmPopup()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			if (Control.TransmissionTab.ButtonTransmission.Basic.activeSelf)
			{
				//ITem not set
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Transmission_Button_Not_Ready");
				return;
			}

			if (field.StarforceTransmissionConfirmPopup != null)
			{
				return;
			}

			field.StarforceTransmissionConfirmPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NStarforceTransmission.TransmissionConfirmPopup>
									.Load(LoadCompleteTransmissionConfirmPopup);
		}
		private static void LoadCompleteTransmissionConfirmPopup(NGameObject.NObject.NField.NControl.NStarforceTransmission.TransmissionConfirmPopup objectControl)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.StarforceTransmissionConfirmPopup);

			var confirmPopup = field.StarforceTransmissionConfirmPopup;
			var control = confirmPopup.Control;
			control.ButtonConfirm.Handler = new NField.NHandler.NControl.NStarforceUpgrade.NTransmission.NConfirm.Confirm();
			control.ButtonCancel.Handler = new NField.NHandler.NControl.NStarforceUpgrade.NTransmission.NConfirm.Cancel();
			control.Enable(true);
		}

		/// <summary>
		/// Unloads the confirm popup, then sends the destroyed item and the chosen target by
		/// ItemNo. Both are read from the tab, as set by BuildTransmissionTab and
		/// SelectTransmissionItem.
		/// </summary>
		public static void SendTransmission()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NStarforceTransmission.TransmissionConfirmPopup>
			  .Unload(field.StarforceTransmissionConfirmPopup);
			field.StarforceTransmissionConfirmPopup = null;

			var destroyItem = Control.TransmissionTab.destroyedItem;
			var transmissionItem = Control.TransmissionTab.transmissionItem;
			Logic.NPerform.NGame.NItem.QA_Transmission.Send(destroyItem.Base.ItemNo, transmissionItem.Base.ItemNo);
		}

		public static void StartTransmissionEffect()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			Control.TransmissionTab.state = NGameObject.NControl.NStarforceUpgrade.TransmissionTab.State.Start;
		}

		/// <summary>
		/// Shows the transmission result. Item is stored right after Load because
		/// LoadCompleteTransmissionResultPopup reads it, so the code relies on the callback running
		/// after Load returns.
		/// </summary>
		public static void OpenTransmissionSuccess(Logic.NFeature.Item item)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			// The item popup's upgrade popup shows its own result popup.
			if (field.StarforceUpgrade == null) { NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.OpenTransmissionSuccess(item); return; }

			field.StarforceTransmissionResultPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NStarforceTransmission.TransmissionResultPopup>
									.Load(LoadCompleteTransmissionResultPopup);
			field.StarforceTransmissionResultPopup.Item = item;
		}

		/// <summary>
		/// Both icons show the result item. The toad hammer result instead draws its source side
		/// from a saved icon name.
		/// </summary>
		private static void LoadCompleteTransmissionResultPopup(NGameObject.NObject.NField.NControl.NStarforceTransmission.TransmissionResultPopup objectControl)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.StarforceTransmissionResultPopup);

			var transmissionResultPopup = field.StarforceTransmissionResultPopup;
			var control = field.StarforceTransmissionResultPopup.Control;
			var item = transmissionResultPopup.Item;
			control.ButtonConfirm.Handler = new NField.NHandler.NControl.NStarforceUpgrade.NTransmission.NResult.Confirm();

			var flyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			control.IconFrom.SetSpriteCustomSize(flyweight.IconName, 2);
			control.IconTo.SetSpriteCustomSize(flyweight.IconName, 2);

			control.Enable(true);
		}
		#endregion


	#region 토드망치
		/// <summary>
		/// Loads the toad hammer target picker unless one is already stored in the slot.
		/// </summary>
		public static void OpenToadHammerItemSelect()
		{
			var field = NGameObject.NObject.Static.Instance.Field;

			if (field.StarforceToadHammerItemSelect != null) { return; }

			field.StarforceToadHammerItemSelect = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NStarforceToadHammer.ToadHammerItemSelect>
										.Load(LoadCompleteToadHammerItemSelect);
		}
		/// <summary>
		/// Binds the close button, enables the picker and fills it through ListToadHammerItems; an
		/// empty list shows the empty description instead.
		/// </summary>
		private static void LoadCompleteToadHammerItemSelect(NGameObject.NObject.NField.NControl.NStarforceToadHammer.ToadHammerItemSelect objectControl)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.StarforceToadHammerItemSelect);

			var control = field.StarforceToadHammerItemSelect.Control;

			control.CloseButton.Handler = new NField.NHandler.NControl.NStarforceUpgrade.NToadHammer.NItemSelect.Close();
			control.Enable(true);

			ListToadHammerItems(AddToadHammerList);

			if (control.List.Count == 0)
			{
				control.DescEmpty.Enable();
			}
		}

		/// <summary>
		/// Offers the toad hammer targets that pass CheckToadHammerCondition against SelectedItem:
		/// equipped items first, then unsealed bag items from equipment groups. The callback
		/// receives each item with whether it is equipped.
		/// </summary>
		internal static void ListToadHammerItems(System.Action<Logic.NFeature.Item, bool> AddToadHammerList)
		{
			// 현재 선택한 아이템 (오른쪽 윈도우)
			var srcItem = SelectedItem;

			// 장착아이템 리스트 세팅
			foreach (var suitSlot in Logic.Static.Entity.User.Property.Suit.SlotTree)
			{
				var dstItem = suitSlot.Value.Item;

				// 필터링 
				var isAccept = CheckToadHammerCondition(srcItem, dstItem);
				if (isAccept == false)
				{
					continue; 
				}

				AddToadHammerList(dstItem, true);
			}

			// 인벤토리 아이템 리스트 세팅
			foreach (var bagSortElement in Logic.Static.Entity.User.Bag.SortTree)
			{
				var flyweight = bagSortElement.Key;
				if (flyweight.Equip.Null) { continue; }

				foreach (var dstItem in bagSortElement.Value)
				{
					if (dstItem.Equip.IsSealed == true) { continue; }

					// 필터링 
					var isAccept = CheckToadHammerCondition(srcItem, dstItem);
					if (isAccept == false)
					{
						continue;
					}

					AddToadHammerList(dstItem, false);
				}
			}
		}

		/// <summary>
		/// Decides whether dstItem may receive srcItem's stars. Three rules must all pass: a
		/// matching weapon type or part, a window on required level and grade, and a large enough
		/// MaxLevel on the target.
		/// </summary>
		private static bool CheckToadHammerCondition(Logic.NFeature.Item srcItem, Logic.NFeature.Item dstItem)
		{
			var srcFlyweight = srcItem.Base.Flyweight;
			var dstFlyweight = dstItem.Base.Flyweight;
			var isSameTypeOrParts = false;

			var srcCl = srcFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			var dstCl = dstFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;


			#region 타입이 동일한지 부위가 동일한지 혹은 서로 양립 가능한 착용 부위인지
			// When both items have a weapon type, only the weapon type codes are compared.
			// Otherwise the part codes must match, or the target's part must appear in the source
			// part's incompatible parts list, which counts as a match here.
			if (srcCl.Equip.WeaponType != null &&
				dstCl.Equip.WeaponType != null)
			{
				if (srcCl.Equip.WeaponType.Code.Value.Equals(dstCl.Equip.WeaponType.Code.Value) == true)
				{
					isSameTypeOrParts = true;
				}
			}
			else
			{
				var srcParts = srcFlyweight.Equip.Parts;
				var dstParts = dstFlyweight.Equip.Parts;

				if (srcParts.Code.Value.Equals(dstParts.Code.Value))
				{
					isSameTypeOrParts = true;
				}
				else
				{
					foreach (var incompatiblePart in srcParts.IncompatiblePartsElements)
					{
						if (incompatiblePart.CodeRef.Flyweight.Code.Value.Equals(dstParts.Code.Value))
						{
							isSameTypeOrParts = true;
							break;
						}
					}
				}
			}

			if (isSameTypeOrParts == false)
			{
				return false;
			}
			#endregion

			#region 필요레벨 차이 0~20, 등급차이 1~2(동일레벨) -2~2(다른레벨)인지 체크
			var srcLevel = srcFlyweight.Equip.Level;
			var dstLevel = dstFlyweight.Equip.Level;

			int levelOffset = dstLevel - srcLevel;

			var srcGrade = srcCl.Equip.Grade;
			int packedAddTypeSrc = System.Convert.ToInt32(srcGrade.type);

			var dstGrade = dstCl.Equip.Grade;
			int packedAddTypeDst = System.Convert.ToInt32(dstGrade.type);

			int type_offset = packedAddTypeDst - packedAddTypeSrc;

			// levelOffset is the target's required level minus the source's and must be 0 to 20.
			// At equal level the target grade must be 1 or 2 steps above the source; at a higher
			// level it may differ by up to 2 steps either way. Example: a source at level 100 with
			// grade 3 and a target at level 110 with grade 1 give offsets 10 and -2, which pass;
			// at level 100 the same grades fail.
			if(levelOffset < 0 || levelOffset > 20) { return false; }

			if(levelOffset == 0)
			{
				if(type_offset <=0 || type_offset >= 3)
				{
					return false;
				}
			}
			else if(levelOffset > 0)
			{
				if(type_offset <= -3 || type_offset >= 3)
				{
					return false;
				}
			}
			#endregion

			#region 소스아이템 강화레벨(srcDefaultLevel - 1)과 대상아이템 맥스 강화레벨(dstMaxUpgradeLevel) 비교
			var srcDefaultLevel = srcItem.Equip.DefaultFlyweight.Level;
			var dstMaxUpgradeLevel = dstFlyweight.Equip.Upgrade.MaxLevel;
			// The target's MaxLevel must be at least the source's star level minus one, so a
			// source at 10 stars needs a target MaxLevel of 9 or more.
			if(dstMaxUpgradeLevel < (srcDefaultLevel - 1))
			{
				return false;
			}
			#endregion

			return true;
		}
		/// <summary>
		/// Adds one picker row like AddList does, plus the required level as "Lv." text. The
		/// potential grade entry is looked up first. If it cannot be found, the item is left out of
		/// the list, and the error is logged only when the key is absent from the container.
		/// </summary>
		private static void AddToadHammerList(Logic.NFeature.Item logicItem, bool isEquipped)
		{

			// 현재 아이템의 잠재등급
			var potentialGrade = logicItem.Equip.GetPotentialGrade();
			Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight potentialGradeFlyweight = null;
			try
			{
				potentialGradeFlyweight = Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance
																	.IndexContainer[potentialGrade];
			}
			catch (System.Exception e)
			{
				if (Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance.IndexContainer.ContainsKey
					((System.UInt16)potentialGrade) == false)
				{
					Swift.Infra.Trace.Breadcrumb("PotentialGrade " + potentialGrade + " is not exist.");
					Swift.Infra.Trace.Exception(e);
				}
			}

			if (potentialGradeFlyweight == null) { return; }



			var field = NGameObject.NObject.Static.Instance.Field;
			var flyweight = logicItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			var listItem = field.StarforceToadHammerItemSelect.Control.List.Add(new UIBase.NComponent.NList.ListItem(), true);
			var nativeListItem = listItem as NGameObject.NControl.NStarforceToadHammer.ToadHammerListItem;
			nativeListItem.LogicItem = logicItem;
			nativeListItem.ButtonItemInfo.Handler = new NField.NHandler.NControl.NStarforceUpgrade.NToadHammer.NItemSelect.ItemInfo();
			nativeListItem.ButtonSelect.Handler = new NField.NHandler.NControl.NStarforceUpgrade.NToadHammer.NItemSelect.Select();
			var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language);
			nativeListItem.ItemName.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + language);
			nativeListItem.ItemLevel.SetText("Lv." + flyweight.Equip.Level);
			nativeListItem.Icon.SetSpriteCustomSize(flyweight.IconName, 2);

			if (isEquipped)
			{
				nativeListItem.IsEquiped.SetActive(true);
			}
			else
			{
				nativeListItem.IsEquiped.SetActive(false);
			}

			nativeListItem.ItemPotential.SetSprite(potentialGradeFlyweight.BagIconName, false);


			if (logicItem.Equip.Count == 0)
			{
				nativeListItem.Upgrade.SetActive(false);
			}
			else
			{
				nativeListItem.Upgrade.SetActive(true);
				nativeListItem.ItemUpgrade.SetText(logicItem.Equip.Count);
			}
			nativeListItem.ItemGrade.SetSprite(flyweight.Equip.Grade.IconName.Value, false);
		}

		/// <summary>
		/// Follows the same flow as SelectTransmissionItem: it unloads the picker and then takes
		/// the pressed row from Temp.
		/// </summary>
		public static void SelectToadHammerItem()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NStarforceToadHammer.ToadHammerItemSelect>
				.Unload(field.StarforceToadHammerItemSelect);
			field.StarforceToadHammerItemSelect = null;

			//리스트 아이템 검증
			var selectedButton = UIBase.NComponent.Static.Instance.Temp;
			if (null == selectedButton)
			{
				return;
			}

			SelectToadHammerItem(selectedButton.GetComponent<NGameObject.NControl.NStarforceToadHammer.ToadHammerListItem>().LogicItem);
		}

		/// <summary>
		/// Fills the target slot with dstItem and the result slot with a preview built from the
		/// source.
		/// </summary>
		internal static void SelectToadHammerItem(Logic.NFeature.Item dstItem)
		{
			// DstItem is what SendToadHammer sends as the target.
			var toadHammer = Control.ToadHammerTab;
			toadHammer.DstItem = dstItem;

			// DstIitem을 세팅한다.
			toadHammer.GradeTo.Enable();
			toadHammer.PotentialTo.Enable();
			toadHammer.UpgradeTo.Enable();
			toadHammer.EmptyTo.SetActive(false);

			var flyweight = dstItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			toadHammer.IconTo.SetSpriteCustomSize(flyweight.IconName, 2);
			toadHammer.GradeTo.SetSprite(flyweight.Equip.Grade.IconName.Value, false);

			var potentialGrade = dstItem.Equip.GetPotentialGrade();
			var potentialGradeFlyweight = Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance
				.IndexContainer[potentialGrade];
			toadHammer.PotentialTo.SetSprite(potentialGradeFlyweight.BagIconName, false);

			if (dstItem.Equip.Count == 0)
			{
				toadHammer.UpgradeToObject.SetActive(false);
			}
			else
			{
				toadHammer.UpgradeToObject.SetActive(true);
				toadHammer.UpgradeTo.SetText(dstItem.Equip.Count);
			}

			// ResutlItem을 세팅한다.
			var srcItem = SelectedItem;

			toadHammer.GradeResult.Enable();
			toadHammer.PotentialResult.Enable();
			toadHammer.UpgradeResult.Enable();
			toadHammer.EmptyResult.SetActive(false);

			// The result preview uses the target's icon and grade together with the source's
			// potential grade and stars.
			toadHammer.IconResult.SetSpriteCustomSize(flyweight.IconName, 2);
			toadHammer.GradeResult.SetSprite(flyweight.Equip.Grade.IconName.Value, false);

			// 잠재등급은 상한 적용
			var dstPotentialGrade = srcItem.Equip.GetPotentialGrade();
			// A potential grade above 2 is shown as 2: a source at 4 previews 2, and a source at 1
			// previews 1.
			if (dstPotentialGrade > 2)
			{
				dstPotentialGrade = 2;
			}
			var dstPotentialGradeFlyweight = Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance
				.IndexContainer[dstPotentialGrade];
			toadHammer.PotentialResult.SetSprite(dstPotentialGradeFlyweight.BagIconName, false);

			// count 는 1 감소
			var dstItemCount = srcItem.Equip.Count - 1;
			if (dstItemCount == 0)
			{
				toadHammer.UpgradeResultObject.SetActive(false);
			}
			else
			{
				toadHammer.UpgradeResultObject.SetActive(true);
				toadHammer.UpgradeResult.SetText(dstItemCount);
			}

			// 아이템 선택 버튼의 텍스트를 Change 스트링으로 변경한다.
			var selectButton = Control.ToadHammerTab.ButtonItemSelect.GetComponent<UIBase.NComponent.CUIText>();
			var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceToadHammer_Equip_Change");
			selectButton.SetText(message);

			// The Active look marks the tab as ready for OpenToadHammerConfirmPopup.
			Control.ToadHammerTab.ButtonTransmission.Basic.SetActive(false);
			Control.ToadHammerTab.ButtonTransmission.Active.SetActive(true);
		}

		/// <summary>
		/// Refuses with a notice while the send button has its Basic look, and does nothing if the
		/// confirm popup is already loaded.
		/// </summary>
		public static void OpenToadHammerConfirmPopup()
		{
			var field = NGameObject.NObject.Static.Instance.Field;

			if (Control.ToadHammerTab.ButtonTransmission.Basic.activeSelf)
			{
				//Item not set
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ToadHammer_Button_Not_Ready");
				return;
			}

			if (field.StarforceToadHammerConfirmPopup != null)
			{
				return;
			}

			field.StarforceToadHammerConfirmPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NStarforceToadHammer.ToadHammerConfirmPopup>
									.Load(LoadCompleteToadHammerConfirmPopup);
		}
		private static void LoadCompleteToadHammerConfirmPopup(NGameObject.NObject.NField.NControl.NStarforceToadHammer.ToadHammerConfirmPopup objectControl)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.StarforceToadHammerConfirmPopup);

			var confirmPopup = field.StarforceToadHammerConfirmPopup;
			var control = confirmPopup.Control;
			control.ButtonConfirm.Handler = new NField.NHandler.NControl.NStarforceUpgrade.NToadHammer.NConfirm.Confirm();
			control.ButtonCancel.Handler = new NField.NHandler.NControl.NStarforceUpgrade.NToadHammer.NConfirm.Cancel();
			control.Enable(true);
		}

		/// <summary>
		/// Unloads the confirm popup, then sends the source and target by ItemNo, reading SrcItem
		/// and DstItem as BuildToadHammerTab and SelectToadHammerItem left them.
		/// </summary>
		public static void SendToadHammer()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NStarforceToadHammer.ToadHammerConfirmPopup>
			  .Unload(field.StarforceToadHammerConfirmPopup);
			field.StarforceToadHammerConfirmPopup = null;

			var srcItem = Control.ToadHammerTab.SrcItem;
			var dstItem = Control.ToadHammerTab.DstItem;
			Logic.NPerform.NGame.NItem.QA_ToadHammer.Send(srcItem.Base.ItemNo, dstItem.Base.ItemNo);
		}

		public static void StartToadHammerEffect()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			Control.ToadHammerTab.state = NGameObject.NControl.NStarforceUpgrade.ToadHammerTab.State.Start;
		}

		/// <summary>
		/// Uses the same item popup delegation and the same Item handoff after Load as
		/// OpenTransmissionSuccess.
		/// </summary>
		public static void OpenToadHammerSuccess(Logic.NFeature.Item item)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			if (field.StarforceUpgrade == null) { NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.OpenToadHammerSuccess(item); return; }

			field.StarforceToadHammerResultPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader
										<NGameObject.NObject.NField.NControl.NStarforceToadHammer.ToadHammerResultPopup>.Load(LoadCompleteToadHammerResultPopup);
			field.StarforceToadHammerResultPopup.Item = item;
		}
		private static void LoadCompleteToadHammerResultPopup(NGameObject.NObject.NField.NControl.NStarforceToadHammer.ToadHammerResultPopup objectControl)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.StarforceToadHammerResultPopup);

			var control = field.StarforceToadHammerResultPopup.Control;
			control.ButtonConfirm.Handler = new NField.NHandler.NControl.NStarforceUpgrade.NToadHammer.NResult.Confirm();

			// IconFrom uses the name saved when the source was shown, and IconTo uses the result
			// item's icon.
			var itemIconName = Control.ToadHammerTab.IconFromName;
			var control1 = field.StarforceToadHammerResultPopup.Item;
			var flyweight1 = control1.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			control.IconFrom.SetSpriteCustomSize(itemIconName, 2);
			control.IconTo.SetSpriteCustomSize(flyweight1.IconName, 2);

			control.Enable(true);
		}

		/// <summary>
		/// Item is read before the popup is unloaded, because the popup object holds it; the tab is
		/// then reset for that item.
		/// </summary>
		public static void ConfirmToadHammerSuccess()
		{
			var field = NGameObject.NObject.Static.Instance.Field;

			var item = field.StarforceToadHammerResultPopup.Item;

			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NStarforceToadHammer.ToadHammerResultPopup>
			  .Unload(field.StarforceToadHammerResultPopup);
			field.StarforceToadHammerResultPopup = null;
			ConfirmToadHammerSuccess(item);
		}

		internal static void ConfirmToadHammerSuccess(Logic.NFeature.Item item)
		{
			// The result item becomes SelectedItem. With zero stars the upgrade tab opens;
			// otherwise the toad hammer tab is reset as BuildToadHammerTab does it, with the new
			// item as source and an empty target.
			SelectedItem = item;

			if (item.Equip.Count == 0)
			{
				// count가 0이면 강화창으로 돌아간다.
				SelectMenuTab(NGameObject.NControl.StarforceUpgrade.ETab.Upgrade);
			}
			else
			{
				var toadHammer = Control.ToadHammerTab;
				toadHammer.SrcItem = item;
				toadHammer.DstItem = null;

				var dstItemFlyweight = toadHammer.SrcItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

				toadHammer.IconFrom.SetSpriteCustomSize(dstItemFlyweight.IconName, 2);
				toadHammer.IconFromName = dstItemFlyweight.IconName;

				toadHammer.GradeFrom.SetSprite(dstItemFlyweight.Equip.Grade.IconName.Value, false);

				var potentialGrade = toadHammer.SrcItem.Equip.GetPotentialGrade();
				var potentialGradeFlyweight = Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance
																	.IndexContainer[potentialGrade];
                toadHammer.PotentialFrom.SetSprite(potentialGradeFlyweight.BagIconName, false);

				// The count is above zero in this branch, so the star count is always shown.
				toadHammer.UpgradeFromObject.SetActive(true);
				toadHammer.UpgradeFrom.SetText(toadHammer.SrcItem.Equip.Count);

				toadHammer.IconTo.SetDefault();
				toadHammer.GradeTo.Disable();
				toadHammer.PotentialTo.Disable();
				toadHammer.UpgradeTo.Disable();
				toadHammer.EmptyTo.SetActive(true);

				toadHammer.IconResult.SetDefault();
				toadHammer.GradeResult.Disable();
				toadHammer.PotentialResult.Disable();
				toadHammer.UpgradeResult.Disable();
				toadHammer.EmptyResult.SetActive(true);

				Control.ToadHammerTab.ButtonTransmission.Basic.SetActive(true);
				Control.ToadHammerTab.ButtonTransmission.Active.SetActive(false);
			}
			
		}


	#endregion 토드망치

		#region 복구
		/// <summary>
		/// Opens the restore popup for the sealed SelectedItem. From the item popup the star force
		/// screen is loaded first, and its LoadComplete opens the popup.
		/// </summary>
		public static void OpenRestorePopup()
		{
			// OpenMenu can return without loading, so the flag is set only when a load actually
			// began.
			if (Control == null)
			{
				OpenMenu();
				openRestoreOnLoad = NGameObject.NObject.Static.Instance.Field.StarforceUpgrade != null;
				return;
			}

			// The popup starts on its main dialog, with input free and the effect hidden; the ask
			// and result dialogs open later.
			var restore = Control.RestorePopup;
			restore.gameObject.SetActive(true);
			restore.MainDialog.Root.SetActive(true);
			restore.MainDialog.InputBlock.SetActive(false);
			restore.MainDialog.Effect.gameObject.SetActive(false);
			restore.AskDialog.Root.SetActive(false);
			restore.ResultDialog.Root.SetActive(false);

			// Both closing buttons use the screen's own close handler, which refreshes the item.
			restore.MainDialog.ConfirmButton.Handler = new NField.NHandler.NControl.NStarforceUpgrade.OpenRestoreAsk();
			restore.MainDialog.CloseButton.Handler = Control.CloseButton.Handler;
			restore.AskDialog.ConfirmButton.Handler = new NField.NHandler.NControl.NStarforceUpgrade.StartRestore();
			restore.AskDialog.CancelButton.Handler = new NField.NHandler.NControl.NStarforceUpgrade.CloseRestoreAsk();
			restore.ResultDialog.ConfirmButton.Handler = Control.CloseButton.Handler;

			var flyweight = SelectedItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			restore.MainDialog.ItemIcon.SetSpriteCustomSize(flyweight.IconName, 2);
			// The cost shown is the money value of the item's unseal cost row.
			restore.MainDialog.Crystal.SetText(NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)SelectedItem.Equip.UnsealCostFlyweight.Money.Value));
		}

		/// <summary>
		/// Shows the ask dialog over the main dialog, pushes its cancel button onto the back-button
		/// stack and shows the unseal cost again.
		/// </summary>
		public static void OpenRestoreAsk()
		{
			var askDialog = Control.RestorePopup.AskDialog;
			askDialog.Root.SetActive(true);
			NGameObject.NControl.StackBackButton.Push(askDialog.CancelButton);
			askDialog.Crystal.SetText(NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)SelectedItem.Equip.UnsealCostFlyweight.Money.Value));
		}

		public static void CloseRestoreAsk()
		{
			Control.RestorePopup.AskDialog.Root.SetActive(false);
		}

		/// <summary>
		/// Sends the unseal request and plays the effect with input blocked; the popup calls
		/// OpenRestoreResult when the effect ends.
		/// </summary>
		public static void StartRestore()
		{
			var restore = Control.RestorePopup;
			CloseRestoreAsk();
			restore.MainDialog.InputBlock.SetActive(true);
			Logic.NPerform.NGame.NItem.QA_Unseal.Send(SelectedItem.Base.ItemNo);
			restore.StartEffect();
		}

		/// <summary>
		/// Frees input again and shows the result dialog with the item's icon and localized name.
		/// </summary>
		public static void OpenRestoreResult()
		{
			var restore = Control.RestorePopup;
			restore.MainDialog.InputBlock.SetActive(false);
			restore.ResultDialog.Root.SetActive(true);

			var flyweight = SelectedItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			restore.ResultDialog.ItemIcon.SetSpriteCustomSize(flyweight.IconName, 2);
			restore.ResultDialog.itemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language));
		}
		#endregion 복구

		#region 초기화
		/// <summary>
		/// Shows the reset confirmation with the item's localized name. The cancel handler is bound
		/// on every opening, and the cancel button is pushed onto the back-button stack.
		/// </summary>
		public static void OpenInitializeAskPopup()
		{
			var askPopup = Control.InitializeAskPopup;
			askPopup.gameObject.SetActive(true);
			askPopup.CancelButton.Handler = new NField.NHandler.NControl.NStarforceUpgrade.CancelInitializeAskPopup();
			NGameObject.NControl.StackBackButton.Push(askPopup.CancelButton);

			var flyweight = SelectedItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			askPopup.ItemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language));
		}

		/// <summary>
		/// As with the upgrade notice, only one shortage is reported and money comes first.
		/// </summary>
		public static void OpenInitializeLackPopup(ulong lackMoney, int lackItem)
		{
			var lackPopup = Control.InitializeLackPopup;
			lackPopup.gameObject.SetActive(true);
			lackPopup.OkButton.Handler = new NField.NHandler.NControl.NStarforceUpgrade.CloseInitializeLackPopup();

			// If both values are zero, the description is left empty.
			var descMsg = string.Empty;
			if (0ul < lackMoney)
			{
				var format = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeLackPopup_MethoDesc");
				descMsg = string.Format(format, NGameProcess.NField.NFunction.Common.FormatMoneyType(lackMoney));
			}
			else if (0 < lackItem)
			{
				var format = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIStarforceUpgrade_UpgradeLackPopup_ScrollDesc");
				descMsg = string.Format(format, lackItem);
			}
			lackPopup.DescText.SetText(descMsg);
		}

		public static void CloseInitializeAskPopup()
		{
			Control.InitializeAskPopup.gameObject.SetActive(false);
		}

		public static void CloseInitializeLackPopup()
		{
			Control.InitializeLackPopup.gameObject.SetActive(false);
		}

		/// <summary>
		/// The upgrade tab is rebuilt, since the reset item starts again from zero stars.
		/// </summary>
		public static void CloseInitializeResultPopup()
		{
			Control.InitializeResultPopup.gameObject.SetActive(false);
			BuildUpgradeTab(SelectedItem);
		}
		#endregion 초기화
	}
}
