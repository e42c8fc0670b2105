/*
 * Releasing the select-buy popup's buy control calls Common.ShowPopupItemBuy; this handler does no
 * checks of its own.
 */
namespace NGameProcess.NField.NHandler.NControl.NStore.NPopup.NItemSelectBuy
{
  public class Buy : NBase.NObject.IHandler
  {
    #region IHandler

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
      NGameProcess.NField.NFunction.NStore.NPopup.Common.ShowPopupItemBuy();
    }

    #endregion IHandler
  }
}
