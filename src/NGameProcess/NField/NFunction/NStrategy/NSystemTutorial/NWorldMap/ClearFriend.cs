/*
 * A tutorial step that empties the road map's navigation list and returns to the Detail tab,
 * leaving the Friend tab that SelectFriend selects. It acts only when the field map control exists
 * and is enabled.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NWorldMap
{

    //----------------------------------------------------------------------------------------
    public class ClearFriend : IStrategy, Swift.Infra.NFlyweight.IStrategy
    //----------------------------------------------------------------------------------------
    {
        public string Type
        {
            get
            {
                return "WorldMap_ClearFriend";
            }
        }
        public void Execute(string args)
        {
            NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
            if (null == scene.FieldMap || null == scene.FieldMap.Control || false == scene.FieldMap.Control.IsEnabled())
            {
                return;
            }

            // The list is emptied before the tab changes, so the Detail tab is not shown with the
            // old navigation entries.
            scene.FieldMap.Control.NavigationList.RemoveAll();
            RoadMap.ChangeTab(NGameObject.NObject.NField.NControl.FieldMap.ETab.Detail);
        }
    }
}
