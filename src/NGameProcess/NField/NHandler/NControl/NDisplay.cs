/*
 * Handlers for the crystal shop item list and its buy popups. Info tells a tap from a scroll by
 * comparing the list's position at press and release. It then opens either the gold apple popup or
 * the item info popup. The ItemBuy Confirm collects the checked, unexpired cart rows into a
 * PurchaseItems request and sends QA_CristalItemBuy with the waiting input block shown, or shows
 * the buy-fail popup when nothing is left. The other popup handlers reset and hide their window.
 * The buy-fail Confirm also hides the select-buy popup, closes the cart and refreshes cart,
 * display and preview.
 */
using System;
using System.Linq;
using NBase;
using NBase.NObject;
using NBase.NObject.NFlyweight;
using NGameObject;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameProcess.NStatic;
using UnityEngine;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NResource;
using UIBase.NComponent;
using NGameObject.NControl.NCristalShop.NPopup;
using Logic.NFeature.NProperty;
using NGameObject.NControl.NCristalShop.NPopup.NItemSelectBuy;
using Logic.NTable.NDynamic;

namespace NGameProcess.NField.NHandler.NControl
{
	namespace NCristalShop
	{
		namespace NDisplay
		{
			namespace NCristalListItem
			{
				/// <summary>
				/// Tap handler of one shop list row, built with the row's shop index.
				/// </summary>
				public class Info : NBase.NObject.IHandler
				{
					private int cristalShopIndex;
					private int totalPrice;
					/// <summary>
					/// The scroll view's local y at press time; OnUp compares against it, so OnDown
					/// must run first for the tap test to mean anything.
					/// </summary>
					private float downY;
					
					public Info(int cristalShopIndex, int totalPrice)
					{
						this.cristalShopIndex = cristalShopIndex;
						this.totalPrice = totalPrice;
					}

					public void OnDown()
					{
						NGameObject.NControl.CristalShop cristalShopPopup = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
						downY = cristalShopPopup.Display.CristalShopList.ScrollView.gameObject.transform.localPosition.y;
					}

					public void OnLongDown()
					{
					}

					public void OnHover()
					{
					}

					public void OnUp()
					{
						NGameObject.NControl.CristalShop cristalShopPopup = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
						float upY = cristalShopPopup.Display.CristalShopList.ScrollView.gameObject.transform.localPosition.y;
						float result = upY - downY;
						
						// A move of more than 20 in local y counts as a scroll and the tap is
						// dropped. Down at 100 and up at 125 gives 25 and returns, while up at 115
						// gives 15 and opens the info. Exactly 20 still opens it.
						if (20 < Math.Abs(result))
						{
							return;
						}

						var cristalShop = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(cristalShopIndex);

						
						// OpenType is 2 when the entry has DirectBuy set and 1 otherwise.
						int result1 = 1;
						if (cristalShop.DirectBuy == true)
						{
							result1 = 2;
						}
						
						// The info object is filled even for gold apples, but only the
						// non-gold-apple path passes it on.
						NGameObject.NObject.NField.NControl.ItemInfoPopup.CristalShopInfo info = new NGameObject.NObject.NField.NControl.ItemInfoPopup.CristalShopInfo();
						info.ContentsType = NGameObject.NObject.NField.NControl.ItemInfoPopup.Contents.CristalShop;
						info.OpenType = result1;
						info.FocusItemFlyweight = cristalShop.ItemFlyweight;
						info.CristalShopIndex = cristalShopIndex;
						
						
						// 황금사과이면
						if (cristalShop.ItemFlyweight.GoldApple.Null == false && cristalShop.ItemFlyweight.GoldApple.IsGoldApple == true)
						{
							// Stays 0 when the coupon item is missing from the table or from the
							// bag, so any nonzero required count then marks the coupon as not
							// held.
							int userSameItemCount = 0;
							int globalConfigCouponCode = Logic.NConfig.Static.NLogic.GoldApple.CouponIndex;
							
							// The coupon item comes from the global config index, not from the
							// shop entry.
							Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight cristalItemFly = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(globalConfigCouponCode);
							int total = cristalShop.GoldAppleCouponCount;
							if( null != cristalItemFly )
							{
								Logic.NFeature.NProperty.Bag.Sort sort = null;
								// Bag.SortTree is keyed by item flyweight; the found entry's
								// StackCount is how many the user holds.
								if( true == Logic.Static.Entity.User.Bag.SortTree.TryGetValue(cristalItemFly, out sort) )
								{
									userSameItemCount = sort.StackCount;
								}
							}
							
							// Both flags use greater-or-equal. Cash equal to the price counts as
							// affordable, and holding exactly GoldAppleCouponCount coupons counts
							// as having them. With 3 required and 2 held, isHaveCoupon is false.
							bool isCashBuy = Logic.Static.Entity.Account.Cash >= cristalShop.Price;
							bool isHaveCoupon = userSameItemCount >= total;
							// Gold apples open this popup and return, so ItemInfoPopup never opens
							// for them.
							NGameProcess.NField.NFunction.GoldApplePopup.Open(cristalShopIndex, cristalShop.StackCount, cristalShop.Price, isCashBuy, isHaveCoupon, total);
							
							return;
						}

						NGameProcess.NField.NFunction.NItemInfoPopup.ItemInfoPopup.Open(info);
					}
				}
			}
		}
	}

