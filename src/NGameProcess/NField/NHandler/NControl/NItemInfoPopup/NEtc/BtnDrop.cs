/*
 * Handles the drop button for miscellaneous items in the item info popup; only OnUp acts, and it
 * passes the whole drop flow to Common.DropItem.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEtc
{
public class BtnDrop : NBase.NObject.IHandler 
{
	public BtnDrop()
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
		NGameProcess.NField.NFunction.NItemInfoPopup.Common.DropItem();
	}
}
}
