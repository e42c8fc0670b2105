/*
 * Runs the money-add action of the title money strategy given at construction. What the icon does
 * therefore depends only on the strategy the frame passes in.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction.NStore.NStrategy.NTitleMoneyType;

namespace NGameProcess.NField.NHandler.NControl.NStore.NFrame
{
    class BtnMoneyIcon : NBase.NObject.IHandler
    {
        private IStrategy titleMoneyType;

        public BtnMoneyIcon(IStrategy titleMoneyType)
        {
            this.titleMoneyType = titleMoneyType;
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
            titleMoneyType.MoneyAddIconEvent();
        }
    }
}
