/*
 * Holds the widgets and progress state of a single-item disassemble screen. The widgets are
 * buttons, the item's icon, name and value text, an effect animation and an input blocker. The
 * state is the selected Item, the current State, and a fade state with its accumulated time.
 * CloseButton is registered for back navigation.
 */
using Logic;
using Logic.NFeature;
using Logic.NProtocol;
using NGameObject.NControl.NTransactionSet;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class DisassembleItem : IControl
    {
        [HideInInspector]
        public enum FadeState
        {
            NONE,
            OUT,
            IN
        }

        /// <summary>
        /// Steps run from Ready through Start and Processing to Complete.
        /// </summary>
        [HideInInspector]
        public enum State
        {
            Ready,
            Start,
            Processing,
            Complete
        }

        public CUIButton CloseButton;

        public CUIButton ChangeButton;

        public CUIButton UseButton;

        public CUIButton ConfirmButton;

        public CUISprite Icon;

        public CUIText ItemName;

        public CUIText Metho;

        public CUISpriteAnim Effect;

        public GameObject InputBlockForward;

        [HideInInspector]
        public Logic.NFeature.Item Item;

        [HideInInspector]
        public State state;

        [HideInInspector]
        public FadeState fadeState;

        [HideInInspector]
        public float fadeAccumTime;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CloseButton);
        }
    }
}
