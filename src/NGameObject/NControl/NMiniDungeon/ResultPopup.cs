/*
 * Holds the result popup's widgets: the confirm button, the kill, exp, money and damage texts, and
 * parallel lists of item icons and counts.
 */
using System.Collections.Generic;
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NMiniDungeon
{
    public class ResultPopup : MonoBehaviour
    {
        public CUIButton BtnConfirm;
        public CUIText TextKillCount;
        public CUIText TextExp;
        public CUIText TextMoney;
        public CUIText TextDamage;
        public List<GameObject> ItemIconList;
        public List<CUIText> ItemCountList;
    }
}
