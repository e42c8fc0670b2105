/*
 * Email login page holding ID and password input buttons, their label and value texts, and a login
 * button, with IDValue and PWValue for the entered strings.
 */
using UnityEngine;

using UIBase.NComponent;

namespace NGameObject.NControl.NAssociationPopup
{
    public class EmailPage : MonoBehaviour
    {
        public CUIButton        IDInputButton;
        public CUIText          IDLabelText;
        public CUIText          IDValueText;

        public CUIButton        PWInputButton;
        public CUIText          PWLabelText;
        public CUIText          PWValueText;

        public CUIButton        LoginButton;


        // For Email
        public string IDValue { get; set; }
        public string PWValue { get; set; }

        /// <summary>
        /// Empty, unlike the sibling page's Initialize, so the values and texts keep whatever they
        /// held.
        /// </summary>
        public void Initialize()
        {
        }
    }
}
