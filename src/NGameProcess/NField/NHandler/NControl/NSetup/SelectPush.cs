/*
 * On release, calls ShowPushSnsPlate on the Facade held by the Static imported from
 * NGameObject.NToy.
 */
namespace NGameProcess.NField.NHandler.NControl.NSetup
{
    using NGameObject.NToy;

    public class SelectPush : global::NBase.NObject.IHandler
    {
        public SelectPush()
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
            Static.Instance.Facade.ShowPushSnsPlate();
        }
    }
}
