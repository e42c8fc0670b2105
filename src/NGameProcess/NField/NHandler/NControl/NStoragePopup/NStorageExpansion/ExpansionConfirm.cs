/*
 * Requests the next storage expansion step. It stops if the current storage flyweight has no Next,
 * or if the player's level is below that step's requirement. Otherwise it spends an expansion
 * ticket when the popup is set to expand by ticket. Without a ticket, it compares the account's
 * cash with the step's cost and either sends the expand request or opens the not-enough popup. The
 * storage popup stays loaded on every path.
 */
namespace NGameProcess.NField.NHandler.NControl.NStoragePopup.NStorageExpansion
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameProcess.NField.NFunction.NUI;
    using Logic.NPerform.NGame.NItem;
    using Logic.NTable.NFlyweight.NStorage;

    public class ExpansionConfirm : IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            Storage.Flyweight current = Logic.Static.Entity.User.Storage.Flyweight;
            Storage.Flyweight next = current.Next;

            if (next == null)
            {
                // [시스템] 창고 확장이 불가능 합니다. (최대 확장 상태)
                NFunction.NUI.SystemMessage.Notify("SystemMsg_StorageExpansion_Max");
                return;
            }

            // Example: if the next step needs level 30, a level 29 player gets SystemMsg_LackLevel
            // and nothing is sent.
            int level = next.Condition.Level.Value;
            int playerLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;

            if (playerLevel < level)
            {
                // [시스템] 레벨이 낮습니다.
                NFunction.NUI.SystemMessage.Notify("SystemMsg_LackLevel");
                return;
            }

            // 아이템 사용
            if (field.StoragePopup != null)
            {
                // The ticket path skips the cash check and returns. It sends the next step's index
                // together with the popup's ticket item index.
                if (field.StoragePopup.UseStorageExpandByTicket)
                {
                    QA_UseExpandStorageTicket.Send(next.Index.Value, field.StoragePopup.ticketItemIndex);
                    return;
                }
            }

            int needCash = next.Condition.Cash.Value;
            long cash = Logic.Static.Entity.Account.Cash;

            // Cash equal to the cost passes; only a smaller balance opens the not-enough popup.
            if (cash < needCash)
            {
                // [시스템] Cash가 부족드립니다.
                NGameObject.NObject.NField.NControl.CristalNotEnoughPopup.Open(NGameObject.NObject.NField.NControl.CristalNotEnoughPopup.OpenType.StorageExtend, true);
                return;
            }

            Logic.NPerform.NGame.NItem.CQ_ExpandStorage.Send(next.Index.Value);
        }
    }
}
