/*
 * Drives the potential-valuation animation for an equipment info popup as a per-frame state
 * machine. The state, fade timer and text list all live on SingleItem. ValuationEffectUpdate
 * stores the two valuation buttons and the popup data and sets the state to BEGIN. LateUpdate then
 * locks the keyboard, plays a sound, starts the effect and blocks input, and fades the old
 * potential texts out over 0.5 seconds. It calls Common.RefreshPotentialInfo to rewrite them,
 * fades the new ones in, and once the effect reports finished it unlocks input and drops the
 * stored references.
 */
namespace NGameObject.NControl.NItemInfoPopupNew.NCommon
{
    using NBase.NObject.NFlyweight;
    using NBase.NProcess.NUpdater;
    using NGameObject.NControl.NItemInfoPopup;
    using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
    using NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup;
    using UIBase.NComponent;
    using UnityEngine;

    public class BaseEquipSet : MonoBehaviour
    {
        /// <summary>
        /// Equipment panel whose valuation state, fade timer, effect object, input blocker and stat
        /// list carry the whole animation.
        /// </summary>
        public BaseEquip SingleItem;
        /// <summary>
        /// Optional second panel; when present, its input blocker is shown and hidden together with
        /// SingleItem's.
        /// </summary>
        public BaseEquip ComparedItem;
        public CUIButton BtnClose;
        /// <summary>
        /// Set by ValuationEffectUpdate and cleared in the END step; LateUpdate advances the
        /// animation only while these and infoData are non-null.
        /// </summary>
        private CUIButton BtnValuation;
        private CUIButton BtnValuationRetry;
        private InfoData infoData;

