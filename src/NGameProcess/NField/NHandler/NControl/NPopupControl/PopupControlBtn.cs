/*
 * Handles the generic popup control's buttons. On release only the Event_Close name does anything:
 * it unloads Field.PopupControl through the UI Loader and clears the reference. Other names,
 * groups and indexes are ignored, as are press, long-press and hover.
 */
using Logic;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject;
using Swift.Infra;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NPopupControl
{
  //======================================================================
  //
  // Basic Popup Button
  //
  //======================================================================
  public class PopupControlBtn : NBase.NObject.IEHandler
  {
    //======================================================================
    // 생성자
    //======================================================================
    public PopupControlBtn()
    {
      // Nothing.
    }

    //======================================================================
    // 누르기 처리
    //======================================================================
    public void OnDown(int EventGroup, string EventStr, int EventIndex)
    {
    }

    //======================================================================
    // 롱다운 처리
    //======================================================================
    public void OnLongDown(int EventGroup, string EventStr, int EventIndex)
    {
    }

    //======================================================================
    // 호버 처리
    //======================================================================
    public void OnHover(int EventGroup, string EventStr, int EventIndex)
    {
    }

    //======================================================================
    // 놓기 처리
    //======================================================================
    public void OnUp(int EventGroup, string EventStr, int EventIndex)
    {
      if (EventStr.Equals("Event_Close"))
      {
        close();
      }
    }

    public void close()
    {
      Field field = Static.Instance.Field;

      // Unloading comes before clearing the reference, so the loader receives the popup object
      // that Field holds at that moment.
      Loader<NGameObject.NObject.NField.NControl.PopupControl>.Unload(field.PopupControl);

      field.PopupControl = (NGameObject.NObject.NField.NControl.PopupControl)null;
    }
  }
}
