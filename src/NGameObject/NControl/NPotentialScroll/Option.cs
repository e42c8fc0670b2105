/*
 * One option line: a type label and its value label.
 */
using UnityEngine;
using UIBase.NObject.NList;
using UIBase.NComponent;

namespace NGameObject.NControl.NPotentialScroll
{
    public class Option : MonoBehaviour
    {
        public CUIText Type;
        public CUIText Value;
    }
}
