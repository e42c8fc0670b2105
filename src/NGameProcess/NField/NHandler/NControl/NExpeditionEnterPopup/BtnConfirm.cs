/*
 * Confirm button of the expedition entry popup. It is built with the NPC handle and the expedition
 * flyweight index to enter. On release it stores that index on the user's expedition data, sends
 * the enter request for the NPC and closes the popup.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameProcess.NField.NFunction.NResource;

namespace NGameProcess.NField.NHandler.NControl.NExpeditionEnterPopup
{
	public class BtnConfirm : IHandler
    {
		private uint npcHandle ;
		private int expeditionFlyweightIndex ;

	   public BtnConfirm(uint npcHandle, int expeditionFlyweightIndex)
        {
			this.npcHandle = npcHandle;
			this.expeditionFlyweightIndex = expeditionFlyweightIndex;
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
			// The index is recorded on the user before the enter request goes out.
			Logic.Static.Entity.User.Expedition.PlayingExpeditionFlyIndex = expeditionFlyweightIndex;
			Logic.NPerform.NGame.NExpedition.QA_Enter.Send(npcHandle);
            NGameProcess.NField.NFunction.NExpedition.Expedition.OnEnterPopupClose();
        }
    }
}
