/*
 * Handlers for the attendance event page of the combined duty popup, acting only in OnUp.
 * SelectTab forwards its fixed tab type to Attendance.ChangeTab. WelcomeRewardConfirm sends a
 * welcome-reward request with the event and reward values it was built with.
 */
using NBase;
using NBase.NObject;
using NBase.NObject.NFlyweight;
using NGameObject;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameProcess.NStatic;
using UnityEngine;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
using UIBase.NComponent;

namespace NGameProcess.NField.NHandler.NControl
{
	namespace NCombinedDuty
	{
		namespace NEvent
		{
			namespace NAttendance
			{
				public class SelectTab : NBase.NObject.IHandler
				{
					/// <summary>
					/// Tab chosen when this handler was made; each tab button holds its own
					/// instance.
					/// </summary>
					NGameObject.NControl.NCombinedDuty.NEvent.Attendance.EType type;
					
					public SelectTab(NGameObject.NControl.NCombinedDuty.NEvent.Attendance.EType type)
					{
						this.type = type;
					}
					
					public void OnDown()
					{
					}
					
					public void OnLongDown()
					{
					}
					
					public void OnHover()
					{
					}
					
					public void OnUp()
					{
						NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.Attendance.ChangeTab(type);
					}
				}
				
				/// <summary>
				/// Sends a reward claim with no local check of the two values before sending.
				/// </summary>
				public class WelcomeRewardConfirm : NBase.NObject.IHandler
				{
					int EventIdx;
					/// <summary>
					/// Passed unchanged as the second argument of QA_WelcomeReward.Send.
					/// </summary>
					int RewardOffset;
					
					public WelcomeRewardConfirm(int eventIdx, int rewardOffset)
					{
						EventIdx = eventIdx;
						RewardOffset = rewardOffset;
					}
					
					public void OnDown()
					{
					}
					
					public void OnLongDown()
					{
					}
					
					public void OnHover()
					{
					}
					
					public void OnUp()
					{
						// OnUp only sends the request and changes no UI here, so repeated taps
						// send repeated requests.
						Logic.NPerform.NGame.NOperate.QA_WelcomeReward.Send(EventIdx, RewardOffset);
					}
				}
			}
		}
	}
}
