/*
 * Handler that asks the server to open box slot 1 of the current MaeSaeng event. It does nothing
 * unless the event object and its flyweight both exist. It records the slot as OpenSlotIndex
 * before sending the request.
 */
using Swift.Infra;
using NGameObject.NObject.NStatic.NControl;
using Flyweight = Logic.NTable.NFlyweight.NEvent.MaeSaeng.Flyweight;
using Logic.NPerform.NGame.NEvent;


#pragma warning disable CS1591
namespace NGameProcess.NStatic.NHandler.NControl.NEventMaeSaeng
{
    public class OpenBeautyBox : global::NBase.NObject.IHandler
    {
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
            if (NGameObject.NObject.NStatic.Static.Instance.EventMaeSaeng == null)
            {
                return;
            }

            Flyweight flyweight = NGameObject.NObject.NStatic.Static.Instance.EventMaeSaeng.flyweight;
            if (flyweight == null)
            {
                return;
            }

            // The stored slot and the sent slot must stay equal. This handler uses 1, the pet
            // handler uses 2 and the money handler uses 3.
            NGameObject.NObject.NStatic.Static.Instance.EventMaeSaeng.OpenSlotIndex = 1;
            global::Logic.NPerform.NGame.NEvent.QA_MaeSaengOpen.Send(flyweight.Index.Value, 1);
        }
    }
}
