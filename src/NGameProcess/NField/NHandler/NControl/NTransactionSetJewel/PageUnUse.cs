/*
 * Stops use of the focused jewel deck page, and only on release. The focused page number comes
 * from the field's jewel group and is looked up in the user's deck page tree. The page found is
 * compared with the deck's ActivePage, and only on a match is a QA_JewelDeckPageUnUse command
 * built for that number and executed.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetJewel
{
    using NGameObject.NObject;
    using NBase.NObject;
    using Logic.NPerform;
    using static Logic.NFeature.NProperty.JewelDeck;
    using Static = NGameObject.NObject.Static;
    

    /// <summary>
    /// Turns off the focused page, only when it is the active page.
    /// </summary>
    public class PageUnUse : IHandler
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
            // FocusPage is narrowed to a byte, and the same byte is both the lookup key and the
            // command's argument.
            byte page = (byte)field.Suit.Control.suit.JewelGroup.FocusPage;
            Page p;
            bool bFind = Logic.Static.Entity.User.JewelDeck.PageTree.TryGetValue((ushort)page, out p);
            // A focused page that is not in the tree stops here, before the active page
            // comparison.
            if (!bFind)
                return;
            // Any other page is already not in use, so no request is sent.
            if (p != Logic.Static.Entity.User.JewelDeck.ActivePage)
                return;

            // The command carries the byte page number, not the Page object; nothing here changes
            // ActivePage directly.
            ICommand c = new Logic.NPerform.NGame.NItem.QA_JewelDeckPageUnUse(page);
            c.Execute();
        }

        //---------------------------------------------------------------------------------------------
        #endregion
    }
}
