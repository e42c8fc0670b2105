/*
 * Holds an exit popup's confirm and cancel buttons so other code can wire them up; it has no logic
 * of its own.
 */
using UnityEngine;

namespace NGameObject
{
	namespace NControl
	{
		namespace NExpeditionWaitRoom
		{
			public class ExitPopup : MonoBehaviour
			{
				public UIBase.NComponent.CUIButton BtnConfirm;
				public UIBase.NComponent.CUIButton BtnCancel;
			}
		}
	}
}
