/*
 * Handles the festival event page of the combined duty popup. FestivalReward disables the reward
 * button, plays a reward animation and two sounds, and sends QA_FestivalReward with the page's
 * flyweight index. Its static EffectCallback hides the effect when the animation finishes. It
 * marks the button complete when the account's recorded festival reward matches this page.
 * SelectTab forwards a day count to Festival.ChangeTab.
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
			namespace NFestival
			{
				public class FestivalReward : NBase.NObject.IHandler
				{
					public FestivalReward()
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
						
						// Does nothing when the combined duty popup or its control is gone.
						if (null == field.CombinedDutyPopup || null == field.CombinedDutyPopup.Control)
						{
							return;
						}
						
						NGameObject.NControl.NCombinedDuty.NEvent.Festival festival = field.CombinedDutyPopup.Control.Event.Festival;
						
						// Also stops when the festival page is not active and enabled or has no
						// flyweight, so no request is sent for a hidden page.
						if (!(festival.isActiveAndEnabled) || (festival.Flyweight == null))
						{
							return;
						}
						
						// Turning the collider off stops the reward button from taking further
						// taps.
						festival.RewardButtonBoxCollider.enabled = false;
						
						UIWidget uiWidget = festival.RewardButton.Active.GetComponent<UIWidget>();
						
						// Without a UIWidget on the button's active state the effect still plays,
						// just without a RenderQueueObserver.
						if (null != uiWidget)
						{
							EzPackedSprite sprite;
							sprite = festival.RewardEffect.Sprite;
							
							// The effect sprite's render queue is tied to the button widget
							// through an added RenderQueueObserver.
							UIBase.NUtility.RenderQueueObserver observer = sprite.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
							observer.Observe(uiWidget, 1);
						}
						
						festival.RewardEffect.gameObject.SetActive(true);
						// EffectCallback receives each animation state change, not only the end.
						festival.RewardEffect.PlayAnim("DutyChange_Eff", new UIBase.NComponent.CUIPackedSprite.CallbackState(EffectCallback));
						
						// Sound
						NBase.NObject.NFlyweight.Asset asset;
						
						// Each sound asset is inserted into AssetContainer before it is played
						// under the same path string.
						asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/UI/Elite_Clear", true);
						NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(asset, "Sound/UI/Elite_Clear", 1000);
						
						asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/UI/Elite_ClearBase", true);
						NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(asset, "Sound/UI/Elite_ClearBase", 1000);
						
						// The request goes out right after the effect starts, without waiting for
						// the animation.
						Logic.NPerform.NGame.NDuty.QA_FestivalReward.Send(festival.Flyweight.Index.Value);
					}
					
					/// <summary>
					/// Static so it can serve as the CallbackState delegate; it re-reads the popup
					/// from Field because the popup may have closed while the animation ran.
					/// </summary>
					public static void EffectCallback(UIBase.NComponent.CUIPackedSprite.EAnimState state)
					{
						Field field = NGameObject.NObject.Static.Instance.Field;
						
						if (null == field.CombinedDutyPopup || null == field.CombinedDutyPopup.Control)
						{
							return;
						}
						
						NGameObject.NControl.NCombinedDuty.NEvent.Festival festival = field.CombinedDutyPopup.Control.Event.Festival;
						
						if (!(festival.isActiveAndEnabled) || (festival.Flyweight == null))
						{
							return;
						}
						
						// Only Finish hides the effect; other states return.
						if (state != UIBase.NComponent.CUIPackedSprite.EAnimState.Finish)
						{
							return;
						}
						
						festival.RewardEffect.gameObject.SetActive(false);
						
						// The button switches to its completed look only when
						// ReceivedFestivalReward.subType equals this page's flyweight index;
						// otherwise the collider stays off and the button keeps its state.
						if (Logic.Static.Entity.Account.TimeRecord.ReceivedFestivalReward.subType == festival.Flyweight.Index.Value)
						{
							festival.RewardButton.SetState(false, true);
							festival.RewardButtonComplete.SetActive(true);
						}
					}
				}
				
				public class SelectTab : NBase.NObject.IHandler
				{
					/// <summary>
					/// Passed unchanged to Festival.ChangeTab.
					/// </summary>
					int days;
					
					public SelectTab(int days)
					{
						this.days = days;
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
						NGameProcess.NField.NFunction.NCombinedDuty.NBase.NEvent.Festival.ChangeTab(days);
					}
				}
			}
		}
	}
}
