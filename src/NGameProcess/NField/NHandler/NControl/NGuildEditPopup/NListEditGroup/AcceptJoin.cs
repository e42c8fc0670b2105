/*
 * Handler for the accept-join button in the guild list edit group; all of its pointer callbacks,
 * OnUp included, have empty bodies.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NListEditGroup
{
    public class AcceptJoin : NBase.NObject.IHandler
    {
        public AcceptJoin()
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

        }
    }
}
