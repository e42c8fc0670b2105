/*
 * A tutorial step that shows the transfer screen's info popup with the localized title of a
 * world's group. Execute treats args as a world code and resolves it to a world. It follows the
 * world's WorldGroup pair to the client-side group record and looks up that record's Title in the
 * language table. It writes the message into the popup's ToPlace text and activates the popup. It
 * returns silently when the transfer control, the world or its group is missing.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NTransfer
{

    //----------------------------------------------------------------------------------------
    public class OpenPopup : IStrategy, Swift.Infra.NFlyweight.IStrategy
    //----------------------------------------------------------------------------------------
    {
        public string Type
        {
            get
            {
                return "Transfer_OpenPopup";
            }
        }
        public void Execute(string args)
        {
            NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;

            // The popup belongs to Transfer.Control, so nothing can be shown until the transfer UI
            // is loaded.
            if (null == scene.Transfer || null == scene.Transfer.Control)
            {
                return;
            }

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchCode(args);
            if (null == world || null == world.WorldGroup)
            {
                return;
            }

            // pair holds the client-side group record, and its Title value is the language code
            // looked up on the next line.
            ClientLogic.Table.NFlyweight.NWorld.WorldGroup.Flyweight worldGroup = world.WorldGroup.pair as ClientLogic.Table.NFlyweight.NWorld.WorldGroup.Flyweight;
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight title = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(worldGroup.Title.Value);
            string msg = title.Msg.Value;

            // The message gets a fixed markup prefix. The text is set before the popup's
            // GameObject is activated.
            scene.Transfer.Control.InfoPopup.ToPlace.SetText("[898989]" + msg);
            ((UnityEngine.Component)scene.Transfer.Control.InfoPopup).gameObject.SetActive(true);
        }
    }
}
