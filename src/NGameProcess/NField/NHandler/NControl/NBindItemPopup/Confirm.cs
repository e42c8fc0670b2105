/*
 * Confirms the bind item popup. If no unbind target is chosen, it shows a system message and
 * stops. Otherwise it loads the send popup and copies the use item and target onto it. When
 * loading completes, the callback enables the popup, fills two description lines for karma
 * scissors or rebirth flame items, and wires the confirm and cancel handlers.
 */
namespace NGameProcess.NField.NHandler.NControl.NBindItemPopup
{
  using NGameProcess.NField.NFunction;
  using NGameProcess.NField.NFunction.NResource.NUI;
  using NGameProcess.NField.NFunction.NUI;
  using Swift.Infra;

  public class Confirm : NBase.NObject.IHandler
  {
    public Confirm()
    {
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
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
      if (field.BindItemPopup.UnBindTargetItem == null)
      {
        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("KarmaScissors_SelectItem");
        return;
      }

      // UseItem and UnBindTargetItem are set on the object that Load returns. The load callback
      // reads UseItem from that object to choose the description text.
      field.BindItemSendPopup = Loader<NGameObject.NObject.NField.NControl.BindItemSendPopup>.Load(LoadCompleteBindItemSendPopupUI);
      field.BindItemSendPopup.UseItem = field.BindItemPopup.UseItem;
      field.BindItemSendPopup.UnBindTargetItem = field.BindItemPopup.UnBindTargetItem;

    }

    #region Function
    //Popup Complate >> Control Set
    private static void LoadCompleteBindItemSendPopupUI(NGameObject.NObject.NField.NControl.BindItemSendPopup objectControl)
    {
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
      // The callback expects to receive the same object that is stored in field.BindItemSendPopup.
      Trace.Assert(objectControl == field.BindItemSendPopup);

      field.BindItemSendPopup.Control.Enable(true);
      string desc1 = string.Empty;
      string desc2 = string.Empty;
      // Karma scissors is checked first. An item with neither section leaves both description
      // lines empty.
      if(!field.BindItemSendPopup.UseItem.Base.Flyweight.KarmaScissors.Null)
      {
        desc1 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("BindItemSendPopup_KarmaScissorsDesc1");
        desc2 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("BindItemSendPopup_KarmaScissorsDesc2");
      }
      else if(!field.BindItemSendPopup.UseItem.Base.Flyweight.RebirthFlame.Null)
      {
        int count = field.BindItemSendPopup.UseItem.Base.Flyweight.RebirthFlame.Count;
        string str1 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("BindItemSendPopup_RebirthFlameDesc1");
        // The rebirth flame count fills the first description's format placeholder; for example, a
        // count of 3 turns "{0}" into "3".
        desc1 = string.Format(str1, count);
        desc2 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("BindItemSendPopup_RebirthFlameDesc2");
      }
      field.BindItemSendPopup.Control.Desc1.SetText(desc1, false);
      field.BindItemSendPopup.Control.Desc2.SetText(desc2, false);

      field.BindItemSendPopup.Control.Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NBindItemSendPopup.Confirm();
      field.BindItemSendPopup.Control.Cancel.Handler = new NGameProcess.NField.NHandler.NControl.NBindItemSendPopup.Cancel();
    }
    #endregion
  }
}
