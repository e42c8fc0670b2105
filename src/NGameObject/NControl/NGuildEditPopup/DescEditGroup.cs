/*
 * Holds inspector-assigned input, confirm and cancel buttons, a text label and a string field for
 * a description-editing group.
 */
namespace NGameObject.NControl.NGuildEditPopup
{
    using UIBase.NComponent;
    using UnityEngine;

    public class DescEditGroup : MonoBehaviour 
	{
		public CUIButton InputButton;
		public CUIText InputText;
		public CUIButton OkButton;
		public CUIButton CancelButton;

		public string TextData;
    }
}
