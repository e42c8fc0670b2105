/*
 * Holds one dice cycle-reward slot's text, icon, name, button, completion marker and tween, plus
 * the reward flyweight entry and an offset that callers set.
 */
using UnityEngine;
using UIBase.NComponent.NList;

using UBNC = UIBase.NComponent;

namespace NGameObject.NControl.NEventDicePopup
{
	public class EventDiceRewardSlot : MonoBehaviour
	{
		public UBNC.CUIText Description;
		public UBNC.CUIItemIcon ItemIcon;
		public UBNC.CUIText ItemName;
		public UBNC.CUIButton RewardButton;
		public GameObject RewardComplete;
		public TweenScale RewardTweener;
		public int Offset { get; set; }
		public Logic.NTable.NFlyweight.NEvent.Dice.Flyweight.CycleRewardSub Flyweight { get; set; }
	}
}
