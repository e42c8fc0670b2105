using NControl.NDefinition;
using Logic.NPerform.NGame.NUser;
using NGameObject.NField.NObject;
using NGameObject.NRandom.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NField.NControl;
using NGameObject.NField.NControl.NElement;
using NGameObject.NField.NControl.NEvent;
using NGameObject.NField.NControl.NTransactionSet;
using NGameObject.NField.NObject;
using NGameObject.NUnity.NObject;
using NGameObject.NField.NControl.NWindow;
using NGameProcess.NField.NFunction.NUI;
using NGameObject.NField.NControl.NTransactionSet.NGoldLeafShop;
using NGameObject.NField.NControl.NElement.NGoldLeafShop;
using NGameProcess.NField.NFunction.NTransactionSet.NGoldLeafShop;
using Logic.NFeature;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop.NEnterPopup
{
  /// <summary>
  /// Cancel button of the gold-leaf shop entry popup. It shares its whole behaviour with Close, so
  /// both leave the shop unentered.
  /// </summary>
  public class Cancel : NBase.NObject.IHandler
  {

    public Cancel() { }
        
	public void OnDown() { }
    
	public void OnLongDown() { }
    
	public void OnHover() { }
    
	/// <summary>
	/// Only closes the popup; no entry request is sent, so cancelling never costs the player
	/// anything.
	/// </summary>
	public void OnUp() 
	{
        GoldLeafShopEnterPopup.Close();
	}
  }
}
