/*
 * Widgets for one currency display in the store title: an add button, a currency icon and the
 * amount text.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStore.NFrame.NTitle
{
    public class MoneyBox : MonoBehaviour
    {
        public CUIButton BtnMoneyAddIcon;
        public CUISprite MoneyIcon;
        public CUITextDouble TextMoney;
    }
}
