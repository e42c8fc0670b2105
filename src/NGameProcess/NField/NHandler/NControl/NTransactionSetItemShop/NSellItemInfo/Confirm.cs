/*
 * Sends a sell request when the sell info popup's confirm button is released. A sellType of 0
 * sells a single item after checking that it is still in the user's bag. Any other sellType sells
 * the sell page's selected list. Each entry in the list is checked against its bag package for
 * presence and enough stock, and its selection mark is cleared. All entries then go out together
 * in one batch request. Every failed check shows a message, resets EffectStart and unloads the
 * popup.
 */
#region Usings

using System;

using UnityEngine;

using NBase.NObject;

using NGameObject.NObject;
using NGameObject.NObject.NStatic.NBag;
using NGameObject.NControl.NTransactionSet;

using Logic.NFeature;
using Static = NGameObject.NObject.Static;
using Package = NGameObject.NObject.NStatic.NBag.Package;

#endregion



namespace NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NSellItemInfo
{
	public class Confirm : IHandler
	{
        #region Constructors

		public Confirm()
		{

		}

		#endregion



		#region Methods
		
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
            var field = Static.Instance.Field;
            var info = field.SellItemInfo.Control;

            if (info.EffectStart) // 중복 입력을 방지
            {
                return;
            }

            // The flag is set before any check. The failure paths reset it, but after a successful
            // send it stays true, so further presses on this popup do nothing.
            info.EffectStart = true;

            // 단일 아이템
            if (0 == info.sellType)
            {
                // 존재 여부 검사
                Item item;

                // Looks the item up by item number in the logic-side bag tree. A missing item
                // aborts before any request is sent.
                if (false == Logic.Static.Entity.User.Bag.ItemTree.TryGetValue(info.itemNo, out item))
                {
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Shop_Sell_InvalidItem");
					field.SellItemInfo.Control.EffectStart = false;
                    NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SellItemInfo>.Unload(field.SellItemInfo);
                    field.SellItemInfo = null;
                    return;
                }

                // Sends the popup's index, item number and stack count. This branch does not
                // unload the popup.
                Logic.NPerform.NGame.NItem.QA_SellItem.Send(info.index, info.itemNo, info.stackCount);
            }
            else
            {
                // 판매 요청 처리

                var shopControl = Static.Instance.Field.Shop.ItemShop;

                // 선택된 리스트
                Logic.NPerform.NGame.NItem.CQ_SellItems.SellItems sellItems = new Logic.NPerform.NGame.NItem.CQ_SellItems.SellItems();
                Logic.NPerform.NGame.NItem.CQ_SellItems.SellItems.Pair sellPair = null;

                foreach (Item val in shopControl.PageSell.SelectList.ItemList.List)
                {
                    // 대상의 정보 읽기
                    sellPair = new Logic.NPerform.NGame.NItem.CQ_SellItems.SellItems.Pair();

                    sellPair.itemHandle = val.Base.ItemNo;
                    // The quantity to sell comes from the selection list's count for this item
                    // number, and is compared with the held stack below.
                    sellPair.stackCount = shopControl.PageSell.SelectList.StackCount(val.Base.ItemNo);

                    // The pair is added before it is validated, but every failed check returns
                    // before sending, so a partial list is never sent.
                    sellItems.PairList.Add(sellPair);

                    #region 클라이언트 인벤토리 검증

                    UInt32 position;

                    // 아이템 항목 읽기
                    Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(val.Base.Flyweight.Package.Place.Flyweight);
                    // Finds the item's place in the bag, then its package, from the item's
                    // flyweight data. The position found next is the slot within that package.
                    Package package = place.Search(val.Base.Flyweight.Package.Code.Value);

                    // 아이템이 있을 경우
                    if (true == package.SearchPosition(val.Base.ItemNo, out position))
                    {
                        // 보유 개수가 판매 개수보다 작고
                        if (package.DicItem[position].StackCount < sellPair.stackCount)
                        {
							NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Shop_Sell_InvalidItem");
							field.SellItemInfo.Control.EffectStart = false;
                            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SellItemInfo>.Unload(field.SellItemInfo);
                            field.SellItemInfo = null;
                            return;
                        }

                        // 마크 검사
                        BagSlot item = NGameObject.NObject.Static.Instance.Field.Bag.Control.bag.GetListItem((int)position);

                        // If the bag UI has no slot at this position, only clearing the mark is
                        // skipped, and the entry still passes.
                        if (item == null)
                        {
                        }
                        else
                        {
                            item.SelectMark.SetActive(false);
                        }
                    }
                    else
                    {
						NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Shop_Sell_InvalidItem");
						field.SellItemInfo.Control.EffectStart = false;
                        NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SellItemInfo>.Unload(field.SellItemInfo);
                        field.SellItemInfo = null;
                        return;
                    }

                    #endregion
                }

                // Sent once, only after every selected entry has passed. An empty selection sends
                // an empty list.
                Logic.NPerform.NGame.NItem.CQ_SellItems.Send(sellItems);
            }
        }

        #endregion
	}
}
