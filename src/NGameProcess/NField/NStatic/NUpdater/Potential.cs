/*
 * Animates the potential valuation on the single item info popup, moving one step through its
 * valuationState each call. BEGIN locks the keyboard, plays a sound, starts the effect, blocks
 * input on both popups and starts fading out the unvalued potential texts. UPDATE fades them out
 * over 0.5 seconds, reloads the item info, then fades the new label and option texts in, and stays
 * there until the effect reports finished. END undoes what BEGIN set up and returns to NONE. All
 * progress lives on the popup (valuationState, fadeAccumTime, fadeState, tempTexts), so code
 * elsewhere must set BEGIN, and the timing relies on Time.deltaTime between calls.
 */
using UIBase.NComponent;
using UIBase.NComponent.NList;

namespace NGameProcess.NField.NStatic.NUpdater
{
	using NBase.NObject.NFlyweight;
	using NGameObject.NControl;
	using NGameObject.NControl.NItemInfoPopup;
	using NGameProcess.NField.NFunction.NUI;
	using NGameProcess.NField.NFunction.NUI.NItemInfoPopup;

	internal static class Potential
	{


		public static void Update()
		{
			Asset asset;
			NGameObject.NObject.Field field            = NGameObject.NObject.Static.Instance.Field;

            // If any link in the popup chain is missing, return without touching the state, so a
            // valuation in progress resumes where it left off once the chain is back.
            if (field.ItemInfoPopup == null
             || null == field.ItemInfoPopup.Control
             || null == field.ItemInfoPopup.Control.EquipInfoPopupSet
             || null == field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup
            ) {
                return;
            }
            EquipInfoPopup popup = field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup;
            if (popup.valuationState == EquipInfoPopup.ValuationState.NONE)
            {
                return;
            }

            switch (popup.valuationState)
            {
                case EquipInfoPopup.ValuationState.BEGIN:
                    // The keyboard stays locked through every UPDATE call until END unlocks it, so
                    // leaving the state machine before END would keep input locked.
                    NBase.NProcess.NUpdater.Keyboard.Lock();

                    asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Potential/MagnifierSuccess", true);
                    NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(asset);

                    // The effect is initialized here, and its IsFinished flag, not the fade timer,
                    // decides when UPDATE hands over to END.
                    popup.EffectValuation.gameObject.SetActive(true);
                    popup.EffectValuation.Initialize();

                    popup.InputBlock.gameObject.SetActive(true);

                    // The compared popup is optional, and blocking its input as well keeps both
                    // popups unusable while the animation runs.
                    if (null != field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup)
                    {
                        field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.InputBlock.gameObject.SetActive(true);
                    }
                    popup.valuationState = EquipInfoPopup.ValuationState.UPDATE;

                    // tempTexts first holds the unvalued placeholder of each potential row. For
                    // example, potentialStartIndex 5 and potentialCount 3 give rows 5, 6 and 7,
                    // and each row's item is cast to StatListItem.
                    popup.tempTexts.Clear();
                    for (int i = 0; i < popup.potentialCount; ++i)
                    {
                        ListItem item = popup.StatList.Search(popup.potentialStartIndex + i);
                        StatListItem listItem = item.Item as StatListItem;
                        popup.tempTexts.Add(listItem.PotentialUnvalued);
                    }

                    popup.fadeAccumTime = 0.0f;
                    popup.fadeState = EquipInfoPopup.FadeState.OUT;
                    break;

                case EquipInfoPopup.ValuationState.UPDATE:
                    // This runs once per valuation: after 0.5 seconds of fade-out it rereads the
                    // focused item, refreshes its potential info and swaps tempTexts for the label
                    // and option texts at alpha 0. Switching fadeState to IN keeps the block from
                    // running again.
                    if (popup.fadeAccumTime >= 0.5f && popup.fadeState == EquipInfoPopup.FadeState.OUT)
                    {
                        var   logItem   = field.ItemInfoPopup.FocusItem;
                        NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo itemInfo = EquipInfo.ReadInfo(logItem, logItem.Equip.Count);
                        EquipInfo.RefreshPotentialInfo(itemInfo);

                        popup.fadeAccumTime = 0.0f;
                        popup.fadeState = EquipInfoPopup.FadeState.IN;

                        popup.tempTexts.Clear();
                        for (int i = 0; i < popup.potentialCount; ++i)
                        {
                            ListItem item = popup.StatList.Search(popup.potentialStartIndex + i);
                            StatListItem listItem = item.Item as StatListItem;
                            listItem.PotentialOption_Label.SetAlpha(0.0f);
                            listItem.PotentialOption_Option.SetAlpha(0.0f);
                            popup.tempTexts.Add(listItem.PotentialOption_Label);
                            popup.tempTexts.Add(listItem.PotentialOption_Option);
                        }
                    }

                    // Alpha comes from fadeAccumTime / 0.5, so fading OUT at 0.25 seconds gives
                    // 0.5. Lerp clamps t to [0,1], so after 0.5 seconds of IN the texts stay at 1.
                    float alpha = 0.0f;
                    if (popup.fadeState == EquipInfoPopup.FadeState.OUT)
                    {
                        alpha = UnityEngine.Mathf.Lerp(1.0f, 0.0f, popup.fadeAccumTime / 0.5f);
                    }
                    else
                    {
                        alpha = UnityEngine.Mathf.Lerp(0.0f, 1.0f, popup.fadeAccumTime / 0.5f);
                    }
                    foreach (CUIText text in popup.tempTexts)
                    {
                        text.SetAlpha(alpha);
                    }


                    // Time is added after the alpha is applied, so the first frame of each fade
                    // draws at t = 0.
                    popup.fadeAccumTime += UnityEngine.Time.deltaTime;

                    // The move to END depends only on the effect finishing, not on how far the
                    // fade has gone.
                    if (false == popup.EffectValuation.IsFinished)
                    {
                        return;
                    }

                    popup.valuationState = EquipInfoPopup.ValuationState.END;
                    break;

                case EquipInfoPopup.ValuationState.END:
                    NBase.NProcess.NUpdater.Keyboard.Unlock();

                    SystemMessage.Notify("Potential_Valuation_Complete");
                    popup.valuationState = EquipInfoPopup.ValuationState.NONE;

                    popup.EffectValuation.gameObject.SetActive(false);
                    popup.InputBlock.gameObject.SetActive(false);

                    if (null != field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup)
                    {
                        field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.InputBlock.gameObject.SetActive(false);
                    }
                    break;
            }
		}
	}
}
