/*
 * Only groups inspector references for three states, each a GameObject with its own controls: a
 * slider and an info button, a use button, and a slider with a time label.
 */
namespace NGameObject.NControl.NMainInterface
{
    public class FeverBuff : UnityEngine.MonoBehaviour
    {
        public UnityEngine.GameObject FerveBuff;

        public UnityEngine.GameObject FerveBuffAmassState;
        public UIBase.NComponent.CUISlider FerveBuffAmassSlider;
        public UIBase.NComponent.CUIButton BtnFerveBuffInfo;

        public UnityEngine.GameObject FerveBuffUseState;
        public UIBase.NComponent.CUIButton BtnFerveBuffUse;

        public UnityEngine.GameObject FerveBuffModeState;
        public UIBase.NComponent.CUISlider FerveBuffModeSlider;
        public UILabel FerveBuffModeTimeText;
    }
}
