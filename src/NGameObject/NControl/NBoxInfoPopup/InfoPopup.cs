/*
 * Declares item rows and the item detail popup. ListItemCommon groups the display fields of a row,
 * and both this ListItem and ChoiceListItem embed it. InfoPopup holds texts, buttons and sprites.
 * Its Initialize rebuilds a dictionary that maps each EComponent value to the matching button or
 * sprite field, so callers can reach those components by enum through ComponentTree. The texts,
 * the close button, the list and the scroll parts are not in that dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NBoxInfoPopup
{
  public class ListItem : UIListItem
  {
    public ListItemCommon							Common;
  }

  [Serializable]
  public class ListItemCommon
  {
    public CUIItemIcon              Icon;
    public CUIText                  TextCount;
    public CUIText                  TextName;
    public CUIText                  TextPeriod;
    public CUIText                  TextLevel;
    public CUIButton                BtnDetail;
    public CUISprite                SpriteGrade;
    public CUIText                  TextUpgrade;
    public CUIText                  TextAbilitySingle;
    public CUISprite                SpriteAbilitySingleIcon;
    public GameObject               SpriteAbilityDouble;
    public List<CUIText>            AbilityDoubleTextList;
    public List<CUISprite>          AbilityDoubleIconList;
  }

  public class InfoPopup : MonoBehaviour
  {
    /// <summary>
    /// Each of the 16 values gets exactly one entry in Initialize.
    /// </summary>
    public enum EComponent
    {
      BtnDrop = 0,
      BtnUse = 1,
      BtnStore = 2,
      BtnWithdraw = 3,
      BtnCancel = 4,
      BtnBuy = 5,
      BtnSell = 6,
      SpriteMetho = 7,
      SpriteGoldleaf = 8,
      SpritePriceBackground = 9,
      CoinItem1 = 10,
      CoinItem2 = 11,
      CoinItem3 = 12,
      BtnAuctionSell = 13,
      BtnAuctionBuy = 14,
      BtnAuctionCancel = 15
    }

    // 기본 정보
    public CUIText				            TextName;
    public CUIText									TextBind;
    public CUIText                  TextPeriod;
    public CUIText                  TextDescription;
    public CUIText                  TextPrice;
    public CUIItemIcon              TextureIcon;

    public CUIButton			            BtnClose;
    public CUIListNew						      ItemList; // PuttableList
    public CUIButton                BtnDrop;
    public CUIButton                BtnUse;
    public CUIButton                BtnStore;
    public CUIButton                BtnWithdraw;
    public CUIButton                BtnCancel;
    public CUIButton                BtnBuy;
    public CUIButton                BtnSell;
    public CUIButton                BtnAuctionSell;
    public CUIButton                BtnAuctionBuy;
    public CUIButton                BtnAuctionCancel;
    public CUISprite                SpriteMetho;
    public CUISprite                SpriteGoldleaf;
    public CUISprite                SpritePriceBackground;
    public CUISprite                CoinItem1;
    public CUISprite                CoinItem2;
    public CUISprite                CoinItem3;


    public UISprite ScrollBarSprite;
    public UIPanel ScrollView;

    /// <summary>
    /// Filled only by Initialize and empty until then.
    /// </summary>
    private Dictionary<EComponent, IComponent> componentTree = new Dictionary<EComponent, IComponent>();

    /// <summary>
    /// Returns the live dictionary, not a copy, so changes made by callers affect later lookups.
    /// </summary>
    public Dictionary<EComponent, IComponent> ComponentTree
    {
      get { return componentTree; }
    }

    public void Initialize()
    {
      // Clear must come first because Dictionary.Add throws on an existing key, so a second
      // Initialize call would otherwise fail at BtnDrop.
      componentTree.Clear();
      // A field left unassigned is still added, as a null value, because Dictionary allows null
      // values; a lookup then returns null.
      componentTree.Add(EComponent.BtnDrop, BtnDrop);
      componentTree.Add(EComponent.BtnUse, BtnUse);
      componentTree.Add(EComponent.BtnStore, BtnStore);
      componentTree.Add(EComponent.BtnWithdraw, BtnWithdraw);
      componentTree.Add(EComponent.BtnCancel, BtnCancel);
      componentTree.Add(EComponent.BtnBuy, BtnBuy);
      componentTree.Add(EComponent.BtnSell, BtnSell);
      componentTree.Add(EComponent.SpriteMetho, SpriteMetho);
      componentTree.Add(EComponent.SpriteGoldleaf, SpriteGoldleaf);
      componentTree.Add(EComponent.SpritePriceBackground, SpritePriceBackground);
      componentTree.Add(EComponent.CoinItem1, CoinItem1);
      componentTree.Add(EComponent.CoinItem2, CoinItem2);
      componentTree.Add(EComponent.CoinItem3, CoinItem3);
      // The auction entries are added in an order different from the enum; lookups by key do not
      // depend on insertion order.
      componentTree.Add(EComponent.BtnAuctionBuy, BtnAuctionBuy);
      componentTree.Add(EComponent.BtnAuctionSell, BtnAuctionSell);
      componentTree.Add(EComponent.BtnAuctionCancel, BtnAuctionCancel);
    }
  }
}
