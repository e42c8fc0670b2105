/*
 * Holds the UI references for a plain item popup: name, bind text, description, icon and close
 * button.
 */
namespace NGameObject.NControl.NItemInfoPopupNew.NCommon
{
    using UIBase.NComponent;
    using UnityEngine;

    public class BaseEtc : MonoBehaviour
    {
        public CUIText ItemName;
        public CUIText Bind;
        public CUIText ItemDescription;
        public CUISprite ItemIcon;
        public CUIButton BtnClose;
    }
}