        /// <summary>
        /// Runs after Update each frame, so the state machine advances at most one step per frame;
        /// nothing happens while the state is NONE.
        /// </summary>
        private void LateUpdate()
        {
            if (this.SingleItem.valuationState != BaseEquip.ValuationState.NONE)
            {
                // If any stored reference or the focused item is missing, the state is left
                // unchanged and checked again next frame.
                if ((((this.infoData != null) && (null != this.BtnValuation)) && (null != this.BtnValuationRetry)) && (this.infoData.FocusItem != null))
                {
                    switch (this.SingleItem.valuationState)
                    {
                        case BaseEquip.ValuationState.BEGIN:
                            // The keyboard stays locked until the END step unlocks it.
                            Keyboard.Lock();
                            NBase.NObject.NFlyweight.Asset asset3 = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Potential/MagnifierSuccess", true);
                            NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(asset3);
                            this.SingleItem.EffectValuation.gameObject.SetActive(true);
                            this.SingleItem.EffectValuation.Initialize();
                            this.SingleItem.InputBlock.gameObject.SetActive(true);
                            if (null != this.ComparedItem)
                            {
                                this.ComparedItem.InputBlock.gameObject.SetActive(true);
                            }
                            // The state moves on at once, so BEGIN's setup runs for a single
                            // frame.
                            this.SingleItem.valuationState = BaseEquip.ValuationState.UPDATE;
                            this.SingleItem.tempTexts.Clear();
                            // Gathers the not-yet-valued potential texts from rows
                            // potentialStartIndex through potentialStartIndex + potentialCount -
                            // 1; with start 4 and count 3 that is rows 4, 5 and 6. These are the
                            // texts that fade out.
                            for (int j = 0; j < this.SingleItem.potentialCount; j++)
                            {
                                UIBase.NComponent.NList.ListItem item = this.SingleItem.StatList.Search(this.SingleItem.potentialStartIndex + j);
                                StatListItem item3 = item.Item as StatListItem;
                                this.SingleItem.tempTexts.Add(item3.PotentialUnvalued);
                            }
                            this.SingleItem.fadeAccumTime = 0f;
                            this.SingleItem.fadeState = BaseEquip.FadeState.OUT;
                            break;

                        case BaseEquip.ValuationState.UPDATE:
                            // After 0.5 seconds of fading out, the potential info is rewritten and
                            // the text list is swapped for the new label and option texts. These
                            // start at alpha 0, so the fade-in begins from fully transparent.
                            if ((this.SingleItem.fadeAccumTime >= 0.5f) && (this.SingleItem.fadeState == BaseEquip.FadeState.OUT))
                            {
                                Common.RefreshPotentialInfo(this.SingleItem, this.BtnValuation, this.BtnValuationRetry, this.infoData);
                                this.SingleItem.fadeAccumTime = 0f;
                                this.SingleItem.fadeState = BaseEquip.FadeState.IN;
                                this.SingleItem.tempTexts.Clear();
                                for (int k = 0; k < this.SingleItem.potentialCount; k++)
                                {
                                    UIBase.NComponent.NList.ListItem item2 = this.SingleItem.StatList.Search(this.SingleItem.potentialStartIndex + k);
                                    StatListItem item4 = item2.Item as StatListItem;
                                    item4.PotentialOption_Label.SetAlpha(0f);
                                    item4.PotentialOption_Option.SetAlpha(0f);
                                    this.SingleItem.tempTexts.Add(item4.PotentialOption_Label);
                                    this.SingleItem.tempTexts.Add(item4.PotentialOption_Option);
                                }
                            }
                            // Alpha goes from 1 to 0 while fading out and from 0 to 1 while fading
                            // in, over 0.5 seconds; at fadeAccumTime 0.25 it is 0.5 either way.
                            // Mathf.Lerp clamps its fraction, so after 0.5 seconds alpha holds at
                            // the end value.
                            float a = 0f;
                            if (this.SingleItem.fadeState == BaseEquip.FadeState.OUT)
                            {
                                a = Mathf.Lerp(1f, 0f, this.SingleItem.fadeAccumTime / 0.5f);
                            }
                            else
                            {
                                a = Mathf.Lerp(0f, 1f, this.SingleItem.fadeAccumTime / 0.5f);
                            }
                            foreach (CUIText text in this.SingleItem.tempTexts)
                            {
                                text.SetAlpha(a);
                            }
                            this.SingleItem.fadeAccumTime += Time.deltaTime;
                            // The animation moves to END only when the effect reports it has
                            // finished, whatever point the fade has reached.
                            if (!this.SingleItem.EffectValuation.IsFinished)
                            {
                                break;
                            }
                            this.SingleItem.valuationState = BaseEquip.ValuationState.END;
                            break;

                        case BaseEquip.ValuationState.END:
                            // Undoes everything BEGIN set up and drops the stored buttons and
                            // data, so a new valuation needs another ValuationEffectUpdate call.
                            Keyboard.Unlock();
                            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Potential_Valuation_Complete");
                            this.BtnValuation = null;
                            this.BtnValuationRetry = null;
                            this.infoData = null;
                            this.SingleItem.valuationState = BaseEquip.ValuationState.NONE;
                            this.SingleItem.EffectValuation.gameObject.SetActive(false);
                            this.SingleItem.InputBlock.gameObject.SetActive(false);
                            if (null != this.ComparedItem)
                            {
                                this.ComparedItem.InputBlock.gameObject.SetActive(false);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Starts a valuation by storing the buttons and data that UPDATE passes to
        /// RefreshPotentialInfo and setting the state to BEGIN, which LateUpdate picks up on its
        /// next run. A call made during a running valuation restarts it from BEGIN.
        /// </summary>
        public void ValuationEffectUpdate(CUIButton BtnValuation, CUIButton BtnValuationRetry, InfoData infoData)
        {
            this.BtnValuation = BtnValuation;
            this.BtnValuationRetry = BtnValuationRetry;
            this.infoData = infoData;
            this.SingleItem.valuationState = BaseEquip.ValuationState.BEGIN;
        }
    }
}