	namespace NCristalShop
	{
		namespace NPopup
		{
			namespace NCristalNotEnough
			{
				/// <summary>
				/// Shortage warning inside the select-buy popup: reset the window, then hide it;
				/// the select-buy popup itself stays open.
				/// </summary>
				public class Cancel : NBase.NObject.IHandler
				{
					public Cancel()
					{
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
						// Popup item buy 정보 받아오기.
						NGameObject.NControl.CristalShop cristalShopPopup = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
						
						// Popup cristal not enough 정보 받아오기.
						CristalNotEnough notEnoughPopup = cristalShopPopup.PopupItemSelectBuy.PopupCristalNotEnough;
						
						// 윈도우 컴포넌트 init.
						notEnoughPopup.Init();
						
						// 팝업 비활성화.
						notEnoughPopup.gameObject.SetActive(false);
					}
				}

				public class Confirm : NBase.NObject.IHandler
				{
					public Confirm()
					{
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
						// Popup item buy 정보 받아오기.
						NGameObject.NControl.CristalShop cristalShopPopup = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
						
						// Popup cristal not enough 정보 받아오기.
						CristalNotEnough notEnoughPopup = cristalShopPopup.PopupItemSelectBuy.PopupCristalNotEnough;
						
						// 윈도우 컴포넌트 init.
						notEnoughPopup.Init();
						
						// 팝업 비활성화.
						notEnoughPopup.gameObject.SetActive(false);
						
						// Same reset and hide as Cancel, then crystal charging opens.
						NGameProcess.NStatic.NFunction.CristalCharge.Open();
					}
				}
			}
		}
	}

	namespace NCristalShop
	{
		namespace NPopup
		{
			namespace NItemBuy
			{
				/// <summary>
				/// Resets and hides the buy confirmation window; nothing is sent.
				/// </summary>
				public class Cancel : NBase.NObject.IHandler
				{
					public Cancel()
					{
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
						// Popup item buy 정보 받아오기.
						NGameObject.NControl.CristalShop cristalShopPopup = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
						
						// Popup item buy 정보 받아오기.
						ItemBuy itemBuyPopup = cristalShopPopup.PopupItemSelectBuy.PopupItemBuy;
						
						// 윈도우 컴포넌트 init.
						itemBuyPopup.Init();
						
						// 팝업 비활성화.
						itemBuyPopup.gameObject.SetActive(false);
					}
				}

