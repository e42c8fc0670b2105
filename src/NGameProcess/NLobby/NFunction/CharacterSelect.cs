/*
 * Lays out the lobby's character select screen as pages of slots, one slot per attach point, and
 * tracks which character is selected. Initialize must run first: it creates the slot copies that
 * every other method reads, and their count is the page size. A slot's offset is its position in
 * the account's characters sorted by creation time, counted across pages. RefreshAllSlots redraws
 * the current page and clears the selection, so callers then select through SelectCharacter or
 * selectFirstOnPage. The page and the last selected character number persist between calls, so
 * reopening the screen returns to the character chosen before.
 */
namespace NGameProcess.NLobby.NFunction
{
	using System.Collections.Generic;
	using UnityEngine;
	using ClientLogic.Table.NFlyweight.NLanguage;
	using NGameObject.NControl.NCharacterSelect;
	using CharacterData = Logic.NFeature.Account.CharacterData;
	using NControl = NGameProcess.NLobby.NHandler.NControl;

	/// <summary>
	/// Character select screen: one slot per attach point and page, filled in creation order with
	/// the account's characters, then free slots, then slots to buy.
	/// </summary>
	public static class CharacterSelect
	{
		/// <summary>
		/// Slot copies in attach point order; their count is the page size used in every page and
		/// offset computation.
		/// </summary>
		private static List<CharacterSlotItem> slotList = new List<CharacterSlotItem>();
		/// <summary>
		/// Zero-based index of the page shown, kept within the page count by RefreshAllSlots.
		/// </summary>
		private static int page = 0;
		/// <summary>
		/// charNo of the character selected last; 0 until a selection is made, and kept across
		/// redraws and reopening.
		/// </summary>
		private static long lastCharNo = 0;

		private static NGameObject.NObject.NLobby.NControl.CharacterSelect Object
		{
			get { return NGameObject.NObject.Static.Instance.Lobby.CharacterSelect; }
		}

		/// <summary>
		/// Binds the buttons and puts one copy of the slot template on every attach point.
		/// </summary>
		public static void Initialize()
		{
			NGameObject.NControl.CharacterSelect control = Object.Control;

			control.StartGameButton.Handler = new NControl.NCharacterSelect.StartGame();
			control.CreateCharacterButton.Handler = new NControl.NCharacterSelect.Create();
			control.DeleteCharacterButton.Handler = new NControl.NCharacterSelect.Delete();
			control.ReturnButton.Handler = new NControl.NCharacterSelect.ReturnTitle();
			control.BuyCashButton.Handler = new NControl.NCharacterSelect.BuyCash();
			control.PageLeft.Handler = new NControl.NCharacterSelect.PageLeft();
			control.PageRight.Handler = new NControl.NCharacterSelect.PageRight();
			control.BurningEventButton.Handler = new NControl.NCharacterSelect.BurningEventDesc();
			control.BlessingInfo.Button.Handler = new NControl.NCharacterSelect.ShowBlessingInfo();

			slotList.Clear();
			// The template stays hidden and only its copies are shown.
			control.SlotItem.gameObject.SetActive(false);
			foreach (GameObject attachPoint in control.AttachPoint) {
				CharacterSlotItem slot = UnityEngine.Object.Instantiate(control.SlotItem) as CharacterSlotItem;
				slot.transform.parent = attachPoint.transform;
				slot.transform.localPosition = Vector3.zero;
				slot.transform.localScale = Vector3.one;
				slot.gameObject.SetActive(true);
				slot.CharacterSelectButton.Handler = new NControl.NCharacterSelect.SelectCharacter();
				// Each slot's buttons are keyed with that slot, so one handler type serves every
				// slot.
				slot.CharacterSelectButton.SetReturnKey(slot);
				slot.BuySlotButton.Handler = new NControl.NCharacterSelect.BuySlot();
				slot.BuySlotButton.SetReturnKey(slot);
				slotList.Add(slot);
			}
			page = 0;
			control.Disable();
		}

		public static void Open()
		{
			NGameObject.NControl.CharacterSelect control = Object.Control;
			control.Enable(true);
			control.CashText.SetText(Logic.Static.Entity.Account.Cash);
			// The redraw clears the selection, so the selection step has to follow it.
			RefreshAllSlots();
			SelectCharacter();
		}

		/// <summary>
		/// The account's characters, oldest first.
		/// </summary>
		private static List<CharacterData> getCharacterList()
		{
			var list = new List<CharacterData>(Logic.Static.Entity.Account.CharacterTree.Values);
			list.Sort((lhs, rhs) => lhs.createTime.CompareTo(rhs.createTime));
			return list;
		}

