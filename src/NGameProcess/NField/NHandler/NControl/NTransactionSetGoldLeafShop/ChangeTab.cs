/*
 * Switches the gold-leaf shop to another tab when a press is released, taking the tab from a
 * shared temporary key.
 */
using Logic.NPerform.NGame.NUser;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NTransactionSet.NGoldLeafShop;
using Logic.NFeature;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop
{
  public class ChangeTab : NBase.NObject.IHandler
  {

    public ChangeTab() { }
        
	public void OnDown() { }
    
	public void OnLongDown() { }
    
	public void OnHover() { }
    
	public void OnUp() 
    {
        // An enum cast does no range check, so Temp.Key must already hold a valid ETab value when
        // OnUp runs.
        var tab = (global::NGameObject.NControl.NTransactionSet.GoldLeaf.ETab)UIBase.NComponent.Static.Instance.Temp.Key;
        GoldLeafShop.ChangeTab(tab);
	}
  }
}
