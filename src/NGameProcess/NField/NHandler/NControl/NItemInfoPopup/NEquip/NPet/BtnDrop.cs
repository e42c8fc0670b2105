/*
 * Opens the drop confirmation view for a pet item shown in the item info popup. OnUp takes the
 * popup's focused item and requires the pet drop button to be active. It then switches the shared
 * ItemInfoPopup control to its Drop type and fills the drop panel with the item's icon, localized
 * name, stack count and grade.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.NPet
{
using UIBase.NComponent;

// 버튼이 눌려졌을 때만 반응한다.
public class BtnDrop : NBase.NObject.IHandler 
{
	private CUIButton btnDrop;

	public BtnDrop(CUIButton btnDrop)
	{
		this.btnDrop = btnDrop;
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
		Logic.NFeature.Item item = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem;
		if (null == item)
		{
			return;
		}

		// 펫인지 체크
		Swift.Infra.Trace.Assert(null != item.Pet);

		NGameObject.NControl.ItemInfoPopup Control = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control;

		// An inactive drop button means dropping is not offered for this item, so the view is left
		// unchanged.
		if (false == Control.PetPopupSet.DropButton.IsActive)
		{
			return;
		}

		// 버튼 바인딩 처리
		Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.Drop);

		ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight pair = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
		string iconSpriteName = pair.IconName;
		string languageName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(pair.Language);
		Control.DropPopup.ItemIcon.SetSpriteCustomSize(iconSpriteName, 2);
		Control.DropPopup.ItemName.SetText(languageName, false);
		Control.DropPopup.ItemCount.SetText(Logic.NFeature.Item.GetStackCount(item), false);

		// The grade sprite is shown only when the item's table entry has equipment data with a
		// grade; otherwise the grade widget is hidden.
		if (pair.Equip.Null || null == pair.Equip.Grade)
		{
			Control.DropPopup.ItemGrade.Disable();
		}
		else
		{
			Control.DropPopup.ItemGrade.Enable();
			ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight gradeFlyweight = pair.Equip.Grade;
			Control.DropPopup.ItemGrade.SetSprite(gradeFlyweight.IconName.Value, false);
		}
	}
}
}
