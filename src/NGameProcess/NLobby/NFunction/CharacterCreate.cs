/*
 * Runs the character creation screen over shared state: the static race set by Open, the
 * CustomizeDialog whose per-category lists and offsets describe the current look, and
 * Object.Creature, the single preview creature. Initialize binds the handlers once. Open sets the
 * race and the male gender, builds the lists, selects the first job (which creates the preview)
 * and draws the rows. Handlers then call the select, step and random methods, each of which
 * changes an offset, dresses the preview again and redraws the row texts; the nickname keyboard
 * feeds the nickname dialog.
 */
namespace NGameProcess.NLobby.NFunction
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using ClientLogic.Table.NFlyweight.NLanguage;
	using NGameObject.NControl.NCharacterCreate;
	using NGameObject.NObject;
	using Logic.NTable.NFlyweight.NCustomize;
	using CharacterNS = NGameProcess.NCreature.Character;
	using Gender = Logic.NTable.NFlyweight.NStatic.Gender;
	using Job = Logic.NTable.NFlyweight.NCharacter.Job;
	using Race = Logic.NTable.NFlyweight.NCharacter.Race;
	using SelectButtonType = NGameObject.NControl.NCharacterCreate.CustomizeDialog.SelectButtonType;
	using NControl = NGameProcess.NLobby.NHandler.NControl;

	/// <summary>
	/// Character creation: job slots of the chosen race, a preview creature dressed from the
	/// customize dialog's offsets, and the nickname dialog that sends the create request.
	/// </summary>
	public static class CharacterCreate
	{
		/// <summary>
		/// Read through on every use, so each method sees the lobby's current screen object.
		/// </summary>
		private static NGameObject.NObject.NLobby.NControl.CharacterCreate2 Object
		{
			get { return NGameObject.NObject.Static.Instance.Lobby.CharacterCreate2; }
		}

		/// <summary>
		/// Set only by Open; RefreshCustomizeAll and the job filter read it, so they rely on Open
		/// having run first.
		/// </summary>
		private static Race.Flyweight race;

		/// <summary>
		/// Binds the buttons of every race package and starts hidden.
		/// </summary>
		public static void Initialize()
		{
			NGameObject.NControl.CharacterCreate2 control = Object.Control;

			control.ReturnButton.Handler = new NControl.NCharacterCreate.ReturnSelect();
			control.RacePrevButton.Handler = new NControl.NCharacterCreate.RacePrev();
			control.RaceNextButton.Handler = new NControl.NCharacterCreate.RaceNext();

			foreach (NGameObject.NControl.CharacterCreate2.Package package in control.PackageList) {
				CustomizeDialog customize = package.CustomizeDialog;
				customize.MaleButton.Handler = new NControl.NCharacterCreate.Male();
				customize.FemaleButton.Handler = new NControl.NCharacterCreate.Female();
				customize.RandomButton.Handler = new NControl.NCharacterCreate.RandomCustomize();
				customize.ConfirmButton.Handler = new NControl.NCharacterCreate.CustomizeConfirm();
				customize.CancelButton.Handler = new NControl.NCharacterCreate.ReturnSelect();
				// Each row's buttons carry the row's position rather than a category;
				// CustomListNextPrev maps that position through getRowList, so the same row can
				// stand for different categories in different races.
				for (int i = 0; i < CustomizeDialog.CUSTOMLISTCOUNT; ++i) {
					customize.SelectPrevButton[i].Handler = new NControl.NCharacterCreate.CustomizeListPrev(i);
					customize.SelectNextButton[i].Handler = new NControl.NCharacterCreate.CustomizeListNext(i);
				}

				NickNameDialog nickName = package.NickNameDialog;
				nickName.NickNameInputButton.Handler = new NControl.NCharacterCreate.NickNameInput();
				nickName.ConfirmButton.Handler = new NControl.NCharacterCreate.NickNameConfirm();
				nickName.CancelButton.Handler = new NControl.NCharacterCreate.ReturnCustomize();
			}

			control.Disable();
		}

		/// <summary>
		/// Opens creation for the race: its package, its jobs, the male default customization,
		/// and the first job selected.
		/// </summary>
		public static void Open(int raceIndex)
		{
			NGameObject.NControl.CharacterCreate2 control = Object.Control;
			// The race is looked up by index; its code is later matched against the client race
			// and customize set tables.
			race = Race.Static.Instance.Container.SearchIndex(raceIndex);

			control.Enable(true);
			control.SetContainer(raceIndex);
			control.SelectedRaceIndex = raceIndex;
			control.RaceText.SetText(Language.Static.Instance.GetMessage(race.RaceName.Value), false);
			control.PermitSelectJob = true;
			// Clears the nickname, its text and the sent flag, so nothing from an earlier visit to
			// the screen is reused.
			control.NickName = string.Empty;
			control.NickNameDialog.NickNameText.SetText(string.Empty, false);
			control.NickNameDialog.sendCreate = false;
			ShowCustomizeDialog();
			HideNickNameDialog();

			// The texture loads asynchronously and is shown by LoadCompleteTexture; the handle is
			// kept so Close can unload it.
			var clientRace = ClientLogic.Table.NFlyweight.NCharacter.Race.Static.Instance.Container.SearchCode(race.Code.Value);
			if (null != clientRace && null != clientRace.CharacterCreateTexture.Flyweight) {
				control.Texture.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(clientRace.CharacterCreateTexture.Flyweight.AssetFlyweight, null, LoadCompleteTexture, null, 200u);
			}

			// Cleared before the slots are removed, so the selection never points at a removed
			// slot.
			control.SelectedJobItem = null;
			control.JobSlotList.RemoveAll();
			foreach (Swift.Infra.NFlyweight.AFlyweight flyweight in Job.Static.Instance.Container) {
				var job = flyweight as Job.Flyweight;
				// Jobs of other races are skipped; the comparison is by flyweight reference.
				if (job.Race.Flyweight != race) {
					continue;
				}
				var clientJob = job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
				var item = control.JobSlotList.Add(new UIBase.NComponent.NList.ListItem(), false) as JobSlotItem;
				item.JobFlyweight = job;
				item.BasicPortrait.SetSprite(clientJob.LobbyPortraitBasicName.Value);
				item.ActivePortrait.SetSprite(clientJob.LobbyPortraitActiveName.Value);
				item.SelectButton.Handler = new NControl.NCharacterCreate.SelectJobSlot();
				// The slot itself is the button's return key, which tells the select handler which
				// slot was pressed.
				item.SelectButton.SetReturnKey(item);
			}
			// Sorting first makes Search(0) below return the first slot in sorted order.
			control.JobSlotList.Sort();

			// The gender must be set before RefreshCustomizeAll, because isMale reads its code to
			// pick the gender lists.
			control.CustomizeDialog.GenderFlyweight = Gender.Static.Instance.Container.SearchCode("Male");
			// The lists are built before the first job is selected, so createCreature finds
			// BodyList set and dresses the new preview at once.
			RefreshCustomizeAll();
			// A race without jobs gets no selection and so no preview.
			if (0 < control.JobSlotList.Count) {
				SelectJob(control.JobSlotList.Search(0).Item as JobSlotItem);
			}
			// Drawn last, so the row texts show the defaults just chosen.
			InitializeCustomize();
		}

		public static void Close()
		{
			NGameObject.NControl.CharacterCreate2 control = Object.Control;
			// The preview is destroyed before the screen is hidden; the texture is unloaded only
			// if one was loaded.
			releaseCreature();
			if (null != control.Texture.Resource) {
				NBase.NProcess.NPerform.Resource.Unload(control.Texture.Resource);
				control.Texture.Resource = null;
			}
			control.JobSlotList.RemoveAll();
			control.SelectedJobItem = null;
			// Closes the keyboard in case the nickname input was left open.
			NGameProcess.NStatic.Keyboard.Close();
			control.Disable();
		}

		private static void LoadCompleteTexture(NBase.NObject.Resource.Texture resource)
		{
			Object.Control.Texture.SetTexture(resource.Value, false);
		}

		/// <summary>
		/// Selects the job: its portrait, its description, and a new preview creature of it.
		/// </summary>
		public static void SelectJob(JobSlotItem item)
		{
			NGameObject.NControl.CharacterCreate2 control = Object.Control;
			control.SelectedJobItem = item;
			foreach (UIBase.NComponent.NList.ListItem listItem in control.JobSlotList.ListItem) {
				var slot = listItem.Item as JobSlotItem;
				// Only the selected slot shows its active portrait; every other slot shows its
				// basic one.
				slot.BasicPortrait.gameObject.SetActive(slot != item);
				slot.ActivePortrait.gameObject.SetActive(slot == item);
			}

			Job.Flyweight job = item.JobFlyweight;
			var clientJob = job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
			JobDescriptionDialog description = control.JobDescriptionDialog;
			description.JobNameText.SetText(Language.Static.Instance.GetMessage(clientJob.JobName.Value), false);
			description.StatCombat.SetText(job.StatAttackRate.Value);
			description.StatHealth.SetText(job.StatHealthRate.Value);
			description.StatMana.SetText(job.StatManaRate.Value);
			description.StatCritical.SetText(job.StatCriticalRate.Value);
			description.Description.SetText(Language.Static.Instance.GetMessage(clientJob.Description.Value), false);
			description.DetailDescription.SetText(Language.Static.Instance.GetMessage(clientJob.DetailDescription.Value), false);
			description.UseWeapon.SetText(Language.Static.Instance.GetMessage(clientJob.UseWeapon.Value), false);

			// The preview is built again because the job decides which creature is created.
			createCreature();
		}

		/// <summary>
		/// Sets the gender; the callers refresh the lists and the dialog after it.
		/// </summary>
		public static void SelectGender(Gender.Flyweight gender)
		{
			Object.Control.CustomizeDialog.GenderFlyweight = gender;
			// The new preview is dressed from the lists and offsets of the previous gender until
			// the caller's refresh replaces them.
			createCreature();
		}

		private static void releaseCreature()
		{
			if (null != Object.Creature) {
				// Destroying the GameObject removes the preview from the scene; clearing the
				// reference stops CustomListNextPrev and createCreature from using it.
				UnityEngine.Object.Destroy(Object.Creature.GameObject);
				Object.Creature = null;
			}
		}

		/// <summary>
		/// Replaces the preview with one of the selected job and gender, dressed as the dialog is.
		/// </summary>
		private static void createCreature()
		{
			NGameObject.NControl.CharacterCreate2 control = Object.Control;
			// Releasing first keeps at most one preview alive.
			releaseCreature();
			// Without a job or a gender no preview exists, and the step buttons do nothing until
			// one does.
			if (null == control.SelectedJobItem || null == control.CustomizeDialog.GenderFlyweight) {
				return;
			}
			int layer = LayerMask.NameToLayer("UIMain");
			Object.Creature = CharacterNS.AddUICreatureComponent(control.AttachPoint, control.SelectedJobItem.JobFlyweight, control.CustomizeDialog.GenderFlyweight, false, layer, null);
			// BodyList stays null until RefreshCustomizeAll first runs; after that, every new
			// preview takes all the current choices.
			if (null != control.CustomizeDialog.BodyList) {
				applyAll(Object.Creature);
			}
		}

		private static bool isMale()
		{
			// Any gender code other than "Male" counts as female; a gender must already be set.
			return "Male" == Object.Control.CustomizeDialog.GenderFlyweight.Code.Value;
		}

		/// <summary>
		/// Rebuilds every list for the race and gender, starts each on its default entry and
		/// dresses the preview with them.
		/// </summary>
		public static void RefreshCustomizeAll()
		{
			CustomizeDialog dialog = Object.Control.CustomizeDialog;
			bool male = isMale();

			dialog.CustomizeSetFlyweight = null;
			// Every set is scanned and the last one whose race code matches is kept; if none
			// matches, the field stays null.
			foreach (Swift.Infra.NFlyweight.AFlyweight flyweight in ClientLogic.Table.NFlyweight.NCustomize.CustomizeSet.Static.Instance.Container) {
				var set = flyweight as ClientLogic.Table.NFlyweight.NCustomize.CustomizeSet.Flyweight;
				if (set.Race.Value == race.Code.Value) {
					dialog.CustomizeSetFlyweight = set;
				}
			}

			// Body, ear and the two colour lists depend on race alone; face, hair, cloth, top,
			// bottom and shoes depend on gender as well.
			dialog.BodyList = Body.Static.Instance.GetRaceList(race);
			dialog.EarList = Ear.Static.Instance.GetRaceList(race);
			dialog.HairColorList = HairColor.Static.Instance.GetRaceList(race);
			dialog.LensColorList = LensColor.Static.Instance.GetRaceList(race);
			dialog.FaceList = male ? Face.Static.Instance.GetRaceMailList(race) : Face.Static.Instance.GetRaceFeMailList(race);
			dialog.HairList = male ? Hair.Static.Instance.GetRaceMailList(race) : Hair.Static.Instance.GetRaceFeMailList(race);
			dialog.ClothList = male ? Cloth.Static.Instance.GetRaceMailList(race) : Cloth.Static.Instance.GetRaceFeMailList(race);
			dialog.TopList = male ? Cloth.Static.Instance.GetRaceTopMailList(race) : Cloth.Static.Instance.GetRaceTopFeMailList(race);
			dialog.BottomList = male ? Cloth.Static.Instance.GetRaceBottomMailList(race) : Cloth.Static.Instance.GetRaceBottomFeMailList(race);
			dialog.ShoesList = male ? Shoes.Static.Instance.GetRaceMailList(race) : Shoes.Static.Instance.GetRaceFeMailList(race);

			// FindIndex gives -1 when no entry is marked default, and Math.Max turns that into 0:
			// a default at index 2 gives offset 2, and no default gives 0. An empty list also gets
			// 0, which equals its count, so later readers check each offset against its count.
			dialog.BodyOffset = Math.Max(0, dialog.BodyList.FindIndex(f => f.Default));
			dialog.EarOffset = Math.Max(0, dialog.EarList.FindIndex(f => f.Default));
			dialog.HairColorOffset = Math.Max(0, dialog.HairColorList.FindIndex(f => f.Default.Value));
			dialog.LensColorOffset = Math.Max(0, dialog.LensColorList.FindIndex(f => f.Default.Value));
			dialog.FaceOffset = Math.Max(0, dialog.FaceList.FindIndex(f => f.Default));
			dialog.HairOffset = Math.Max(0, dialog.HairList.FindIndex(f => f.Default));
			dialog.ClothOffset = Math.Max(0, dialog.ClothList.FindIndex(f => f.Default.Value));
			dialog.TopOffset = Math.Max(0, dialog.TopList.FindIndex(f => f.Default.Value));
			dialog.BottomOffset = Math.Max(0, dialog.BottomList.FindIndex(f => f.Default.Value));
			dialog.ShoesOffset = Math.Max(0, dialog.ShoesList.FindIndex(f => f.Default.Value));

			// On the first Open no preview exists yet; createCreature dresses it when it is made.
			if (null != Object.Creature) {
				applyAll(Object.Creature);
			}
		}

		/// <summary>
		/// The rows of the dialog: the race's customize set, else the first rows of the button
		/// types.
		/// </summary>
		private static List<SelectButtonType> getRowList()
		{
			var rowList = new List<SelectButtonType>();
			CustomizeDialog dialog = Object.Control.CustomizeDialog;
			if (null != dialog.CustomizeSetFlyweight) {
				// Rows come in the set's order, each code parsed by name into a button type;
				// Enum.Parse throws on a code that names no type.
				foreach (var custom in dialog.CustomizeSetFlyweight.CustomList) {
					rowList.Add((SelectButtonType)Enum.Parse(typeof(SelectButtonType), custom.Code.Value));
				}
			}
			else {
				for (int i = 0; i < CustomizeDialog.CUSTOMLISTCOUNT; ++i) {
					rowList.Add((SelectButtonType)i);
				}
			}
			return rowList;
		}

		private static int getCount(SelectButtonType type)
		{
			CustomizeDialog dialog = Object.Control.CustomizeDialog;
			// Every type not named here, Shoes included, falls to the default branch; getOffset
			// below follows the same pattern.
			switch (type) {
				case SelectButtonType.Body: return dialog.BodyList.Count;
				case SelectButtonType.Face: return dialog.FaceList.Count;
				case SelectButtonType.Hair: return dialog.HairList.Count;
				case SelectButtonType.HairColor: return dialog.HairColorList.Count;
				case SelectButtonType.Cloth: return dialog.ClothList.Count;
				case SelectButtonType.Top: return dialog.TopList.Count;
				case SelectButtonType.Bottom: return dialog.BottomList.Count;
				default: return dialog.ShoesList.Count;
			}
		}

		private static int getOffset(SelectButtonType type)
		{
			CustomizeDialog dialog = Object.Control.CustomizeDialog;
			switch (type) {
				case SelectButtonType.Body: return dialog.BodyOffset;
				case SelectButtonType.Face: return dialog.FaceOffset;
				case SelectButtonType.Hair: return dialog.HairOffset;
				case SelectButtonType.HairColor: return dialog.HairColorOffset;
				case SelectButtonType.Cloth: return dialog.ClothOffset;
				case SelectButtonType.Top: return dialog.TopOffset;
				case SelectButtonType.Bottom: return dialog.BottomOffset;
				default: return dialog.ShoesOffset;
			}
		}

		/// <summary>
		/// Shows each row's title and its choice as "number/count"; rows past the set are hidden.
		/// </summary>
		public static void InitializeCustomize()
		{
			CustomizeDialog dialog = Object.Control.CustomizeDialog;
			List<SelectButtonType> rowList = getRowList();
			// All CUSTOMLISTCOUNT rows are walked, so rows beyond the list are hidden rather than
			// left showing old values.
			for (int i = 0; i < CustomizeDialog.CUSTOMLISTCOUNT; ++i) {
				bool shown = i < rowList.Count;
				dialog.SelectTitleText[i].gameObject.SetActive(shown);
				dialog.SelectText[i].gameObject.SetActive(shown);
				dialog.SelectPrevButton[i].gameObject.SetActive(shown);
				dialog.SelectNextButton[i].gameObject.SetActive(shown);
				if (false == shown) {
					continue;
				}
				SelectButtonType type = rowList[i];
				int count = getCount(type);
				// The title key is the type's name in upper case after CUSTOM_, so HairColor reads
				// CUSTOM_HAIRCOLOR.
				dialog.SelectTitleText[i].SetText(Language.Static.Instance.GetMessage("CUSTOM_" + type.ToString().ToUpper()), false);
				// The number shown is one-based: offset 0 in a list of 5 reads 1/5, and an empty
				// list shows nothing.
				dialog.SelectText[i].SetText((0 == count) ? string.Empty : (getOffset(type) + 1) + "/" + count, false);
				// Stepping needs at least two entries, since with only one the wrap lands back on
				// the same entry.
				dialog.SelectPrevButton[i].SetState(1 < count, 1 < count);
				dialog.SelectNextButton[i].SetState(1 < count, 1 < count);
			}
			dialog.MaleButton.SetState(isMale(), true);
			dialog.FemaleButton.SetState(!isMale(), true);
		}

		/// <summary>
		/// Steps the row's choice forward or back, wrapping at both ends.
		/// </summary>
		public static void CustomListNextPrev(int listIndex, bool next)
		{
			Creature creature = Object.Creature;
			List<SelectButtonType> rowList = getRowList();
			// Nothing changes without a preview, or for a row index past the rows in use.
			if (null == creature || listIndex >= rowList.Count) {
				return;
			}
			SelectButtonType type = rowList[listIndex];
			int count = getCount(type);
			if (0 == count) {
				return;
			}
			// Adding count - 1 steps back without going negative: with count 5, back from 0 gives
			// (0 + 4) % 5 = 4, and forward from 4 gives 0.
			int offset = (getOffset(type) + (next ? 1 : count - 1)) % count;

			CustomizeDialog dialog = Object.Control.CustomizeDialog;
			switch (type) {
				case SelectButtonType.Body: SelectCustomizeBody(creature, offset); break;
				case SelectButtonType.Face: SelectCustomizeFace(creature, offset); break;
				case SelectButtonType.Hair: SelectCustomizeHair(creature, offset); break;
				case SelectButtonType.HairColor: SelectCustomizeHairColor(creature, offset); break;
				// Cloth, top, bottom and shoes all go through SelectCustomizeEquip, which dresses
				// the whole outfit again. Top and bottom store their offset first because
				// getSuitItemList reads it, and every other piece keeps its current offset.
				case SelectButtonType.Cloth: SelectCustomizeEquip(creature, offset, dialog.ShoesOffset); break;
				case SelectButtonType.Top: dialog.TopOffset = offset; SelectCustomizeEquip(creature, dialog.ClothOffset, dialog.ShoesOffset); break;
				case SelectButtonType.Bottom: dialog.BottomOffset = offset; SelectCustomizeEquip(creature, dialog.ClothOffset, dialog.ShoesOffset); break;
				default: SelectCustomizeEquip(creature, dialog.ClothOffset, offset); break;
			}
			// Redraws the row texts so the counter shows the new choice.
			InitializeCustomize();
		}

		public static void SelectCustomizeBody(Creature creature, int offset)
		{
			CustomizeDialog dialog = Object.Control.CustomizeDialog;
			dialog.BodyOffset = offset;
			// The offset must lie inside the list, since the indexer throws otherwise; the same
			// holds for the face, hair and hair colour methods below.
			CharacterNS.UpdateCreatureResource(creature, dialog.BodyList[offset]);
		}

		public static void SelectCustomizeFace(Creature creature, int offset)
		{
			CustomizeDialog dialog = Object.Control.CustomizeDialog;
			dialog.FaceOffset = offset;
			CharacterNS.UpdateCreatureResource(creature, dialog.FaceList[offset]);
		}

		public static void SelectCustomizeHair(Creature creature, int offset)
		{
			CustomizeDialog dialog = Object.Control.CustomizeDialog;
			dialog.HairOffset = offset;
			CharacterNS.UpdateCreatureResource(creature, dialog.HairList[offset]);
		}

		public static void SelectCustomizeHairColor(Creature creature, int offset)
		{
			CustomizeDialog dialog = Object.Control.CustomizeDialog;
			dialog.HairColorOffset = offset;
			CharacterNS.UpdateCreatureResource(creature, dialog.HairColorList[offset]);
		}

		public static void SelectCustomizeEquip(Creature creature, int clothOffset, int shoesOffset)
		{
			CustomizeDialog dialog = Object.Control.CustomizeDialog;
			dialog.ClothOffset = clothOffset;
			dialog.ShoesOffset = shoesOffset;
			// The whole suit is sent again because every piece is read from the current offsets.
			CharacterNS.UpdateCreatureResource(creature, getSuitItemList());
		}

		/// <summary>
		/// The job's own suit, then the chosen cloth, top, bottom and shoes over it.
		/// </summary>
		private static List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> getSuitItemList()
		{
			CustomizeDialog dialog = Object.Control.CustomizeDialog;
			var suitItemList = new List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
			// A job must be selected; its suit items come first in the list.
			foreach (Job.Flyweight.ItemElement element in Object.Control.SelectedJobItem.JobFlyweight.Suit) {
				suitItemList.Add(element.Item);
			}
			var clothList = new List<Cloth.Flyweight>();
			// An offset is used only when it is below its list's count, so an empty list, whose
			// offset is 0, adds nothing.
			if (dialog.ClothOffset < dialog.ClothList.Count) { clothList.Add(dialog.ClothList[dialog.ClothOffset]); }
			if (dialog.TopOffset < dialog.TopList.Count) { clothList.Add(dialog.TopList[dialog.TopOffset]); }
			if (dialog.BottomOffset < dialog.BottomList.Count) { clothList.Add(dialog.BottomList[dialog.BottomOffset]); }
			foreach (Cloth.Flyweight cloth in clothList) {
				// Cloth, top and bottom add every item of their suite, while shoes add their
				// single ItemRef.
				foreach (Cloth.Flyweight.SuiteElement element in cloth.Suite) {
					suitItemList.Add(element.Item);
				}
			}
			if (dialog.ShoesOffset < dialog.ShoesList.Count) {
				suitItemList.Add(dialog.ShoesList[dialog.ShoesOffset].ItemRef);
			}
			return suitItemList;
		}

		/// <summary>
		/// Dresses the creature with every current choice at once.
		/// </summary>
		private static void applyAll(Creature creature)
		{
			CustomizeDialog dialog = Object.Control.CustomizeDialog;
			// Body, ear, face, hair and the two colours are written to the creature's draw
			// flyweights, each only when its offset lies inside its list; the outfit then goes
			// through the same update as the equip steps.
			Creature.TDrawData.TFlyweights flyweights = creature.DrawData.Flyweights;
			if (dialog.BodyOffset < dialog.BodyList.Count) { flyweights.Body = dialog.BodyList[dialog.BodyOffset]; }
			if (dialog.EarOffset < dialog.EarList.Count) { flyweights.Ear = dialog.EarList[dialog.EarOffset]; }
			if (dialog.FaceOffset < dialog.FaceList.Count) { flyweights.Face = dialog.FaceList[dialog.FaceOffset]; }
			if (dialog.HairOffset < dialog.HairList.Count) { flyweights.Hair = dialog.HairList[dialog.HairOffset]; }
			if (dialog.HairColorOffset < dialog.HairColorList.Count) { flyweights.HairColor = dialog.HairColorList[dialog.HairColorOffset]; }
			if (dialog.LensColorOffset < dialog.LensColorList.Count) { flyweights.LensColor = dialog.LensColorList[dialog.LensColorOffset]; }
			CharacterNS.UpdateCreatureResource(creature, getSuitItemList());
		}

		/// <summary>
		/// Picks every list at random and dresses the creature with the result.
		/// </summary>
		public static void RandomCustomize(Creature creature)
		{
			CustomizeDialog dialog = Object.Control.CustomizeDialog;
			// Range with integer bounds excludes its maximum, so each offset lies between 0 and
			// count - 1. Ear and lens colour are not drawn here and keep their current offsets.
			dialog.BodyOffset = UnityEngine.Random.Range(0, dialog.BodyList.Count);
			dialog.FaceOffset = UnityEngine.Random.Range(0, dialog.FaceList.Count);
			dialog.HairOffset = UnityEngine.Random.Range(0, dialog.HairList.Count);
			dialog.HairColorOffset = UnityEngine.Random.Range(0, dialog.HairColorList.Count);
			dialog.ClothOffset = UnityEngine.Random.Range(0, dialog.ClothList.Count);
			dialog.TopOffset = UnityEngine.Random.Range(0, dialog.TopList.Count);
			dialog.BottomOffset = UnityEngine.Random.Range(0, dialog.BottomList.Count);
			dialog.ShoesOffset = UnityEngine.Random.Range(0, dialog.ShoesList.Count);
			applyAll(creature);
			InitializeCustomize();
		}

		/// <summary>
		/// Turns the offsets into the table indexes that the create request sends.
		/// </summary>
		public static void GetCustomizeItem()
		{
			Object.Control.CustomizeDialog.UpdateCustomItemIndex();
		}

		public static void ShowCustomizeDialog()
		{
			Object.Control.CustomizeDialog.gameObject.SetActive(true);
		}

		public static void HideCustomizeDialog()
		{
			Object.Control.CustomizeDialog.gameObject.SetActive(false);
		}

		public static void ShowNickNameDialog()
		{
			Object.Control.NickNameDialog.gameObject.SetActive(true);
		}

		public static void HideNickNameDialog()
		{
			Object.Control.NickNameDialog.gameObject.SetActive(false);
		}

		/// <summary>
		/// Opens the keyboard on the nickname typed so far; every change is shown in the dialog.
		/// </summary>
		public static void OpenNickNameInput()
		{
			// Starts from the stored nickname, so reopening the keyboard continues the earlier
			// text.
			NGameProcess.NStatic.Keyboard.Open(CallbackNickNameInput, Object.Control.NickName);
		}

		private static void CallbackNickNameInput(string text, bool isInputEnd)
		{
			NGameObject.NControl.CharacterCreate2 control = Object.Control;
			// Every call stores the text, whether or not input has ended, so NickName always holds
			// what the keyboard last reported.
			control.NickName = text;
			control.NickNameDialog.NickNameText.SetText(text, false);
		}
	}
}
