/*
 * Moves the master piece screen on to its next item of the same premium kind, using the field's
 * MasterPiece object as the shared state read and written throughout. If no next item is queued,
 * it shows a shortage message and stops. Otherwise it promotes the queued item and clears every
 * selection. It then puts the screen's widgets back to their opening layout and searches the
 * user's bag to queue the following item.
 */
namespace NGameProcess.NField.NHandler.NControl.NMasterPiece
{
    public class MoreUseButton : NBase.NObject.IHandler
    {
        public MoreUseButton()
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // NextUseMasterPiece is refilled only by the bag scan at the end of this method, so
            // null here means the last scan found no item with a matching premium flag; the
            // message key follows the current IsPremium flag.
            if (field.MasterPiece.NextUseMasterPiece == null)
            {
                if(field.MasterPiece.IsPremium == true)
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("MasterPiece_Premium_Lack");
                else
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("MasterPiece_Lack");

                return;
            }

            field.MasterPiece.MasterPieceItem = field.MasterPiece.NextUseMasterPiece;
            field.MasterPiece.BaseItem = null;
            field.MasterPiece.CostItem = null;
            field.MasterPiece.ResultItem = null;
            field.MasterPiece.ItemFlyweight = null;
            // Cleared before the scan so that it stays null if nothing matches, and the next press
            // ends at the shortage message.
            field.MasterPiece.NextUseMasterPiece = null;

            // Widget reset: the base slot shows, the cost area is hidden, and select base is the
            // one enabled slot button, so a base must be picked before a cost.
            field.MasterPiece.Control.BaseEmpty.SetActive(true);
            field.MasterPiece.Control.Base.SetActive(true);
            field.MasterPiece.Control.Cost.SetActive(false);

            field.MasterPiece.Control.BaseIcon.SetDefault();
            field.MasterPiece.Control.CostIcon.SetDefault();
            field.MasterPiece.Control.ResultIcon.SetDefault();
            field.MasterPiece.Control.PartsIcon.Disable();

            field.MasterPiece.Control.TalkStart.SetActive(true);
            field.MasterPiece.Control.TalkShowResult.SetActive(false);

            field.MasterPiece.Control.LabelIcon.Disable();
            field.MasterPiece.Control.ItemDesc.Disable();
            field.MasterPiece.Control.ItemName.Disable();
            
            field.MasterPiece.Control.MoreUseButton.Disable();
            field.MasterPiece.Control.UseButton.Enable();

            field.MasterPiece.Control.UseButton.Basic.SetActive(true);
            field.MasterPiece.Control.UseButton.Active.SetActive(false);

            field.MasterPiece.Control.Npc.SetActive(true);
            field.MasterPiece.Control.NpcRed.Disable();
            field.MasterPiece.Control.NpcBlack.Disable();
            field.MasterPiece.Control.NpcMaster.Disable();

            field.MasterPiece.Control.SelectBaseButton.Enable();
            field.MasterPiece.Control.ChangeBaseButton.Disable();
            field.MasterPiece.Control.SelectCostButton.Disable();
            field.MasterPiece.Control.ChangeCostButton.Disable();

            field.MasterPiece.Control.InputblockForward.SetActive(false);

            Logic.NFeature.NProperty.Bag bag = Logic.Static.Entity.User.Bag;
            // Read from the item promoted above, so this must come after that assignment.
            bool IsPremium = field.MasterPiece.MasterPieceItem.Base.Flyweight.MasterPieceItem.Premium;

            // The loop never breaks, so when several bag items qualify, the last one in ItemTree's
            // enumeration order ends up queued.
            foreach (System.Collections.Generic.KeyValuePair<ulong, Logic.NFeature.Item> pair in bag.ItemTree)
            {
                Logic.NFeature.Item item = pair.Value;

                if (item.Base.Flyweight.MasterPieceItem.Null)
                    continue;

                if(IsPremium != item.Base.Flyweight.MasterPieceItem.Premium)
                    continue;

                field.MasterPiece.NextUseMasterPiece = item;
            }
        }
    }
}
