/*
 * Opens the bag-expansion popup when the bag has a next expansion step. On release, it stops with
 * a limit notice if no next step exists, returns if the field already holds a popup, and otherwise
 * starts loading the popup with the first LoadCompleteUI as callback. Both LoadCompleteUI
 * overloads enable the popup, attach confirm and cancel handlers, and fill in the max-slot text,
 * the current and next slot counts and the cash cost. The second overload also routes the load
 * through the field, sets the cost color both ways and applies the font.
 */
using UnityEngine;
using UIBase.NComponent;

using NGameObject.NObject;

using Logic.NTable.NFlyweight;
using Logic.NTable;



namespace NGameProcess.NField.NHandler.NControl.NTransactionSetBag
{
    public class Expand : NBase.NObject.IHandler
    {
        public Expand()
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
            Logic.NTable.NFlyweight.NBag.Bag.Flyweight expandBagFlyweight = Logic.Static.Entity.User.Bag.Flyweight;
            // A null Next means no further expansion step exists, so the popup is never loaded and
            // only the limit notice is shown.
            if(expandBagFlyweight.Next == null)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Bag_ExpandLimit");
                return;
            }

            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
            //Popup창은 슬롯확장 하나만이라고 가정한다.
            if (objectField.BagExpandPopup != null)
            {
                return;
            }

            // The field keeps the loader's return value at once, so a second release before
            // loading ends hits the check above and returns.
            objectField.BagExpandPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BagExpandPopup>.Load(this.LoadCompleteUI);
        }

        //슬롯확장 UI terse 분리전 로딩 방식
        public void LoadCompleteUI(NGameObject.NObject.NField.NControl.BagExpandPopup objectControl)
        {
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
            // The loaded control must be the one that OnUp stored in the field, because the code
            // below reads through objectField.BagExpandPopup, not through the parameter.
            Swift.Infra.Trace.Assert(objectControl == objectField.BagExpandPopup);

            NGameObject.NControl.BagExpandPopup controlBagExpandPopup = objectField.BagExpandPopup.Control;
            controlBagExpandPopup.Enable(true);

            //버튼 핸들러 부착
            controlBagExpandPopup.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NBagExpandPopup.Confirm();
            controlBagExpandPopup.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NBagExpandPopup.Cancel();

            //사이즈 설정
            int currentMaximumSlot = Logic.Static.Entity.User.Bag.Size;
            int expandedSlot = Logic.Static.Entity.User.Bag.Flyweight.ExpandedSlot.Value;
            // The basic size is the current size minus what the current step adds; for example,
            // size 60 with 20 expanded slots gives 40 basic slots.
            int basicSlot = currentMaximumSlot - expandedSlot;
            int maxExpandedSlot = Logic.NTable.NFlyweight.NBag.Bag.Static.Instance.MaxFlyweight.ExpandedSlot.Value;
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight maxLimitMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("BagExpandPopup_MaxSlot");
            // The message's format string receives the largest reachable size, which is basic
            // slots plus the table's maximum expansion; for example, 40 + 60 gives 100.
            string maxLimitMessageString = string.Format(maxLimitMessage.Msg.Value, basicSlot + maxExpandedSlot);

            controlBagExpandPopup.MaxSlotDescription.SetText(maxLimitMessageString, false);

            int nextExpandnedSlot = Logic.Static.Entity.User.Bag.Flyweight.Next.ExpandedSlot.Value;
            // The next size adds the next step's expansion to the basic size, not to the current
            // size; for example, 40 basic slots with a next step of 30 shows 70.
            int nextSlot = basicSlot + nextExpandnedSlot;
            controlBagExpandPopup.PrevSlotCount.SetText(currentMaximumSlot.ToString(), false);
            controlBagExpandPopup.NextSlotCount.SetText(nextSlot.ToString(), false);

            //Cost
            int cost = Logic.Static.Entity.User.Bag.Flyweight.Next.RequiredCash.Value;
            controlBagExpandPopup.Cost.SetText(cost.ToString(), false);
            long currentCost = Logic.Static.Entity.Account.Cash;

            // Cost is compared with the account's cash as a long; for example, a cost of 500 with
            // 300 cash turns the cost text red.
            if (currentCost < cost)
            {
                controlBagExpandPopup.Cost.SetColor(Color.red);
            }
        }
        

        //슬롯확장 UI terse 분리시
        public void LoadCompleteUI(Object obj, NGameObject.NResource.IContext context)
        {
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
            // Field.LoadCompleteUI handles the loaded object first, and the lines below
            // dereference objectField.BagExpandPopup, so that call has to leave it set.
            objectField.LoadCompleteUI(obj, context);

            NGameObject.NControl.BagExpandPopup controlBagExpandPopup = objectField.BagExpandPopup.Control;
            controlBagExpandPopup.Enable(true);

            //버튼 핸들러 부착
            controlBagExpandPopup.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NBagExpandPopup.Confirm();
            controlBagExpandPopup.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NBagExpandPopup.Cancel();

			//사이즈 설정
            int currentMaximumSlot = Logic.Static.Entity.User.Bag.Size;
            int expandedSlot = Logic.Static.Entity.User.Bag.Flyweight.ExpandedSlot.Value;
            // Same slot math as the other overload: basic slots are the current size minus the
            // current step's expansion.
            int basicSlot = currentMaximumSlot - expandedSlot;
            int maxExpandedSlot = Logic.NTable.NFlyweight.NBag.Bag.Static.Instance.MaxFlyweight.ExpandedSlot.Value;
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight maxLimitMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("BagExpandPopup_MaxSlot");
            string maxLimitMessageString = string.Format(maxLimitMessage.Msg.Value, basicSlot + maxExpandedSlot);
            
            controlBagExpandPopup.MaxSlotDescription.SetText(maxLimitMessageString, false);

            int nextExpandnedSlot = Logic.Static.Entity.User.Bag.Flyweight.Next.ExpandedSlot.Value;
            int nextSlot = basicSlot + nextExpandnedSlot;
            controlBagExpandPopup.PrevSlotCount.SetText(currentMaximumSlot.ToString(), false);
            controlBagExpandPopup.NextSlotCount.SetText(nextSlot.ToString(), false);

            //Cost
            int cost = Logic.Static.Entity.User.Bag.Flyweight.Next.RequiredCash.Value;
            controlBagExpandPopup.Cost.SetText(cost.ToString(), false);
            long currentCost = Logic.Static.Entity.Account.Cash;

            if (currentCost < cost)
            {
                controlBagExpandPopup.Cost.SetColor(Color.red);
                // Returning here when cash is short also skips the font setup below; only the
                // affordable case reaches SetFont.
                return;
            }
            else
            {
                // Cash equal to or above the cost sets the cost text to white.
                controlBagExpandPopup.Cost.SetColor(Color.white);
            }

            //폰트설정
            Common.SetFont(objectField.BagExpandPopup.Control);
		}
    }
}
