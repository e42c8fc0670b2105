/*
 * Pressing this tab shows only a fixed notice text with the "Manage" message type. It changes no
 * config, control or tab state.
 */
using ClientLogic.Table.NFlyweight.NMessage;
using NBase.NObject;
using NGameObject.NConfig;
using NGameObject.NControl.NNewOption;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NNewOption.NSetting
{
public class TabList_3 : NBase.NObject.IHandler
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
        MessageType.Flyweight flyMsgType = MessageType.Static.Instance.Container.SearchCode("Manage");
        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("준비중입니다.", flyMsgType);
    }
}
}
