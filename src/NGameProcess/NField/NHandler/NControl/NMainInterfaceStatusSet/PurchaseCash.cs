/*
 * Release shows a fixed text notice instead of a purchase flow, looking up the "Manage" message
 * type and passing it to the Notify overload.
 */
using ClientLogic.Table.NFlyweight.NMessage;
using NBase.NObject;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceStatusSet
{
    public class PurchaseCash : IHandler
    {
        public PurchaseCash()
        {
        }

        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }

        public void OnUp()
        {
            MessageType.Flyweight flyweightType = MessageType.Static.Instance.Container.SearchCode("Manage");            
            // Unlike the other handlers' Notify calls, the first argument here is literal text
            // rather than a message key.
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("준비중입니다.", flyweightType);
        }
    }
}
