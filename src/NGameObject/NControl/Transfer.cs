/*
 * Map transfer screen holding the point container, arrow animation, map texture, close button and
 * info popup. The close button is the back-button target, and the tutorial hook is empty.
 */
using NBase.NProcess;
using NGameObject.NControl.NTransfer;
using NGameObject.NObject.NStatic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class Transfer : IControl
    {
        #region UI Interface
        
        /// <summary>
        /// Map texture size in pixels, 1174 by 536, exposed as public constants.
        /// </summary>
        public const int MAP_TEXTURE_WIDTH = 1174;
        public const int MAP_TEXTURE_HEIGHT = 536;

        public PointContainer PointContainer;

        public CUIAnimation Arrow;

        public CUITexture Map;

        public CUIButton CloseButton;

        public InfoPopup InfoPopup;
        
        #endregion UI Interface

        public Transfer()
            : base()
        { }

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
        public override void SetTutorial()
        {
       
        }
    }
}
