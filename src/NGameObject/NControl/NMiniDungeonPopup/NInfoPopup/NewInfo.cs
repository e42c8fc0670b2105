/*
 * Holds references to the info panel's cash text and its close and buy-cash buttons, with no
 * behaviour of its own.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NMiniDungeonPopup.NInfoPopup
{
    public class NewInfo : MonoBehaviour
    {
        public CUITextDouble TextCash2;
        public CUIButton BtnClose;
        public CUIButton BtnBuyCash;
    }
}
