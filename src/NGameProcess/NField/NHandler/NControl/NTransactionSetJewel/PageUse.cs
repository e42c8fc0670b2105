/*
 * Makes the focused jewel deck page the one in use, on release only. The focused page number is
 * read from the field's jewel group and checked against the user's deck page tree. Then a
 * QA_JewelDeckPageUse command is built for it and executed. Unlike the unuse handler, it does not
 * compare with the active page, so releasing on the page already in use still sends the command.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetJewel
{
    using NGameObject.NObject;
    using NBase.NObject;
    using Logic.NPerform;
    using static Logic.NFeature.NProperty.JewelDeck;
    using Static = NGameObject.NObject.Static;
    

    /// <summary>
    /// Makes the focused page the one in use.
    /// </summary>
    public class PageUse : IHandler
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
            // The focus is narrowed to a byte, and that byte is sent unchanged once the lookup
            // succeeds.
            byte page = (byte)field.Suit.Control.suit.JewelGroup.FocusPage;
            Page p;
            // Only a page that exists in the deck can be used.
            bool bFind = Logic.Static.Entity.User.JewelDeck.PageTree.TryGetValue((ushort)page, out p);
            if (!bFind)
                return;

            // Only the page number goes into the command; the Page found by the lookup is not
            // used.
            ICommand c = new Logic.NPerform.NGame.NItem.QA_JewelDeckPageUse(page);
            c.Execute();
        }

        //---------------------------------------------------------------------------------------------
        #endregion
    }
}
