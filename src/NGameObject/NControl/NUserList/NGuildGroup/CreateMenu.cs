/*
 * Holds the guild creation menu's buttons, its name input text, and the entered guild name, which
 * starts empty.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NUserList.NGuildGroup
{
    public class CreateMenu : MonoBehaviour
    {
        public CUIButton CreateButton;

        public CUIButton NameInputButton;

        public CUIText NameInputText;

        public string GuildName = string.Empty;
    }
}
