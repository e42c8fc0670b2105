/*
 * Store header holding the crystal and product title variants, the close button and the currency
 * boxes. Initialize hides all of them.
 */
using System.Collections.Generic;

using UnityEngine;
using UIBase.NComponent;
using NGameObject.NControl.NStore.NFrame.NTitle;

namespace NGameObject.NControl.NStore.NFrame
{
    public class Title : MonoBehaviour
    {
        public GameObject TitleCristal;
        public GameObject TitleProduct;
        public CUIButton BtnClose;
        public List<MoneyBox> MoneyBoxList;

        public void Initialize()
        {
            // idel한 상태일 때 숨길때 사용.
            this.TitleCristal.SetActive(false);
            this.TitleProduct.SetActive(false);

            // Every money box is hidden along with both title variants.
            foreach (var box in this.MoneyBoxList)
            {
                box.gameObject.SetActive(false);
            }
        }
    }
}
