/*
 * A tutorial step that unloads the channel selection UI, if one is loaded, and clears the scene's
 * reference to it.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NWorldMap
{

    //----------------------------------------------------------------------------------------
    public class CloseChannel : IStrategy, Swift.Infra.NFlyweight.IStrategy
    //----------------------------------------------------------------------------------------
    {
        public string Type
        {
            get
            {
                return "WorldMap_CloseChannel";
            }
        }
        public void Execute(string args)
        {
            NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
            if (null == scene.SelectChannel)
            {
                return;
            }
            
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SelectChannel>.Unload(scene.SelectChannel);
            // Reset after unloading so later steps see no selector and do not unload it twice.
            scene.SelectChannel = null;
        }
    }
}
