/*
 * Closes the gold-leaf shop entry popup when a press is released, without sending any entry
 * request; the down, long-down and hover callbacks are left empty.
 */
using Logic.NPerform.NGame.NUser;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NTransactionSet.NGoldLeafShop;
using Logic.NFeature;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop.NEnterPopup
{
  public class Cancel : NBase.NObject.IHandler
  {

    public Cancel() { }
        
	public void OnDown() { }
    
	public void OnLongDown() { }
    
	public void OnHover() { }
    
	public void OnUp() 
	{
        GoldLeafShopEnterPopup.Close();
	}
  }
}
