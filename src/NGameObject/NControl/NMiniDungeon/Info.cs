/*
 * Holds the in-dungeon info panel: remaining minutes and seconds, kill count, gained money and
 * experience, and the buff icons.
 */
using System.Collections.Generic;
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NMiniDungeon
{
    public class Info : MonoBehaviour
    {
        public CUIText TextRemainMin;
        public CUIText TextRemainSec;
        public CUIText TextKillCount;
        public CUIText TextGainMoney;
        public CUIText TextGainExp;
        public List<CUISprite> BuffList;
    }
}