		private static int getPageCount()
		{
			// The one extra slot leaves room for a slot to buy. With 6 owned slots, 4 characters
			// and 4 attach points, slotCount is 7 and the page count is (7 + 3) / 4 = 2. The
			// rounded-up division relies on Initialize having filled slotList.
			int slotCount = Mathf.Max((int)Logic.Static.Entity.Account.CharacterSlotCount, Logic.Static.Entity.Account.CharacterTree.Count) + 1;
			return Mathf.Max(1, (slotCount + slotList.Count - 1) / slotList.Count);
		}

		/// <summary>
		/// Redraws every slot of the page: a character, a free slot, or a slot to buy. Without
		/// keepPage the first page is shown.
		/// </summary>
		public static void RefreshAllSlots(bool keepPage = false)
		{
			NGameObject.NControl.CharacterSelect control = Object.Control;
			List<CharacterData> characterList = getCharacterList();
			if (false == keepPage) {
				page = 0;
			}
			// After a deletion or a smaller page count, a kept page past the end falls back to the
			// last page.
			page = Mathf.Min(page, getPageCount() - 1);

			// The redraw may put another character in the selected slot, so the selection is
			// dropped here.
			control.SelectedItem = null;
			for (int i = 0; i < slotList.Count; ++i) {
				CharacterSlotItem slot = slotList[i];
				int offset = page * slotList.Count + i;
				slot.SlotOffset = offset;
				// A creature left from the previous draw of this slot is destroyed before the slot
				// gets new content.
				releaseCreature(slot);

				CharacterData data = (offset < characterList.Count) ? characterList[offset] : null;
				slot.CharacterData = data;
				slot.CharacterSet.SetActive(null != data);
				slot.EmptySet.SetActive(null == data);
				slot.NamePlateFocus.SetActive(false);
				slot.NamePlateIdle.SetActive(null != data);
				slot.BurningEventEffect.gameObject.SetActive(false);
				if (null == data) {
					// Offsets below the owned slot count are free; beyond it a slot is offered for
					// purchase. With 6 owned slots, 4 characters and page 1 of 4 slots, offsets 4
					// and 5 are free and offsets 6 and 7 are to buy.
					bool free = offset < Logic.Static.Entity.Account.CharacterSlotCount;
					slot.EmptyCharacterLeft.SetActive(free);
					slot.EmptyCharacterRight.SetActive(!free);
					slot.BuySlotButton.gameObject.SetActive(!free);
					slot.WaitDeletePlate.SetActive(false);
					continue;
				}

				var player = data.character.Property.Player;
				slot.NickNameText.SetText(player.CharName, false);
				slot.WaitDeletePlate.SetActive(data.joinFlag);
				slot.RaceFlag.SetSprite(player.Job.Race.Flyweight.LobbyFlag.Value);
				// The burning event effect marks only the character the event currently applies
				// to.
				slot.BurningEventEffect.gameObject.SetActive(NGameProcess.NStatic.NFunction.BurningCharacter.GetApplyCharNo() == data.charNo);
				int layer = LayerMask.NameToLayer("UIMain");
				slot.CharacterCreature = NGameProcess.NCreature.Character.AddUICreatureComponent(slot.CharacterAttachPoint, data.character, false, layer, null);
			}

			bool multiPage = 1 < getPageCount();
			control.PageLeft.gameObject.SetActive(multiPage);
			control.PageRight.gameObject.SetActive(multiPage);
			// With nothing selected, this leaves every name plate idle and clears the detail
			// texts.
			refreshSelected();
		}

		private static void releaseCreature(CharacterSlotItem slot)
		{
			if (null != slot.CharacterCreature) {
				UnityEngine.Object.Destroy(slot.CharacterCreature.GameObject);
				slot.CharacterCreature = null;
			}
		}

		/// <summary>
		/// Selects the character chosen last, else the first character of the page.
		/// </summary>
		public static void SelectCharacter()
		{
			// Falls back to the page's first character when the last one is gone, for example
			// after it was deleted.
			if (SelectCharacter(lastCharNo)) {
				return;
			}
			selectFirstOnPage();
		}

		private static void selectFirstOnPage()
		{
			foreach (CharacterSlotItem slot in slotList) {
				if (null != slot.CharacterData) {
					select(slot);
					return;
				}
			}
			// A page without characters still refreshes, so the detail texts are emptied.
			refreshSelected();
		}

		public static void SelectCharacter(Logic.NFeature.IAgent agent)
		{
			foreach (CharacterData data in Logic.Static.Entity.Account.CharacterTree.Values) {
				// Matched by reference; an agent that is not among the account's characters
				// changes nothing.
				if (data.character == agent) {
					SelectCharacter(data.charNo);
					return;
				}
			}
		}

