/*
 * Handles a tap on one transfer destination point. Each instance keeps the Transfer flyweight it
 * was constructed with. On release it ignores points whose world group is not in T.PointTree and
 * refuses the user's current group with a system message. Otherwise it stores the flyweight as
 * T.Flyweight for PopupConfirm, fills in each condition's display, and opens the info popup titled
 * with the destination group's localized name.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransfer
{
    public class TouchPoint : NBase.NObject.IHandler
    {

        Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight transfer;

        public TouchPoint(Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight transfer)
        {
            this.transfer = transfer;
        }

        public void OnDown() {}

        public void OnLongDown() {}

        public void OnHover() {}

        public void OnUp()
        {
            NGameObject.NObject.NField.NControl.Transfer T = NGameObject.NObject.Static.Instance.Field.Transfer;
            NGameObject.NControl.Transfer ctrlTransfer = T.Control;


            Logic.NTable.NFlyweight.NWorld.Place.Flyweight place = transfer.ToPlace.Flyweight;
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = place.World;
            Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight group = world.WorldGroup;

            // A destination group with no entry in PointTree is ignored silently, with no message
            // and no change to the popup.
            if (T.PointTree.ContainsKey(group) == false)
                return;


            Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight myGroup = Logic.Static.Entity.User.Property.World.Flyweight.WorldGroup;
            // When the user's world has no group, the comparison is skipped and any destination
            // group is accepted.
            if (myGroup != null)
            {
                if (group.Equals(myGroup)) {
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Transfer_CantMoveToCurrentGroup");
                    return;
                }
            }

            Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight npc = T.FocusNpc.Property.Dummy.Flyweight;


            // T.Flyweight is set only after both checks pass, so a rejected tap keeps the previous
            // selection.
            T.Flyweight = transfer;

            foreach (Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight.ConditionElement condition in transfer.Condition)
            {
                NGameProcess.NField.NFunction.NStrategy.NTransfer.ICondition cCondition = condition.Type.Value as NGameProcess.NField.NFunction.NStrategy.NTransfer.ICondition;

                cCondition.SetInformation(condition);
            }

            // The title is found through the group's client-side pair: its Title code is looked up
            // in the language table, and the resulting Msg becomes the destination text.
            ClientLogic.Table.NFlyweight.NWorld.WorldGroup.Flyweight groupClient = group.pair as ClientLogic.Table.NFlyweight.NWorld.WorldGroup.Flyweight;
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight title = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(groupClient.Title.Value);

            string strWorldName = title.Msg.Value;
            ctrlTransfer.InfoPopup.ToPlace.SetText("[898989]" + strWorldName, false);
            ctrlTransfer.InfoPopup.gameObject.SetActive(true);
            NGameObject.NControl.StackBackButton.Push(ctrlTransfer.InfoPopup.CancelButton);
        }
    }
}
