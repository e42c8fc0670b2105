/*
 * Shows the elite dungeon reward picked by the user. Open looks up the world property's selected
 * index in its reward pairs and resolves the item through the logic item table to its client
 * flyweight. It fills the icon at double size, the localized name and, for equipment with a grade,
 * the grade icon. It then shows the one-more-card cost from config, plays the received-reward
 * animation and adds a render queue observer tied to AnimTargetRenderQ.
 */
using ClientLogic;
using Logic;
using Logic.NConfig;
using Logic.NFeature;
using UIBase.NComponent;
using UIBase.NObject;
using UIBase.NUtility;
using UnityEngine;
using Table_Item = ClientLogic.Table.NFlyweight.NItem.Item;
using Table_Language = ClientLogic.Table.NFlyweight.NLanguage.Language;
using Table_Grade = ClientLogic.Table.NFlyweight.NItem.Grade;

namespace NGameObject.NControl.NEliteDungeonReward
{
    public class BasicRewardConfirm : MonoBehaviour
    {
        public UIWidget AnimTargetRenderQ;
        public CUIPackedSprite RewardEffect;

        public CUIItemIcon ItemIcon;
        public CUIItemIcon ItemGrade;

        public CUIText TextItemName;
        public CUIText TextCost;

        public CUIButton BtnReturn;
        public CUIButton BtnOneMore;


        /// <summary>
        /// The table lookup runs only when TryGetValue succeeds. On a miss, Open returns without
        /// changing the display.
        /// </summary>
        public void Open()
        {
            Logic.NFeature.NProperty.World worldProperty = Logic.Static.Entity.User.Property.World;

            Logic.NFeature.NProperty.World.Reward.Pair pair = new Logic.NFeature.NProperty.World.Reward.Pair();
            bool result = worldProperty.reward.PairTree.TryGetValue(worldProperty.selectIndex, out pair);
            if (!result)
                return;

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight tableItem = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(pair.itemIndex);
            var clientFlyweight = tableItem.pair as Table_Item.BinaryFlyweight;
            var msg = Table_Language.Static.Instance.GetMessage(clientFlyweight.Language);

            this.ItemIcon.SetSpriteCustomSize(clientFlyweight.IconName, 2.0f);
            this.TextItemName.SetText(msg);
            // The grade icon is hidden first, so an item that is not equipment or has no grade
            // does not keep an earlier item's grade.
            this.ItemGrade.gameObject.SetActive(false);
            
            if(!clientFlyweight.Equip.Null)
            {
                if(clientFlyweight.Equip.Grade != null)
                {
                    var clientGradeFlyweight = clientFlyweight.Equip.Grade;
                    this.ItemGrade.gameObject.SetActive(true);
                    this.ItemGrade.SetSprite(clientGradeFlyweight.IconName.Value, false);
                }
            }

            // The cost comes from config rather than from the reward pair, and is cast to long for
            // SetText.
            var CurInfo = Logic.NConfig.Static.NLogic.Cost.EliteDungeonOneMoreCard;
            int cost = CurInfo;
            this.TextCost.SetText((long)cost);

            this.RewardEffect.PlayAnim("EliteDungeonReceivedReward");

            var renderQueueObserver = this.RewardEffect.Sprite.gameObject.AddComponent<RenderQueueObserver>();
            renderQueueObserver.Observe(this.AnimTargetRenderQ, 1);
        }
    }
}
