/*
 * Closes the gold-leaf shop entry popup on release with the same call as Cancel, so both buttons
 * dismiss it without entering; other input callbacks do nothing.
 */
using Logic.NPerform.NGame.NUser;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NTransactionSet.NGoldLeafShop;
using Logic.NFeature;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop.NEnterPopup
{
  public class Close : NBase.NObject.IHandler
  {

    public Close() { }
        
	public void OnDown() { }
    
	public void OnLongDown() { }
    
	public void OnHover() { }
    
	public void OnUp() 
	{
        GoldLeafShopEnterPopup.Close();
	}
  }
}