				/// <summary>
				/// Builds and sends the purchase request for the cart rows checked in the
				/// select-buy popup.
				/// </summary>
				public class Confirm : NBase.NObject.IHandler
				{
					public Confirm()
					{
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
						NGameObject.NControl.CristalShop cristalShopPopup = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
						ItemSelectBuy popup = cristalShopPopup.PopupItemSelectBuy;
						Logic.NPerform.NGame.NCristalShop.QA_CristalItemBuy.PurchaseItems request = new Logic.NPerform.NGame.NCristalShop.QA_CristalItemBuy.PurchaseItems();
						{
							// Key for PurchaseTree; it counts cart list rows in order rather than
							// purchased items.
							int itemIndex = 0;

							foreach (UIBase.NComponent.NList.ListItem listItem in popup.CartList.ListItem)
							{
								CristalShopCartListItem item = listItem.Item as CristalShopCartListItem;
								// A row is bought only when its check mark is active in the
								// hierarchy, which in Unity also requires every parent to be
								// active.
								if (item.CheckObject.activeInHierarchy)
								{
									Logic.NTable.NDynamic.CristalShop cristalShop = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(item.CristalShopFlyIndex);

									if (cristalShop.UseTimeLimit == true)
									{
										var clock = Swift.Infra.Clock.Static.ServerTime.LocalTime();

										// The comparison is strict, so an entry whose end time
										// equals the current server-derived local time is still
										// requested.
										if (clock > cristalShop.TimeLimitEndTime)
										{
											//이벤트 상점 타임 리셋.
											popup.PopupItemBuySuccess.EventItemCheck = true;
											
											// This continue also skips ++itemIndex below, so the
											// next row takes the key the expired row would have
											// had.
											continue;// 시간 초과시 구매하지 않는다.
										}
									}
									
									// With three rows, rows 0 and 2 checked and none expired, the
									// keys are 0 and 2.
									request.PurchaseTree.Add(itemIndex, new  Logic.NPerform.NGame.NCristalShop.QA_CristalItemBuy.PurchaseItems.BuyItems(item.CristalShopFlyIndex, item.CristalShopItemFlyIndex));
								}
								// Unchecked rows still advance the key, which leaves gaps.
								++itemIndex;
							}
						}

						//체크된 아이템이 없을때.
						if (request.PurchaseTree.Count <= 0)
						{
							//알림팝업 띄우기.
							cristalShopPopup.PopupItemSelectBuy.PopupItemBuyFail.gameObject.SetActive(true);
							//메세지 테이블 매거진 키값.
							string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_CristalShop_ItemBuyFail_Message_Event");
							//FAIL 팝업에 메세지 넣기.
							cristalShopPopup.PopupItemSelectBuy.PopupItemBuyFail.TextDescription.SetText(message);

							// Reached when no row was checked or every checked row had expired;
							// the fail popup shows its message and the buy popup stays open.
							return;
						}

						//모든 준비 완료 . 구매 요청 보낸다.
						Logic.NPerform.NGame.NCristalShop.QA_CristalItemBuy.Send( NBase.NObject.Static.Instance.PacketFrame.Frame, request );

						//로딩 입력 블럭 켜기.
						cristalShopPopup.WaitingInputBlock.SetActive(true);
						
						//ItemBuy 팝업 꺼주기.
						ItemBuy itemBuyPopup = cristalShopPopup.PopupItemSelectBuy.PopupItemBuy;
						// The buy popup is reset and hidden only after the request is sent; the
						// input block turned on above stays on.
						itemBuyPopup.Init();
						itemBuyPopup.gameObject.SetActive(false);
					}
				}
			}
		}
	}

	namespace NCristalShop
	{
		namespace NPopup
		{
			namespace NItemBuyConfirm
			{
				/// <summary>
				/// Dismisses the buy-confirm window with the same reset-and-hide steps as the other
				/// popups.
				/// </summary>
				public class Confirm : NBase.NObject.IHandler
				{
					public Confirm()
					{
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
						// Popup item buy 정보 받아오기.
						NGameObject.NControl.CristalShop cristalShopPopup = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
						
						// Popup item buy confirm 정보 받아오기.
						ItemSelectBuy itemSelectBuyPopup = cristalShopPopup.PopupItemSelectBuy;
						// Reached through PopupItemSelectBuy, so that popup must exist under the
						// shop.
						ItemBuyConfirm itemBuyConfirmPopup = itemSelectBuyPopup.PopupItemBuyConfirm;
						
						// 윈도우 컴포넌트 init.
						itemBuyConfirmPopup.Init();
						
						// 팝업 비활성화.
						itemBuyConfirmPopup.gameObject.SetActive(false);
					}
				}
			}
		}
	}

	namespace NCristalShop
	{
		namespace NPopup
		{
			namespace NItemBuyFail
			{
				/// <summary>
				/// Ends a failed purchase by unwinding the whole buy flow.
				/// </summary>
				public class Confirm : NBase.NObject.IHandler
				{
					public Confirm()
					{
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
						// Popup item buy 정보 받아오기.
						NGameObject.NControl.CristalShop cristalShopPopup = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
						
						// Popup item buy fail 정보 받아오기.
						ItemBuyFail itemBuyFailPopup = cristalShopPopup.PopupItemSelectBuy.PopupItemBuyFail;
						
						// 윈도우 컴포넌트 init.
						itemBuyFailPopup.Init();
						
						// 팝업 비활성화.
						itemBuyFailPopup.gameObject.SetActive(false);
						
						// Popup item buy 정보 받아오기.
						ItemSelectBuy itemSelectBuyPopup = cristalShopPopup.PopupItemSelectBuy;
						
						// 윈도우 컴포넌트 init.
						itemSelectBuyPopup.Init();
						
						// 팝업 비활성화.
						itemSelectBuyPopup.gameObject.SetActive(false);

						// Both popups are hidden first, then the cart is closed and the display
						// reset before the refreshes run.
						cristalShopPopup.Cart.Close();

						cristalShopPopup.Display.Init();

						// Cart, display and preview are refreshed in that order.
						NGameProcess.NField.NFunction.NCristalShop.CristalShop.CartReflash();
						NGameProcess.NField.NFunction.NCristalShop.CristalShop.DisplayReflash();
						NGameProcess.NField.NFunction.NCristalShop.CristalShop.ShowPreview();
					}
				}
			}
		}
	}
}
