/*
 * Selects one entry in a package item list and opens the detail view for that entry's item. The
 * open type, item flyweight and list are captured at construction. OnUp resets every list entry to
 * its default box, then highlights the entry held in UIBase's Temp.Key. It writes the open type
 * into the crystal shop info data, closes any detail already shown and opens one for this
 * flyweight.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NPackageItemsListItem
{
using NBase.NObject;
using UIBase.NComponent.NList;
using NGameObject.NControl.NItemInfoPopupNew.NCommon.NListItems;
using NGameProcess.NField.NFunction.NItemInfoPopup;
using NGameObject.NObject;
using NGameObject;
using Static = NGameObject.NObject.Static;

public class BtnDetail: IHandler
{
	private int openType;
    private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight;
	private UIBase.NComponent.CUIListNew itemList;

	public BtnDetail(int openType, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, UIBase.NComponent.CUIListNew itemList)
    {
		this.openType = openType;
		this.itemFlyweight = itemFlyweight;
		this.itemList = itemList;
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
		foreach (ListItem item in itemList.ListItem)
		{
			PackageItemsListItem itemData = (PackageItemsListItem)item.Item;
			itemData.DefaultBoxObject.SetActive(true);
			itemData.SelectedBoxObject.SetActive(false);
		}
		// The highlight goes to the entry in Temp.Key, not to a field of this handler.
		PackageItemsListItem defaultBox = UIBase.NComponent.Static.Instance.Temp.Key as PackageItemsListItem;
		defaultBox.DefaultBoxObject.SetActive(false);
		defaultBox.SelectedBoxObject.SetActive(true);
		
		Field Field = Static.Instance.Field;
		NGameObject.NObject.NField.NControl.ItemInfoPopup.CristalShopInfo infoData = Field.ItemInfoPopup.infoData as NGameObject.NObject.NField.NControl.ItemInfoPopup.CristalShopInfo;
		infoData.OpenType = openType;

		// Closing first when an item is already shown keeps a single detail view open at a time.
		if(infoData.MultipleItemFlyweight != null)
		{ 
			ItemInfoPopup.MultipleClose();
		}
		infoData.MultipleItemFlyweight = itemFlyweight;
		ItemInfoPopup.MultipleOpen(infoData);
	}
}
}
