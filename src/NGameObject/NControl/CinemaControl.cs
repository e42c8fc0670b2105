/*
 * Wraps a single cinema widget and pushes nothing onto the back-button stack.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class CinemaControl : IControl
    {
        public CUICinema Cinema;

        public override void SetBackButton()
        {
            return;
        }
    }
}
