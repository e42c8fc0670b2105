/*
 * Mini dungeon run info references: remaining minutes and seconds, kill count, money and exp
 * gained, buff sprites, and a NewRemainTimer hidden from the inspector.
 */
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NMiniDungeon
{
	public class NewInfo : MonoBehaviour
	{
		public CUIText TextRemainMin;
		public CUIText TextRemainSec;
		public CUIText TextKillCount;
		public CUIText TextGainMoney;
		public CUIText TextGainExp;
		public List<CUISprite> BuffList;

		[HideInInspector]
		public NewRemainTimer RemainTimer;
	}
}
