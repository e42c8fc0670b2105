/*
 * Fills one reward slot of the comeback user reward popup from a ComebackUser.Reward. SetSlot
 * first hides the three currency icons. Then, by attachType, it shows one of them with a localized
 * name, or for type 6 it sets the item's icon and name from its flyweight, and it writes the value
 * as the count.
 */
using UnityEngine;
using UIBase.NComponent;
using Logic.NTable.NDynamic;

namespace NGameObject.NControl.NComebackUserRewardPopup.NItem
{
	public class Item : MonoBehaviour
	{
		public CUISprite ItemIcon;
		public CUIText ItemName;
		public CUIText ItemCount;
		public GameObject Money;
		public GameObject Cristal;
		public GameObject GoldLeaf;

		public void Initialize()
		{
			this.Money.SetActive(false);
			this.Cristal.SetActive(false);
			this.GoldLeaf.SetActive(false);
		}

		/// <summary>
		/// Types 1 and 2 show crystal, 3 and 4 money, 5 gold leaf and 6 an item; any other type
		/// leaves all three icons hidden and the texts unchanged.
		/// </summary>
		public void SetSlot(ComebackUser.Reward reward)
		{
			this.Initialize();

			if(reward.attachType == 2 || reward.attachType == 1)
			{
				Cristal.SetActive(true);
				// The "#,###" format groups thousands, so 1234567 shows as 1,234,567, and a value
				// of 0 shows as an empty string.
				ItemCount.SetText(reward.value.ToString("#,###"));
				ItemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("AttendentPopup_Crystal"));

			}
			else if(reward.attachType == 3 || reward.attachType == 4)
			{
				Money.SetActive(true);
				ItemCount.SetText(reward.value.ToString("#,###"));
				ItemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("AttendentPopup_Metho"));

			}
			else if(reward.attachType == 5)
			{
				GoldLeaf.SetActive(true);
				ItemCount.SetText(reward.value.ToString("#,###"));
				ItemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("AttendentPopup_GoldLeaf"));

			}
			else if(reward.attachType == 6)
			{
				var logicFly = reward.Flyweight;
				// Type 6 expects the flyweight's pair to be an item BinaryFlyweight; its icon name
				// and language key supply the sprite and the name.
				var fly = logicFly.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				ItemIcon.SetSpriteCustomSize(fly.IconName, 2);
				ItemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(fly.Language));
				ItemCount.SetText(reward.value.ToString("#,###"));
			}

		}
	}
}
