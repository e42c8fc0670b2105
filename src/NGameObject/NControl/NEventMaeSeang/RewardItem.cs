/*
 * A list row showing one reward's item sprite and count text.
 */
using NRandom = UnityEngine.Random;
using UBNC = UIBase.NComponent;

namespace NGameObject.NControl.NEventMaeSeang
{
	public class RewardItem : UIBase.NObject.NList.UIListItem
	{
		public UBNC.CUIText RewardCountText;
		public UBNC.CUISprite ItemIconSprite;
	}
}
