/*
 * Moves the jewel deck view one page forward on release; the other input events are ignored. It
 * reads the focused page from the field's jewel group and adds one. It then asks the user's deck
 * page tree whether that page exists, and only then calls ResetJewelDeckPage with the new number.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetJewel
{
    using NGameObject.NObject;
    using NBase.NObject;
    using static Logic.NFeature.NProperty.JewelDeck;
    using Static = NGameObject.NObject.Static;

    /// <summary>
    /// Shows the next deck page if it exists.
    /// </summary>
    public class PageRight : IHandler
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
            // FocusPage is narrowed to a byte, so pages run from 0 to 255; for example, focus 2
            // gives ShowPage 3.
            byte page = (byte)field.Suit.Control.suit.JewelGroup.FocusPage;
            // On page 255 the byte wraps to 0; the lookup then decides whether the view moves.
            byte ShowPage = (byte)(page + 1);
            Page Page_Change;
            // The page number is widened to ushort to match the tree's key, and only the found
            // flag is used, not Page_Change.
            bool bFind = Logic.Static.Entity.User.JewelDeck.PageTree.TryGetValue((ushort)ShowPage, out Page_Change);

            // Past the last page nothing changes.
            if (!bFind)
                return;

            // Nothing here writes FocusPage, so any change of focus comes from this call.
            NGameProcess.NField.NFunction.Jewel.ResetJewelDeckPage(ShowPage);
        }
        //---------------------------------------------------------------------------------------------
        #endregion
    }


}
