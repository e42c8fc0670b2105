/*
 * References for a quick skill set prompt: an info text and the skill set and close buttons.
 */
namespace NGameObject.NControl.NMainInterface
{
    using UIBase.NComponent;
    using UnityEngine;

    public class QuickSkillSet : MonoBehaviour
    {
        public CUIText InfoText;
        public CUIButton SkillSetButton;
        public CUIButton CloseButton;
    }
}
