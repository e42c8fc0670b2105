/*
 * Opens the system tutorial entry popup for the waypoint in Temp.Key, after a chain of refusals.
 * Nothing happens if the popup is already open; an active quest navigation, world navigation,
 * enabled auto control, or a world whose emigrater type isn't MultiField each show their own
 * message and stop. The checks run in that order, so only the first failing one is reported.
 */
namespace NGameProcess.NField.NHandler.NControl.NSystemTutorialUI
{
  public class EntryPoint : NBase.NObject.IHandler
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
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

      if (null != field.SystemTutorialEntryPopup)
      {
        return;
      }
      
      if (true == field.QuestNavigation.IsPlaying)
      {
        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("SystemTutorial_ConditionFailAutoQuest");
        return;
      }

      if (true
        == Logic.Static.Entity.User.Property.Control.
          NavigateWorld)
      {
        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("SystemTutorial_ConditionFailAutoMove");
        return;
      }

      if (true == Logic.Static.Entity.User.Property.Control.Enable)
      {
        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("SystemTutorial_ConditionFailAutoHunt");
        return;
      }

      if (Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.MultiField
        != field.World.Flyweight.Logic.Emigrater.eType)
      {
        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("SystemTutorial_ConditionFailWorld");
        return;
      }

      NGameObject.NObject.NField.SystemTutorial.Waypoint waypoint = UIBase.
        NComponent.
        Static.Instance.Temp.
        Key as NGameObject.NObject.NField.SystemTutorial
        .Waypoint;

      // A Temp.Key that isn't a Waypoint passes every check and then does nothing, with no
      // message.
      if (null != waypoint)
      {
        //UI 입장포인트
        NGameProcess.NField.NFunction.SystemTutorialEntryPopup.Open(waypoint);
      }

    }

    #endregion IHandler
  }
}
