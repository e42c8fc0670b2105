/*
 * Option line with a type label and a value label.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NPotentialStamp
{
    public class Option : MonoBehaviour
    {
        public CUIText Type;
        public CUIText Value;
    }
}
