/*
 * Watches a list of elite effect sprites each LateUpdate and closes the control through
 * EliteEffect.Close once they finish. It first waits for any sprite to start animating. After
 * that, it hides each enabled effect whose sprite has stopped and closes when none is still
 * running.
 */
using System;
using NBase.NObject.NFlyweight;
using UIBase.NComponent;
using NGameProcess.NField;
using NGameProcess.NField.NFunction;

using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NControl
{
    public class EliteEffect : IControl
    {
        public List<NEliteEffect.EffectData> EffectList;
        public bool firstAnim;
        override public void SetBackButton()
        {
        }

        void LateUpdate()
        {
            // Without this wait, the first frame, before any sprite starts, would find nothing
            // animating and close at once.
            if (true == firstAnim)
            {
                foreach (NEliteEffect.EffectData effectData in EffectList)
                {
                    if (true == effectData.EffectAnim.Sprite.IsAnimating())
                    {
                        firstAnim = false;
                        break;
                    }
                }
            }
            else
            {
                var animEnded = true;
                foreach (NEliteEffect.EffectData effectData in EffectList)
                {
                    // Effects whose enabled flag is false are skipped, so if none are enabled the
                    // control closes on the first check.
                    if (false == effectData.enabled)
                        continue;
                    
                    if (true == effectData.EffectAnim.Sprite.IsAnimating())
                    {
                        animEnded = false;
                    }
                    else
                    {
                        effectData.gameObject.SetActive(false);
                    }
                }

                if (true == animEnded)
                {
                    NGameProcess.NField.NFunction.NEliteDungeon.EliteEffect.Close(this);
                }
            }
        }
    }
}
