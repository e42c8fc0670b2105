/*
 * Confirms a jewel combine. The cost comes from the base slot item's table data, and the request
 * is sent only when the user's bag money covers it.
 */
namespace NGameProcess.NField.NHandler.NControl.NJewelCombine {
public class JewelConfirmPopupConfirm : NBase.NObject.IHandler
{
    public void OnDown()     {}

    public void OnLongDown() {}

    public void OnHover()     {}

    public void OnUp()     
    {
		var field = NGameObject.NObject.Static.Instance.Field;

		var baseItem = field.JewelCombine.BaseSlotItem;

        // Assumes BaseSlotItem is set whenever the confirm popup can be tapped.
        int jewelCombineCost = baseItem.Base.Flyweight.JewelCombine.Cost;

        // Equal money passes. With a cost of 500 and 500 money the request is sent, but with 499
        // the lack-money notice shows and the popup stays open.
        if (jewelCombineCost > Logic.Static.Entity.User.Bag.Money)
        {
            var SystemMessageBinaryFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("SystemMsg_LackMoney");
            var languageBinaryFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("SystemMsg_LackMoney");
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(languageBinaryFlyweight.Msg.Value, SystemMessageBinaryFlyweight.MessageType.Flyweight);
        }
        else
        {
            // The popup is closed first, and then the combine request is sent.
            NGameProcess.NField.NFunction.JewelCombine.CloseConfirmPopup();
            NGameProcess.NField.NFunction.JewelCombine.Send();
        }
	}
}
}
