/*
 * Sends a gold-leaf shop entry request for the gate of the NPC held by the entry popup, then
 * closes the popup.
 */
using Logic.NPerform.NGame.NUser;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NTransactionSet.NGoldLeafShop;
using Logic.NFeature;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop.NEnterPopup
{
  public class Confirm : NBase.NObject.IHandler
  {

    public Confirm() { }
        
	public void OnDown() { }
    
	public void OnLongDown() { }
    
	public void OnHover() { }
    
	public void OnUp() 
	{
        Field aField = Static.Instance.Field;

        // Returns without sending if no entry popup is open, since the gate index is read from it.
        if (aField.GoldLeafShopEnterPopup == null)
            return;

        uint index = aField.GoldLeafShopEnterPopup.DummyFlyweight.Npc.GoldLeafGate.Index.Value;

        QA_EnterGoldLeafShop.Send(index);

        //금화 입장 팝업을 닫는다.
        GoldLeafShopEnterPopup.Close();
    }
  }
}
