/*
 * On release, shows the touch line of the focused beauty shop's NPC talk in the shop's NPC talk
 * text control.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShop
{
  using NGameProcess.NField.NFunction.NStrategy.NBeautyShop;
  using ClientLogic = global::ClientLogic;

  public class TouchNpc : NBase.NObject.IHandler
  {
    public TouchNpc()
    {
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
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

      // The focused entry's pair object is read as the client table flyweight, which holds the NPC
      // talk data.
      ClientLogic.Table.NFlyweight.NBeautyShop.BeautyShop.Flyweight beautyShop = field.BeautyShop.FocusBeautyShop.pair as ClientLogic.Table.NFlyweight.NBeautyShop.BeautyShop.Flyweight;

      string msg = NGameProcess.NField.NFunction.BeautyShop.GetNpcTalk(beautyShop.NpcTalk.Touch.Flyweight);
      field.BeautyShop.Control.NpcTalk.SetText(msg, false);
    }
  }
}
