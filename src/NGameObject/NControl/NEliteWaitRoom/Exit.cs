/*
 * Holds references to a confirm button and a cancel button.
 */
using UnityEngine;

using UBNC = UIBase.NComponent;

namespace NGameObject.NControl.NEliteWaitRoom
{
	public class Exit : MonoBehaviour
	{
		public UBNC.CUIButton BtnConfirm;
		public UBNC.CUIButton BtnCancel;
	}
}
