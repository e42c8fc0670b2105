/*
 * Release handler that switches the character being created to the gender table entry with code
 * Female, then calls RefreshCustomizeAll and InitializeCustomize.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NLobby.NFunction;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate
{
    public class Female : IHandler
    {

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
            var lobby = NGameObject.NObject.Static.Instance.Lobby;
            var control = lobby.CharacterCreate2.Control;
            var gender = Logic.NTable.NFlyweight.NStatic.Gender.Static.Instance.Container.SearchCode("Female");
            // Pressing the gender that is already selected returns early, so the current
            // customization is not refreshed or reinitialized.
            if (gender == control.CustomizeDialog.GenderFlyweight )
            {
                return;
            }
            CharacterCreate.SelectGender(gender);
            CharacterCreate.RefreshCustomizeAll();
            CharacterCreate.InitializeCustomize();
            return;
        }
    }
}
