/*
 * Releasing the button closes the package item detail view by calling ItemInfoPopup.MultipleClose.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NPackageItemsListItem
{
using NBase.NObject;
using NGameProcess.NField.NFunction.NItemInfoPopup;

public class BtnClose: IHandler
{
	public BtnClose()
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
        ItemInfoPopup.MultipleClose();
	}
}

}
