/*
 * A MonoBehaviour holding a text, a button, an input button and an input text.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NLoudSpeaker
{
    public class NomalGroup : MonoBehaviour
    {
        public CUIText Text;
        public CUIButton Button;
        public CUIButton InputBoutton;
        public CUIText InputText;
    }
}
