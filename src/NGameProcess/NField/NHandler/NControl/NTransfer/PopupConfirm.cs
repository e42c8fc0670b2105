/*
 * Confirms the destination chosen in the info popup. It checks every condition of T.Flyweight,
 * which TouchPoint sets, against the user, and then checks the destination world's required level.
 * Only when all checks pass does it build and execute a CQ_Transfer command with the transfer
 * index and the focused NPC's handle.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransfer
{
    public class PopupConfirm : NBase.NObject.IHandler
    {
        public void OnDown() {}

        public void OnLongDown() {}

        public void OnHover() {}

        public void OnUp()
        {
            NGameObject.NObject.NField.NControl.Transfer T = NGameObject.NObject.Static.Instance.Field.Transfer;
            NGameObject.NControl.Transfer ctrlTransfer = T.Control;

            // Conditions are checked in table order. The first failing one shows its alert through
            // SetAlertInformation, hides the popup and returns, so later conditions are never
            // checked and no command is sent.
            foreach (Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight.ConditionElement condition in T.Flyweight.Condition)
            {
                NGameProcess.NField.NFunction.NStrategy.NTransfer.ICondition cCondition = condition.Type.Value as NGameProcess.NField.NFunction.NStrategy.NTransfer.ICondition;
                if (cCondition.Check(Logic.Static.Entity.User, condition) == false)
                {
                    cCondition.SetAlertInformation(condition);
                    ctrlTransfer.InfoPopup.gameObject.SetActive(false);
                    return;
                }
            }
            
            // A player level below RequiredLevel, for example 9 against 10, shows the
            // "Transfer_BadLevelCondition" message with the required level formatted in. Unlike a
            // condition failure, this path leaves the popup open.
            if(Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value < T.Flyweight.ToPlace.Flyweight.World.RequiredLevel)
            {
                ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight sysMsg = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Transfer_BadLevelCondition");
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight lang = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Transfer_BadLevelCondition");
                
                string msg = string.Format(lang.Msg.Value,T.Flyweight.ToPlace.Flyweight.World.RequiredLevel);
                
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg,sysMsg.MessageType.Flyweight);

                return;
            }


            NGameObject.NObject.NField.Agent PC = NGameObject.NObject.Static.Instance.Field.PC;

            ushort wIndex = NGameObject.NObject.Static.Instance.Field.Transfer.Flyweight.Index.Value;
            uint hNPC = NGameObject.NObject.Static.Instance.Field.Transfer.FocusNpc.Handle;

            // The PC's x position is truncated to int, so 12.7 is sent as 12. It is passed with
            // true, the transfer table index and the NPC handle.
            Logic.NPerform.ICommand cmd = new Logic.NPerform.NGame.NWorld.CQ_Transfer((int)PC.transform.position.x, true, wIndex, hNPC);
            cmd.Execute();
        }
    }
}
