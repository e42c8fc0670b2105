/*
 * Result popup that plays the card reveal. On Start it reads Scene.Gacha.Control.isOnetime to pick
 * the single or ten-draw animator and runs its coroutine. On OnDestroy it reads the same flag and
 * clears that animator's objects.
 */
using UIBase.NComponent;
using System.Collections.Generic;
using UnityEngine;
using Logic.NFeature;

namespace NGameObject.NControl.NGacha
{
    public class GachaResultPopup : IControl
    {
        public CUIText Cristal;
        public CUIButton ButtonConfirm;
        public CUIButton ButtonRetry;

        public GameObject UnderFrame;

        public CUISprite CouponSprite;
        public UnityEngine.GameObject CristalSprite;

        public OneTimeGacha oneTimeGacha;
        public TenTimeGacha tenTimeGacha;

        /// <summary>
        /// Filled from code rather than the inspector.
        /// </summary>
        [HideInInspector]
        public List<Item> listItem = new List<Item>();

	    public override void SetBackButton()
	    {
		   StackBackButton.Push ( ButtonConfirm );
	    }

        public void Start()
        {
            NGameObject.NObject.Field Scene = NGameObject.NObject.Static.Instance.Field;

            if ( Scene.Gacha.Control.isOnetime )
            {
                // A single draw needs at least one entry in listItem, and only the first entry is
                // shown; the ten-draw animator is not given listItem here.
                oneTimeGacha.LogicItem = listItem[0];
                StartCoroutine(oneTimeGacha.Co());
            }
            else
            {
                StartCoroutine(tenTimeGacha.Co());
            }
        }

        public void OnDestroy()
        {
            NGameObject.NObject.Field Scene = NGameObject.NObject.Static.Instance.Field;

            if (Scene.Gacha.Control.isOnetime)
            {
                oneTimeGacha.Clear();
            }
            else
            {
                tenTimeGacha.Clear();
            }
        }
    }
}
