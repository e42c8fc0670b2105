/*
 * Release handler that steps one customize list forward by calling CustomListNextPrev with its
 * list index and true.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NLobby.NFunction;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate{
    // CreateCustomize Item 보여주기
    public class CustomizeListNext : IHandler{
        /// <summary>
        /// This is the customize list this button steps through; the constructor sets it once.
        /// </summary>
        public int nListIndex = 0;
        public CustomizeListNext( int index ) {
            nListIndex = index;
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
            CharacterCreate.CustomListNextPrev( nListIndex, true );
        }
    }
}
