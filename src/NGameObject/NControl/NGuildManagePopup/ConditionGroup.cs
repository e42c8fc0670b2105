using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NGuildManagePopup
{
    /// <summary>
    /// Edits the guild's join condition: the lowest level and whether joining is possible.
    /// </summary>
    public class ConditionGroup : MonoBehaviour
    {
        /// <summary>
        /// Sent to the server as an int; the tab index of each choice is the same value.
        /// </summary>
        public enum EJoinable
        {
            Possible,
            Impossible,
            AutomaticExit,
        }

        public CUIButton CloseButton;
        public CUIButton OkButton;
        public CUIButton LevelDownButton;
        public CUIButton LevelUpButton;
        public CUIText Level;
        public CUITab PossibleTab;

        public EJoinable Joinable { get; private set; }

        public void ChangeJoinable(EJoinable joinable)
        {
            Joinable = joinable;
            PossibleTab.Change((int)joinable);
        }
    }
}
