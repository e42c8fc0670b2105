/*
 * Confirms a jewel transform. The cost is read from material slot 1's jewel grade data, and the
 * request is sent only if bag money covers it.
 */
namespace NGameProcess.NField.NHandler.NControl.NJewelTransform {
public class JewelTransformConfirmPopupConfirm : NBase.NObject.IHandler
{
    public void OnDown()     {}

    public void OnLongDown() {}

    public void OnHover()     {}

    public void OnUp()     
	{
		var field = NGameObject.NObject.Static.Instance.Field;

        // Assumes MaterialSlot1Item is filled whenever the confirm popup can be tapped.
        var jewelTransformMaterial = field.JewelTransform.MaterialSlot1Item;

        var cost = jewelTransformMaterial.Base.Flyweight.Jewel.Grade.JewelTransform.Cost.Value;

        // A cost equal to the money is allowed. With a cost of 300 and 299 money, the lack-money
        // notice shows and the popup stays open.
        if (cost > Logic.Static.Entity.User.Bag.Money)
        {
            var SystemMessageBinaryFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("SystemMsg_LackMoney");
            var languageBinaryFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("SystemMsg_LackMoney");
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(languageBinaryFlyweight.Msg.Value, SystemMessageBinaryFlyweight.MessageType.Flyweight);
        }
        else
        {
            // The popup closes first, and then the transform request is sent.
            NGameProcess.NField.NFunction.JewelTransform.CloseConfirmPopup();
            NGameProcess.NField.NFunction.JewelTransform.Send();
        }
	}
}
}
