/*
 * Shows the reward won by the extra pick. Open looks up the reward pair at the chosen index, fills
 * the icon, name and grade from the item table and plays the received-reward effect.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NEliteDungeonReward
{
	public class OneMoreRewardconfirm : MonoBehaviour
	{
		public UIWidget AnimTargetRenderQ;
		public CUIPackedSprite RewardEffect;
		public CUIItemIcon ItemIcon;
		public CUIItemIcon ItemGrade;
		public CUIText TextItemName;
		public CUIButton BtnReturn;

		public void Open(uint selectIndex)
		{
			var world = Logic.Static.Entity.User.Property.World;
			var rewardPair = new Logic.NFeature.NProperty.World.Reward.Pair();
			// A missing pair, or an item with no table row, returns early and leaves the view and
			// its effect untouched.
			var result = world.reward.PairTree.TryGetValue((int)selectIndex, out rewardPair);
			if (false == result)
			{
				return;
			}

			var binary = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(rewardPair.itemIndex);
			if (null == binary)
			{
				return;
			}

			var pair = binary.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			this.ItemIcon.SetSpriteCustomSize(pair.IconName, 2);

			string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(pair.Language);
			this.TextItemName.SetText(name, false);

			// The grade icon stays hidden unless the item is equipment with a grade.
			this.ItemGrade.gameObject.SetActive(false);

			if (false == pair.Equip.Null)
			{
				if (null != pair.Equip.Grade)
				{
					var flyweight = pair.Equip.Grade;
					this.ItemGrade.gameObject.SetActive(true);
					this.ItemGrade.SetSprite(flyweight.IconName.Value, false);
				}
			}

			this.RewardEffect.PlayAnim("EliteDungeonReceivedReward", null);
			// Attaches a RenderQueueObserver to the effect sprite that watches AnimTargetRenderQ,
			// passing 1.
			UIBase.NUtility.RenderQueueObserver observer = this.RewardEffect.Sprite.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
			observer.Observe(AnimTargetRenderQ, 1);
		}
	}
}
