/*
 * Hot-time effect overlay holding a single sprite animation and no back button.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class HotTimeEffect : IControl
    {
        public CUISpriteAnim Effect;

        public override void SetBackButton()
        {
        }
    }
}
