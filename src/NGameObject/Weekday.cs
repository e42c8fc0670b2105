/*
 * Holds one weekday selector's button and its open, closed and selected frames, with no logic.
 */
using UnityEngine;

namespace NGameObject
{
	namespace NControl
	{
		namespace NExpedition
		{
			namespace NWeekday
			{
				public class Weekday : MonoBehaviour
				{
					public UIBase.NComponent.CUIButton BtnSelect;
					public GameObject OpenFrame;
					public GameObject CloseFrame;
					public GameObject SelectFrame;
				}
			}
		}
	}
}
