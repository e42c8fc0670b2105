namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.NPetEquip
{
public class BtnUnEquip : NBase.NObject.IHandler 
{
	public BtnUnEquip()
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
		// 펫장비는 착용해제 불가
		NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Item_PetEquip_CantUnEquip");
	}
}
}
