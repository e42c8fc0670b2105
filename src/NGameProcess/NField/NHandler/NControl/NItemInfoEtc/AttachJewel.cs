/*
 * Button handlers for the item info popup shown for jewels and other non-equipment items:
 * attaching, closing, detaching a jewel to the bag, dropping, the megaphone buttons and using a
 * jewel page expansion item. Most handlers read the item from the field's ItemInfoPopup.FocusItem
 * and end by unloading that popup and clearing the field slot. Later null checks on
 * field.ItemInfoPopup then treat the popup as closed. Use loads a JewelPageExpand popup
 * asynchronously and fills it in LoadComplate, which checks the field and focus item again before
 * using them.
 */
using Logic.NConfig;
using Logic.NFeature;
using Logic.NFeature.NProperty;
using Logic.NPerform.NGame.NItem;
using Logic.NTable.NFlyweight.NItem;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using NGameObject.NControl;
using NBase.NObject;
using UnityEngine;
using Swift.Infra;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NCommon;

namespace NGameProcess.NField.NHandler.NControl.NItemInfoEtc
{
	public class AttachJewel : IHandler
	{
		public AttachJewel()
		{
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			NGameProcess.NField.NFunction.Jewel.OpenJewelAttach();
			// After the attach view opens, the etc popup's set/drop button is put into state
			// (false, false).
			field.ItemInfoPopup.Control.EtcInfoPopup.JewelSetDropButton.SetState(false, false);
		}
	}

	public class Close : IHandler
	{
		public Close()
		{
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.ItemInfoPopup control = field.ItemInfoPopup.Control;

			// The focus item is cleared before unloading, the field reference is dropped, and the
			// jewel attach view is closed last.
			field.ItemInfoPopup.FocusItem = null;
			Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
			field.ItemInfoPopup = null;

			NGameProcess.NField.NFunction.Jewel.CloseJewelAttach();
		}
	}

	public class DetachJewel : IHandler
	{
		public DetachJewel()
		{
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			Logic.NFeature.Item item = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem;
			if (item == null)
			{
				return;
			}

			// Page and slot are the ones focused in the suit's jewel group, as the detach popup sends them.
			byte pageIndex = (byte)NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.FocusPage;
			byte slotIndex = (byte)NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.FocusSlot;

			Logic.NFeature.NProperty.PetDeck.Slot outSlot = null;
			// The focused slot number is also looked up in the pet deck. If that pet deck slot
			// holds a pet agent, the handler stops with a message and sends no request.
			bool result = Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slotIndex, out outSlot);
			if (result == true)
			{
				if (outSlot.petAgent != null)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_CallAfterRescission");
					return;
				}
			}

