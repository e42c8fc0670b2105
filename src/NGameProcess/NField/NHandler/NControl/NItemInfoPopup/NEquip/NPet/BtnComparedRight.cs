/*
 * Steps the compared item in the pet item info popup forward to the next pet deck slot, wrapping
 * around to the first. OnUp reads InfoData from the field's ItemInfoPopup and walks SlotTree in
 * its enumeration order. It writes the chosen item to FocusComparedItem and refreshes the popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.NPet
{
public class BtnComparedRight : NBase.NObject.IHandler 
{
	public BtnComparedRight() 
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

		bool canSelection = false;
		Logic.NFeature.Item nextreq = null;
		// canSelection turns true on the slot holding the compared item, so the next iteration
		// takes the following slot; with A, B, C enumerated and B compared, nextreq becomes C.
		foreach (System.Collections.Generic.KeyValuePair<byte, Logic.NFeature.NProperty.PetDeck.Slot> pair in Logic.Static.Entity.User.PetDeck.SlotTree)
		{
			if (canSelection)
			{
				nextreq = pair.Value.item;
				break;
			}

			if (preitem == pair.Value.item)
			{
				canSelection = true;
			}
		}

		// nextreq is null when the compared item is in the last slot or in no slot, so the choice
		// wraps to the first enumerated slot's item.
		if (null == nextreq)
		{
			// 다음 슬롯이 없으므로 첫번째 덱아이템을 선택해준다.
			Logic.NFeature.Item lastReq = null;
			foreach (System.Collections.Generic.KeyValuePair<byte, Logic.NFeature.NProperty.PetDeck.Slot> pair in Logic.Static.Entity.User.PetDeck.SlotTree)
			{
				lastReq = pair.Value.item;
				break;
			}
			infoData.FocusComparedItem = lastReq;
			NGameProcess.NField.NFunction.NItemInfoPopup.ItemInfoPopup.Refresh();
		}
		else
		{
			infoData.FocusComparedItem = nextreq;
			NGameProcess.NField.NFunction.NItemInfoPopup.ItemInfoPopup.Refresh();
		}
	}
}
}
