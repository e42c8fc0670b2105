/*
 * Guild menu with an info group and a search group, one of which SetType shows at a time, plus a
 * LastSearchRequestTime property and a close button registered for back.
 */
#region

using System;
using NGameObject.NControl.NGuildMenu;
using UIBase.NComponent;

#endregion

namespace NGameObject.NControl
{
    public class GuildMenu : IControl
    {
        public CUIButton CloseButton;

        public InfoGroup InfoGroup;

        public SearchGroup SearchGroup;
        
        public DateTime LastSearchRequestTime { get; set; }

        public enum EType
        {
            Info,
            Search
        }

        /// <summary>
        /// Hides both groups first and then shows the one for type, so a value outside Info and
        /// Search leaves both hidden.
        /// </summary>
        public void SetType(EType type)
        {
            InfoGroup.gameObject.SetActive(false);
            SearchGroup.gameObject.SetActive(false);

            switch (type)
            {
                case EType.Info:
                {
                    InfoGroup.gameObject.SetActive(true);
                }
                    break;
                case EType.Search:
                {
                    SearchGroup.gameObject.SetActive(true);
                }
                    break;
            }
        }

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }

        public override void SetTutorial()
        {
        }
    }
}
