/*
 * Moves the suit's jewel deck view one page to the left, if that page exists in the user's deck,
 * by resetting the deck display to the previous page number.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetJewel
{
    using NGameObject.NObject;
    using NBase.NObject;
    using static Logic.NFeature.NProperty.JewelDeck;
    using Static = NGameObject.NObject.Static;

    public class PageLeft : IHandler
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
            byte page = ((byte)field.Suit.Control.suit.JewelGroup.FocusPage);
            // The byte arithmetic wraps: from page 0, 0 - 1 cast to byte gives 255, so moving left
            // proceeds only if PageTree has key 255.
            byte ShowPage = (byte)(page - 1);
            Page Page_Change;
            bool bFind = Logic.Static.Entity.User.JewelDeck.PageTree.TryGetValue((ushort)ShowPage, out Page_Change);

            // With no matching page, the view is left unchanged and no message is shown.
            if (!bFind)
                return;

            NGameProcess.NField.NFunction.Jewel.ResetJewelDeckPage(ShowPage);
        }
        //---------------------------------------------------------------------------------------------
        #endregion
    }


}
