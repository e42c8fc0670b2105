/*
 * Fills a consumable item's info popup from an item flyweight: required level text and colour,
 * name, icon, random box notice and rate button, description and bind option. Both public entry
 * points activate the popup and pass a flyweight to the shared Setting. One passes the focused
 * item and the other the multiple item. The multiple variant also installs a close handler and
 * moves the popup. Setting reads the client-side flyweight through the pair field and casts its
 * Type to IStrategy to get the level and the description.
 */
namespace NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup
{
    using NGameObject.NControl.NItemInfoPopupNew.NCommon;
    using UIBase;
    using UnityEngine;
    using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
    using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NPackageItemsListItem;
    using NGameProcess.NField.NFunction.NStrategy.NItem;

    public static class Consumable
    {
        /// <summary>
        /// Optional rows are turned off first and turned back on only when their condition holds,
        /// so a reused popup does not keep the previous item's state.
        /// </summary>
        static void Setting(BaseConsumable baseConsumable, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
        {
            // Item Info.
            var item = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            // Both as casts give null on a type mismatch, and the next member access would then
            // throw.
            var strategy = item.Type as IStrategy;
            var necessaryLevel = strategy.GetConsumableRequiredLevel(flyweight);
            baseConsumable.RequiredLevel.SetText("사용가능레벨 : Lv." + necessaryLevel);
            baseConsumable.RequiredLevel.Disable();
            // 사용가능레벨이 0인 경우 표시안하기
            if (necessaryLevel > 0)
            {
                baseConsumable.RequiredLevel.Enable();
            }

            var itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(item.Language);
            baseConsumable.ItemName.SetText(itemName);
            baseConsumable.ItemIcon.SetSpriteCustomSize(item.IconName, 2);

            //사용가능레벨에 색상 넣는 부분
            int currentPlayerLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;

            // A requirement above the player's level shows red and any other value shows yellow;
            // for example, required 30 with player 25 is red, and required 30 with player 30 is
            // yellow.
            if (necessaryLevel > currentPlayerLevel)
            {
                baseConsumable.RequiredLevel.SetColor(ReferenceCollection.FontColor.RED);
            }
            else
            {
                baseConsumable.RequiredLevel.SetColor(ReferenceCollection.FontColor.YELLOW);
            }
			
		    // 램덤 상자
            baseConsumable.SpecialDesc.SetActive(false);
            // The rate button is set for any random box, but the special notice appears only for a
            // special box whose account point total for its type is at least 100.
            if(false == flyweight.RandomBox.Null)
            {
			    if(flyweight.RandomBox.Code.Special.Value)
                {
                    var specialType = (int)flyweight.RandomBox.Code.eType; 
				    int amount = Logic.Static.Entity.Account.GetSpecialPoint(specialType);
				    if(amount >= 100)
                    {
					    baseConsumable.SpecialDesc.SetActive(true);
				    }
			    }
				baseConsumable.SetBtnRateInfo(flyweight);
            }

            var description = strategy.GetConsumableDescription(flyweight);
            baseConsumable.ItemDescription.SetText(description);

			// This runs only after the description and the special notice are set.
			baseConsumable.SortDescription();

            string bindOption = null;
            baseConsumable.Bind.Disable();
            // The bind row is shown only when WriteBindOption returns true and writes the text.
            if (Common.WriteBindOption(null, flyweight, out bindOption))
            {
                baseConsumable.Bind.SetText(bindOption);
                baseConsumable.Bind.Enable();
            }
        }
  

        public static void BasePopupSetting(BaseConsumable baseConsumable, InfoData infoData)
        {
            baseConsumable.gameObject.SetActive(true);

            var focusItemFlyweight = infoData.FocusItemFlyweight;

            Setting(baseConsumable, focusItemFlyweight);
        }

        public static void MultipleBasePopupSetting(BaseConsumable baseConsumable, InfoData infoData)
        {
            baseConsumable.gameObject.SetActive(true);

            var multipleItemFlyweight = infoData.MultipleItemFlyweight;

            Setting(baseConsumable, multipleItemFlyweight);

            // Only the multiple-item popup gets a close handler and a fixed local position.
            baseConsumable.BtnClose.Handler = new BtnClose();
            
			baseConsumable.transform.localPosition = new Vector3(-504f,0,0);
			baseConsumable.gameObject.transform.localPosition = new Vector3(-504f,0,0);
        }
    }
}
