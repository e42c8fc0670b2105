/*
 * Opens the auction buy popup for the auction item given to the constructor. OnUp requires the
 * auction page to be present and no buy popup to be open, then stores the item on the new popup.
 * LoadComplateUI enables the popup, attaches submit and close handlers, and fills in the grade
 * background, masterpiece label, stack count, starforce, name, icon and price. The price turns red
 * when the user's money is below it.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NAuction
{
using NGameObject;
using NGameProcess.NField.NHandler.NControl;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using Logic.NFeature;
using NGameProcess.NField.NFunction.NResource.NUI;
using static Logic.NFeature.NProperty.Auction;
using NGameProcess.NField.NFunction.NAuction;
using UnityEngine;
using ClientLogic.Table.NFlyweight.NLanguage;
using Static = NGameObject.NObject.Static;

public class Open : IHandler
{
    /// <summary>
    /// The listing this handler opens; it is set once by the constructor and read both when opening
    /// and when filling the popup.
    /// </summary>
    private AuctionItem auctionItem = null;
    
    public Open(AuctionItem auction)
    {
        auctionItem = auction;
    }

    public void OnDown()
    {
    }

    public void OnLongDown()
    {
    }

    public void OnHover()
    {
    }

    public void OnUp()
    {
        Field Field = Static.Instance.Field;

        NGameObject.NObject.NField.NControl.Auction AuctionMainPageControl = Field.Auction;
        if (AuctionMainPageControl == null)
            return;

        // Only one buy popup may exist at a time.
        if (Field.AuctionBuyItemPopup != null)
            return;

        Field.AuctionBuyItemPopup = Loader<AuctionBuyItemPopup>.Load(LoadComplateUI);
        Field.AuctionBuyItemPopup.FocusItem = auctionItem;
    }

    private void LoadComplateUI(AuctionBuyItemPopup objectControl)
    {
        Field Field = Static.Instance.Field;
        Swift.Infra.Trace.Assert(objectControl == Field.AuctionBuyItemPopup);

        Field.AuctionBuyItemPopup.Control.Enable();

        Field.AuctionBuyItemPopup.Control.SubmitButton.Handler = new NAuctionBuyItemPopup.Submit();
        Field.AuctionBuyItemPopup.Control.CancelButton.Handler = new NAuctionBuyItemPopup.Close();

        // FocusItem here is the same auctionItem that OnUp stored, so the popup fields and
        // auctionItem describe one listing.
        Item item = Field.AuctionBuyItemPopup.FocusItem.Item;
        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight =
            Field.AuctionBuyItemPopup.FocusItem.Flyweight;

        ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight ItemFlyweight = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

        //! 아이템 그레이드 배경 표시
        ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight grade_flyweight = NFunction.NAuction.Common.GetItemGrade(ItemFlyweight);
        // Items with no grade entry hide the grade background instead of keeping an old sprite.
        if (grade_flyweight != null)
        {
            Field.AuctionBuyItemPopup.Control.ItemGrade.SetSprite(grade_flyweight.IconName.Value);
        }
        else
        {
            Field.AuctionBuyItemPopup.Control.ItemGrade.Disable();
        }

        if (auctionItem.Item.Equip != null)
        {
            Logic.NTable.NFlyweight.NMasterPiece.Label.Flyweight label_flyweight =
            auctionItem.Item.Equip.LabelFlyweight;

            // The label is set only for masterpiece equipment that has a label flyweight;
            // otherwise the Label sprite is left untouched.
            if (!flyweight.Equip.MasterPiece.Null && label_flyweight != null)
            {
                Field.AuctionBuyItemPopup.Control.Label.SetSprite(label_flyweight.IconName.Value);
            }
        }

        //! 수량 표기
        int item_count = Item.GetStackCount(item);
        // The stack count is written only for counts above 1, so a single item shows no number.
        if (1 < item_count)
        {
            Field.AuctionBuyItemPopup.Control.ItemStackCount.SetText(item_count.ToString(), false);
        }

        //! 강화 횟수
        int itemStarforce = NFunction.NAuction.Common.GetStarforceUpgrade(item);
        // Starforce is shown only for items upgraded at least once.
        if (0 < itemStarforce)
        {
            Field.AuctionBuyItemPopup.Control.StarforceUpgrade.SetStarforce(itemStarforce);
        }

        string item_name = Language.Static.Instance.GetMessage(ItemFlyweight.Language);
        Field.AuctionBuyItemPopup.Control.ItemName.SetText(item_name, false);

        Field.AuctionBuyItemPopup.Control.ItemIcon.SetSpriteCustomSize(ItemFlyweight.IconName, 2);

        // Money 500 against a price of 800 gives -300, which shows red. Money 800 gives 0, which
        // shows the orange (0.9, 0.5, 0) color, so exactly enough money counts as affordable.
        long diff = (Logic.Static.Entity.User.Bag.Money - auctionItem.SellPrice);
        if (0 > diff)
        {
            Field.AuctionBuyItemPopup.Control.Money.SetColor((Color32)Color.red);
        }
        else
        {
            Field.AuctionBuyItemPopup.Control.Money.SetColor((Color32)new Color(0.9f, 0.5f, 0f));
        }
        Field.AuctionBuyItemPopup.Control.Money.SetText(auctionItem.SellPrice, false);
    }
}

}
