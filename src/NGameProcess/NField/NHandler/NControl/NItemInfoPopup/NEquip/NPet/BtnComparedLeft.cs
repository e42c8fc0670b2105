/*
 * Steps the compared item in the pet item info popup back to the previous pet deck slot, wrapping
 * around to the last slot. OnUp reads the shared InfoData from the field's ItemInfoPopup and picks
 * a deck item in SlotTree enumeration order. It stores that item as FocusComparedItem and then
 * refreshes the popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.NPet
{
public class BtnComparedLeft : NBase.NObject.IHandler 
{
	public BtnComparedLeft() 
	{

	}
	/* @Delegate NBase.NObject.IHandler.OnDown */
	public void OnDown()
	{
	}

	/* @Delegate NBase.NObject.IHandler.OnLongDown */
	public void OnLongDown()
	{
	}

	/* @Delegate NBase.NObject.IHandler.OnHover */
	public void OnHover()
	{
	}

	/* @Delegate NBase.NObject.IHandler.OnUp */
	public void OnUp()
	{
		NGameObject.NObject.Field objField = NGameObject.NObject.Static.Instance.Field;

		NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData = objField.ItemInfoPopup.infoData;
		if (null == infoData)
		{
			return;
		}

		Logic.NFeature.Item feature = infoData.FocusItem;
		if (null == feature)
		{
			return;
		}

		Logic.NFeature.Item preitem = infoData.FocusComparedItem;
		if (null == feature)
		{
			return;
		}

		Logic.NFeature.Item prereq = null;
		// prereq keeps the item of the slot just before the one holding the compared item; with
		// slots enumerated A, B, C and B compared, prereq ends as A.
		foreach (System.Collections.Generic.KeyValuePair<byte, Logic.NFeature.NProperty.PetDeck.Slot> pair in Logic.Static.Entity.User.PetDeck.SlotTree)
		{
			if (preitem == pair.Value.item)
			{
				break;
			}
			prereq = pair.Value.item;
		}

		// prereq is null when the compared item is in the first enumerated slot (A in the
		// example), so the loop below wraps to the last slot, C.
		if (null == prereq)
		{
			// 해당 슬롯에 장착된게 없으므로 마지막 디비덱아이템을 선택해준다.
			Logic.NFeature.Item lastReq = null;
			foreach (System.Collections.Generic.KeyValuePair<byte, Logic.NFeature.NProperty.PetDeck.Slot> pair in Logic.Static.Entity.User.PetDeck.SlotTree)
			{
				lastReq = pair.Value.item;
			}
			infoData.FocusComparedItem = lastReq;
			NGameProcess.NField.NFunction.NItemInfoPopup.ItemInfoPopup.Refresh();
		}
		else
		{
			infoData.FocusComparedItem = prereq;
			NGameProcess.NField.NFunction.NItemInfoPopup.ItemInfoPopup.Refresh();
		}
	}
}
}