		/// <summary>
		/// Turns to the page of the character and selects its slot; false if it has none.
		/// </summary>
		private static bool SelectCharacter(long charNo)
		{
			List<CharacterData> characterList = getCharacterList();
			int offset = characterList.FindIndex(data => data.charNo == charNo);
			if (offset < 0) {
				return false;
			}
			// The page is offset / page size: with 4 slots, offset 5 lies on page 1 and uses slot
			// 5 % 4 = 1. Only a page change triggers a redraw.
			if (offset / slotList.Count != page) {
				page = offset / slotList.Count;
				RefreshAllSlots(true);
			}
			select(slotList[offset % slotList.Count]);
			return true;
		}

		/// <summary>
		/// Selects the character selected before the slots were redrawn.
		/// </summary>
		public static void SelectLastCharacter()
		{
			SelectCharacter();
		}

		private static void select(CharacterSlotItem slot)
		{
			Object.Control.SelectedItem = slot;
			// Remembered here so that later redraws and reopening can return to this character.
			lastCharNo = slot.CharacterData.charNo;
			refreshSelected();
		}

		/// <summary>
		/// Shows the selected character's name plate and its details; empty texts without one.
		/// </summary>
		private static void refreshSelected()
		{
			NGameObject.NControl.CharacterSelect control = Object.Control;
			CharacterSlotItem selected = control.SelectedItem;
			foreach (CharacterSlotItem slot in slotList) {
				slot.NamePlateFocus.SetActive(null != slot.CharacterData && slot == selected);
				slot.NamePlateIdle.SetActive(null != slot.CharacterData && slot != selected);
			}

			// The stat texts are not touched on this path.
			if (null == selected) {
				Object.JobFlyweight = null;
				control.NickNameText.SetText(string.Empty, false);
				control.LevelText.SetText(string.Empty, false);
				control.JobNameText.SetText(string.Empty, false);
				control.PlaceText.SetText(string.Empty, false);
				control.DeletingText.gameObject.SetActive(false);
				return;
			}

			CharacterData data = selected.CharacterData;
			var player = data.character.Property.Player;
			var jobFlyweight = player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
			Object.JobFlyweight = jobFlyweight;
			control.NickNameText.SetText(player.CharName, false);
			control.LevelText.SetText(player.Level.Level.Index.Value.ToString(), false);
			control.JobNameText.SetText(Language.Static.Instance.GetMessage(jobFlyweight.JobName.Value), false);
			control.StatCombat.SetText(player.Job.StatAttackRate.Value);
			control.StatHealth.SetText(player.Job.StatHealthRate.Value);
			control.StatMana.SetText(player.Job.StatManaRate.Value);
			control.StatCritical.SetText(player.Job.StatCriticalRate.Value);

			string place = string.Empty;
			// Without a last world the place text stays empty.
			var world = player.LastPosition.WorldFlyweight;
			if (null != world) {
				var clientWorld = world.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
				place = Language.Static.Instance.GetMessage(clientWorld.WorldName);
			}
			control.PlaceText.SetText(place, false);

			control.DeletingText.gameObject.SetActive(data.joinFlag);
		}

		/// <summary>
		/// Turns to the next page, from the last back to the first.
		/// </summary>
		public static void PageRight()
		{
			// Wraps from the last page to the first: with 3 pages, page 2 becomes page 0. The
			// first character of the new page is then selected.
			page = (page + 1) % getPageCount();
			RefreshAllSlots(true);
			selectFirstOnPage();
		}

		/// <summary>
		/// Turns to the previous page, from the first round to the last.
		/// </summary>
		public static void PageLeft()
		{
			// Adding the page count keeps the left operand non-negative, because C#'s % keeps the
			// sign of its left operand: with 3 pages, page 0 becomes (0 + 3 - 1) % 3 = 2.
			page = (page + getPageCount() - 1) % getPageCount();
			RefreshAllSlots(true);
			selectFirstOnPage();
		}

		/// <summary>
		/// Restarts the free-slot effect on the slot the purchase was made from, if it is shown.
		/// </summary>
		public static void ShowBuySlotEffect()
		{
			foreach (CharacterSlotItem slot in slotList) {
				if (slot.SlotOffset == Object.SlotOffset && null == slot.CharacterData) {
					// Turning the attach point off and on again restarts its effect. This only
					// happens when the slot is still empty and carries the lobby object's
					// SlotOffset.
					slot.EmptyEffectAttachPoint.SetActive(false);
					slot.EmptyEffectAttachPoint.SetActive(true);
				}
			}
		}
	}
}
