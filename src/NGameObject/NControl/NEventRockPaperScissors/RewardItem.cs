/*
 * A list row for one reward: count text, icon, three background objects, a select button, its
 * Reward data and a play index.
 */
using static Logic.NFeature.NProperty.EventRockPaperScissors;
using UnityEngine;

using UBNC = UIBase.NComponent;

namespace NGameObject.NControl.NEventRockPaperScissors
{
	public class RewardItem : UIBase.NObject.NList.UIListItem
	{
		public UBNC.CUIText RewardCountText;
		public UBNC.CUISprite ItemIconSprite;

		public GameObject CurPointBack;
		public GameObject NormalBack;
		public GameObject RedCover;

		public UBNC.CUIButton BtnSelect;

		public Reward RewardData;

		public int PlayIndex { get; set; }
	}
}