			// Sends the move request with the focused page and slot, then closes the info popup at
			// once without waiting for a reply.
			QA_MoveFromJewelDeckToBag.Send(pageIndex, slotIndex);

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
			field.ItemInfoPopup.FocusItem = null;
			field.ItemInfoPopup = null;
		}
	}

	public class Drop : IHandler
	{
		public Drop()
		{
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			Logic.NFeature.Item item = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem;
			if (item == null)
			{
				return;
			}

			NGameObject.NControl.ItemInfoPopup control = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control;
			// Switches the same popup into its drop view instead of loading a new one; the lines
			// below fill that view from the item's client table row.
			control.SetType(NGameObject.NControl.ItemInfoPopup.EType.Drop);

			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemTable = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			string iconName = itemTable.IconName;
			string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemTable.Language);

			control.DropPopup.ItemIcon.SetSpriteCustomSize(iconName, 2);
			control.DropPopup.ItemName.SetText(name);
			control.DropPopup.ItemCount.SetText((long)Logic.NFeature.Item.GetStackCount(item));
			// Items with no equip data or no grade hide the grade icon; otherwise the grade row's
			// icon is shown.
			if (itemTable.Equip.Null || itemTable.Equip.Grade == null)
			{
				control.DropPopup.ItemGrade.Disable();
			}
			else
			{
				control.DropPopup.ItemGrade.Enable();

				ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight gradeRef = itemTable.Equip.Grade;
				control.DropPopup.ItemGrade.SetSprite(gradeRef.IconName.Value);
			}
		}
	}

	public class MegaphoneItemClose : IHandler
	{
		public MegaphoneItemClose()
		{
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			field.ItemInfoPopup.FocusItem = null;
			Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
			field.ItemInfoPopup = null;
		}
	}

	public class MegaphoneItemSelect : IHandler
	{
		public MegaphoneItemSelect()
		{
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Hands the selection to the megaphone registration popup while the focus item is
			// still set, then clears it and closes the info popup.
			NGameProcess.NField.NFunction.NMegaphoneItemRegistPopup.MegaphoneItemRegistPopup.SelectItemInfoPopup();
			field.ItemInfoPopup.FocusItem = null;
			Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
			field.ItemInfoPopup = null;
		}
	}

	public class Use : IHandler
	{
		public Use()
		{
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			Logic.NFeature.Item item = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem;
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (item == null)
			{
				return;
			}

			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight bf_item = item.Base.Flyweight;

			Logic.NFeature.NProperty.Bag.Sort bagSortResult = null;
			// The item must be in the bag's sort tree, keyed by its flyweight, and must carry
			// page-expansion data; either miss returns without a message.
			bool searchResult = Logic.Static.Entity.User.Bag.SortTree.TryGetValue(bf_item, out bagSortResult);
			if (searchResult == false)
			{
				return;
			}

			if (bf_item.JewelPageExpansion.Null)
			{
				return;
			}

			// Pages after use equal the current total plus the expansion count, and use is refused
			// when this exceeds the configured maximum. Example: 4 pages and count 2 give 6, so a
			// maximum of 5 shows the message and a maximum of 6 lets it pass.
			int MaxPage = Logic.Static.Entity.User.JewelDeck.TotalPage + bf_item.JewelPageExpansion.ExpansionCount;
			if (Logic.NConfig.Static.NLogic.Jewel.MaxPageCount < MaxPage)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Jewel_PageExpandMax");
				return;
			}

			// The loading popup is stored on the field so that LoadComplate can check that it is
			// the same object when loading finishes.
			field.JewelPageExpand = Loader<NGameObject.NObject.NField.NControl.JewelPageExpand>.Load(LoadComplate);
		}

		private void LoadComplate(NGameObject.NObject.NField.NControl.JewelPageExpand objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// With no field left when loading ends, the loaded object is unloaded directly because
			// there is no field slot to clean up.
			if (field == null) 
			{
				Loader<NGameObject.NObject.NField.NControl.JewelPageExpand>.Unload(objectControl);
				return;
			}
			Trace.Assert(objectControl == field.JewelPageExpand);

            Logic.NFeature.Item item = field.ItemInfoPopup == null ? null : field.ItemInfoPopup.FocusItem;
			// If the info popup closed or lost its focus item while loading, the expand popup is dropped.
			if (item == null)
			{
				Loader<NGameObject.NObject.NField.NControl.JewelPageExpand>.Unload(field.JewelPageExpand);
				field.JewelPageExpand = null;
				return;
			}

			// The focus item is copied onto the expand popup, which is what the lines below read
			// the expansion data from.
			field.JewelPageExpand.ExpandItem = item;

			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight bf_ExpandItem = field.JewelPageExpand.ExpandItem.Base.Flyweight;
			int totalPage = Logic.Static.Entity.User.JewelDeck.TotalPage;
			int DestPage = bf_ExpandItem.JewelPageExpansion.ExpansionCount;

			string PageDescResult = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("JewelPageExpand_Desc");
			// The description format gets the current and resulting page counts as arguments 0 and
			// 1. Example: 4 pages and count 2 give 4 and 6.
			string replace = string.Format(PageDescResult, totalPage, totalPage + DestPage);

			field.JewelPageExpand.Control.PageDesc.text = replace;
			field.JewelPageExpand.Control.Count.text = bf_ExpandItem.JewelPageExpansion.ExpansionCount.ToString();
			
			// Close and Cancel both get the cancel handler type; only Confirm gets the expand
			// handler.
			field.JewelPageExpand.Control.Btn_Close.Handler = new NTransactionSetJewel.PageExpandCancle();
			field.JewelPageExpand.Control.Btn_Confirm.Handler = new NTransactionSetJewel.PageExpand();
			field.JewelPageExpand.Control.Btn_Cancel.Handler = new NTransactionSetJewel.PageExpandCancle();
			field.JewelPageExpand.Control.Enable(true);
		}
	}
}
