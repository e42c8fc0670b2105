/*
 * On release, sends the deck page expansion request for the item number of the expand item chosen
 * on the Field's JewelPageExpand object. The request is built as an ICommand and executed at once.
 * It does nothing when that object or its expand item is absent.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetJewel
{
    using NGameObject.NObject;
    using NBase.NObject;
    using Logic.NPerform;
    using Static = NGameObject.NObject.Static;


    /// <summary>
    /// Spends the chosen item to add a deck page.
    /// </summary>
    public class PageExpand : IHandler
    {
        #region :: NBase.NObject.IHandler ::
        //---------------------------------------------------------------------------------------------
        public void OnDown()
        {

        }

        //---------------------------------------------------------------------------------------------
        public void OnLongDown()
        {

        }

        //---------------------------------------------------------------------------------------------
        public void OnHover()
        {
        }

        //---------------------------------------------------------------------------------------------
        public void OnUp()
        {
            Field field = Static.Instance.Field;
            // With no expansion screen loaded on Field, there is no chosen item to read.
            if (null == field.JewelPageExpand)
            {
                return;
            }
            // Without a chosen expand item no request is sent.
            if (null == field.JewelPageExpand.ExpandItem)
            {
                return;
            }
            ICommand c = new Logic.NPerform.NGame.NItem.QA_JewelDeckExpansionPageCount(field.JewelPageExpand.ExpandItem.Base.ItemNo);
            c.Execute();
        }

        //---------------------------------------------------------------------------------------------
        #endregion
    }
}
