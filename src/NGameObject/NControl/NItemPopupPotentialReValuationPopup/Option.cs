/*
 * Holds the two text fields of one ability line: the ability type and its value.
 */
using UnityEngine;

namespace NGameObject.NControl.NItemPopupPotentialReValuationPopup
{
    public class Option : MonoBehaviour
    {
        /// <summary>
        /// 能力値種別テキスト
        /// </summary>
        public UIBase.NComponent.CUIText Type;

        /// <summary>
        /// 能力値テキスト
        /// </summary>
        public UIBase.NComponent.CUIText Value;

    }
}
