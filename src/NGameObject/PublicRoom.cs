/*
 * Holds the host and entrant controls of a public wait room and shows a seconds countdown measured
 * against server time.
 */
using UnityEngine;

namespace NGameObject
{
	namespace NControl
	{
		namespace NExpeditionWaitRoom
		{
			public class PublicRoom : MonoBehaviour
			{
				public GameObject MasterObject;
				public UIBase.NComponent.CUIButton BtnExtend;
				public UIBase.NComponent.CUIButton BtnInvite;
				public UIBase.NComponent.CUIButton BtnStart;
				public UIBase.NComponent.CUIButton BtnMasterExit;

				public GameObject EntryObject;
				public UIBase.NComponent.CUIButton BtnEntryExit;

				#region PROPERTY
				public System.DateTime endTime = System.DateTime.MinValue;
				public UIBase.NComponent.CUIText TextBtnSecond;
				public UIBase.NComponent.CUIText TextSecond;
				private int countDown;
				#endregion

				/// <summary>
				/// Stores the seconds and sets endTime to server local time plus that many seconds;
				/// Update then derives the label from endTime.
				/// </summary>
				public void SetCountDown(int countDown)
				{
					this.countDown = countDown;
					endTime = Swift.Infra.Clock.Static.ServerTime.LocalTime().AddSeconds(this.countDown);
					TextSecond.SetText(this.countDown.ToString());
				}
				public void Update()
				{
					System.DateTime Current = Swift.Infra.Clock.Static.ServerTime.LocalTime();
					// Before SetCountDown runs, endTime is MinValue, so the label shows 0.
					if (Current >= endTime)
					{
						TextSecond.SetText("0");
                        return;
                    }
                    
					System.TimeSpan remain = endTime - Current;
					// The cast truncates toward zero, so 4.7 seconds left shows as 4.
					countDown = (int)remain.TotalSeconds;
					TextSecond.SetText(countDown.ToString());
				}
			}
		}
	}
}
