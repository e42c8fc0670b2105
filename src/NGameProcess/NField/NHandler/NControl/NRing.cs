/*
 * Handles the ring event page of the combined duty popup. DetailView opens the description panel
 * and wires its close button to DetailViewClose. It fills seven text fields from language
 * messages, the first with the active ring's start and end time. GetDayofWeek turns a weekday into
 * its localized name. DetailViewClose hides the panel again. Upgrade sends QA_RingEventUpgrade
 * only when the event reports PossibleUpgrade and the upgrade is not at its maximum.
 */
using System;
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
			namespace Ring
			{
				public class DetailView : NBase.NObject.IHandler
				{
					public DetailView()
					{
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
					
					/// <summary>
					/// Field.CombinedDutyPopup and its Control are used without null checks, so the
					/// popup must be open when this runs.
					/// </summary>
					public void OnUp()
					{
						Field field = NGameObject.NObject.Static.Instance.Field;
						
						NGameObject.NControl.NCombinedDuty.NEvent.Event eventPopUp = field.CombinedDutyPopup.Control.Event;
						
						// An already open panel is left as is, so a second tap does not rebuild
						// the texts.
						if (eventPopUp.Ring.DescDetailView.activeSelf)
							return;
						
						eventPopUp.Ring.DescDetailView.SetActive(true);
						
						// A new DetailViewClose is assigned each time the panel opens.
						eventPopUp.Ring.DescDetailviewCloseButton.Handler = new DetailViewClose();
						
						// .Value is read directly, so both times must be set on the active ring.
						DateTime startTime = field.DutyRing.ActiveRing.StartTime.Value;
						DateTime endTime = field.DutyRing.ActiveRing.EndTime.Value;
						string content;
						content = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EventTheOneRing_DescDetail_1");
						
						string result;
						// Placeholders {0} to {7} receive start month, start day, start weekday
						// name, end month, end day, end weekday name, end hour and end minute.
						// Plain ToString means a minute of 5 becomes "5", not "05", and Hour runs
						// 0 to 23.
						result = string.Format(content, startTime.Month.ToString(), startTime.Day.ToString(), GetDayofWeek(startTime.DayOfWeek), endTime.Month.ToString(), endTime.Day.ToString(),
							GetDayofWeek(endTime.DayOfWeek), endTime.Hour.ToString(), endTime.Minute.ToString());
						eventPopUp.Ring.DescDetailText_0.SetText(result);
						
						content = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EventTheOneRing_DescDetail_2");
						string result1;
						// Formatting with no arguments still turns doubled braces into single
						// ones, and throws FormatException if the message holds a placeholder.
						result1 = string.Format(content);
						eventPopUp.Ring.DescDetailText_1.SetText(result1);
						
						content = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EventTheOneRing_DescDetail_3");
						string result2;
						// The three arguments are fixed literals, not read from the ring data.
						result2 = string.Format(content, "14", "12", "14");
						eventPopUp.Ring.DescDetailText_2.SetText(result2);
						
						content = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EventTheOneRing_DescDetail_4");
						string result3;
						result3 = string.Format(content);
						eventPopUp.Ring.DescDetailText_3.SetText(result3);
						
						content = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EventTheOneRing_DescDetail_5");
						string result4;
						result4 = string.Format(content);
						eventPopUp.Ring.DescDetailText_4.SetText(result4);
						
						content = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EventTheOneRing_DescDetail_6");
						string result5;
						result5 = string.Format(content);
						eventPopUp.Ring.DescDetailText_5.SetText(result5);
						
						content = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EventTheOneRing_DescDetail_7");
						string result6;
						result6 = string.Format(content);
						eventPopUp.Ring.DescDetailText_6.SetText(result6);
					}
					
					/// <summary>
					/// Maps each weekday to its own message key; Sunday is the else branch, so it
					/// also takes any value outside Monday to Saturday.
					/// </summary>
					public string GetDayofWeek(DayOfWeek day)
					{
						if (day == DayOfWeek.Monday)
							return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EventTheOneRing_Monday");
						else if (day == DayOfWeek.Tuesday)
							return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EventTheOneRing_Tuesday");
						else if (day == DayOfWeek.Wednesday)
							return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EventTheOneRing_Wednesday");
						else if (day == DayOfWeek.Thursday)
							return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EventTheOneRing_Thursday");
						else if (day == DayOfWeek.Friday)
							return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EventTheOneRing_Friday");
						else if (day == DayOfWeek.Saturday)
							return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EventTheOneRing_Saturday");
						else
							return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EventTheOneRing_Sunday");
					}
				}
				
				/// <summary>
				/// Only hides the panel; its texts and close handler stay set for the next opening.
				/// </summary>
				public class DetailViewClose : NBase.NObject.IHandler
				{
					public DetailViewClose()
					{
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
						Field field = NGameObject.NObject.Static.Instance.Field;
						
						NGameObject.NControl.NCombinedDuty.NEvent.Event eventPopUp = field.CombinedDutyPopup.Control.Event;
						eventPopUp.Ring.DescDetailView.SetActive(false);
					}
				}
				
				public class Upgrade : NBase.NObject.IHandler
				{
					public Upgrade()
					{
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
						// Any other event state does nothing and shows no message.
						if (NGameProcess.NField.NFunction.RingEvent.GetRingEventState() == NGameProcess.NField.NFunction.RingEvent.RingEventState.PossibleUpgrade)
						{
							// At the maximum the user gets EventRing_MaxUpgrade and no request is
							// sent.
							if (NGameProcess.NField.NFunction.RingEvent.IsMaxUpgrade())
							{
								NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("EventRing_MaxUpgrade");
								return;
							}
							
							// Sent without arguments; OnUp changes no UI itself.
							Logic.NPerform.NGame.NOperate.QA_RingEventUpgrade.Send();
						}
					}
				}
			}
		}
	}
}
