/*
 * Decides whether the buy button of an item popup is shown, where it sits, whether it is enabled
 * and which purchase handler it carries. Setting places it by popup type across four layouts. Draw
 * first uses Setting(true) as a gate, hides the button again, and re-shows it only when the
 * contents hold Shop or Store data and the popup's button type matches one of the purchase kinds.
 * On the crystal direct-buy path it also applies gender checks and may attach a count or time
 * limit updater to the popup.
 */
using System;

using UnityEngine;

using NGameObject.NControl.NItemPopup;
using static NGameObject.NControl.NItemPopup.NPopup.UpdateSet;
using static NGameObject.NControl.NItemPopup.Types;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
	public class ShopBuy : IDraw
	{
		public ShopBuy()
		{
		}

		public bool Setting(PopupType popupType, Popup popup, bool enable)
		{
			popup.ButtonSet.BtnShopBuy.gameObject.SetActive(false);
			popup.ButtonSet.BtnShopBuy.Button.gameObject.SetActive(false);

			if (NGameObject.NControl.NItemPopup.Types.PopupType.Equip == popupType || NGameObject.NControl.NItemPopup.Types.PopupType.Pet == popupType || NGameObject.NControl.NItemPopup.Types.PopupType.PetEquip == popupType)
			{
				setting(popup, popup.ButtonSet.BtnShopBuy.Setting_Default_Type, enable);

				return true;
			}

			if (NGameObject.NControl.NItemPopup.Types.PopupType.EquipCash == popupType)
			{
				setting(popup, popup.ButtonSet.BtnShopBuy.Setting_A_Type, enable);

				return true;
			}

			if (NGameObject.NControl.NItemPopup.Types.PopupType.Consumable == popupType || NGameObject.NControl.NItemPopup.Types.PopupType.Etc == popupType)
			{
				setting(popup, popup.ButtonSet.BtnShopBuy.Setting_B_Type, enable);

				return true;
			}

			if (NGameObject.NControl.NItemPopup.Types.PopupType.Box == popupType || NGameObject.NControl.NItemPopup.Types.PopupType.Package == popupType)
			{
				setting(popup, popup.ButtonSet.BtnShopBuy.Setting_C_Type, enable);

				return true;
			}

			return false;
		}

		private void setting(Popup popup, NGameObject.NControl.NItemPopup.NPopup.NVariable.ButtonRef.Setting setting, bool enable)
		{
			popup.ButtonSet.BtnShopBuy.gameObject.SetActive(enable);
			popup.ButtonSet.BtnShopBuy.Button.gameObject.SetActive(enable);
			// Each call re-enables the inner button, so a disabled state from an earlier Draw does
			// not carry over.
			popup.ButtonSet.BtnShopBuy.Button.SetState(true, true);

			Vector3 localPosition = popup.ButtonSet.BtnShopBuy.transform.localPosition;
			localPosition.x = setting.PosX;
			localPosition.y = setting.PosY;
			popup.ButtonSet.BtnShopBuy.transform.localPosition = localPosition;
		}

		/// <summary>
		/// Unlike setting, this keeps the current y; that y comes from the type layout applied when
		/// Draw hid the button through Setting(false).
		/// </summary>
		private void setting_Crystal_DirectBuy(Popup popup, NGameObject.NControl.NItemPopup.NPopup.NVariable.ButtonRef.Setting setting, bool enable)
		{
			popup.ButtonSet.BtnShopBuy.gameObject.SetActive(enable);
			popup.ButtonSet.BtnShopBuy.Button.gameObject.SetActive(enable);
			popup.ButtonSet.BtnShopBuy.Button.SetState(true, true);

			Vector3 localPosition = popup.ButtonSet.BtnShopBuy.transform.localPosition;
			localPosition.x = setting.PosX;
			popup.ButtonSet.BtnShopBuy.transform.localPosition = localPosition;
		}

		public void Draw(PopupType popupType, Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
		{
			bool cel = Setting(popupType, popup, true);
			if (false == cel)
			{
				return;
			}

			// The button is hidden here at its type's position and becomes visible again only
			// through a matching branch below; an unmatched button type leaves it hidden.
			Setting(popupType, popup, false);

			// Shop data wins over Store data: when both are present only this branch runs.
			if (null != info.ContentsData.Shop)
			{
				if (NGameObject.NControl.NItemPopup.Types.ButtonType.Shop_Metho_Buy == info.ButtonType)
				{
					Setting(popupType, popup, true);
					popup.ButtonSet.BtnShopBuy.Button.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NShop.BtnBuy_Metho(info);
				}
				else if (NGameObject.NControl.NItemPopup.Types.ButtonType.Shop_Goldleaf_Buy == info.ButtonType)
				{
					Setting(popupType, popup, true);
					popup.ButtonSet.BtnShopBuy.Button.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NShop.BtnBuy_Goldleaf(info);
				}
				else if (NGameObject.NControl.NItemPopup.Types.ButtonType.Shop_Mureung_Buy == info.ButtonType)
				{
					Setting(popupType, popup, true);
					popup.ButtonSet.BtnShopBuy.Button.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NShop.BtnBuy_Mureung(info);
				}
				else if (NGameObject.NControl.NItemPopup.Types.ButtonType.Shop_Event_Buy == info.ButtonType)
				{
					Setting(popupType, popup, true);
					popup.ButtonSet.BtnShopBuy.Button.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NShop.BtnBuy_EventCoin(info);
				}
				else if (NGameObject.NControl.NItemPopup.Types.ButtonType.Shop_GoldApplePiece_Buy == info.ButtonType)
				{
					Setting(popupType, popup, true);
					popup.ButtonSet.BtnShopBuy.Button.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NShop.BtnBuy_GoldApplePiece(info);
				}

				// Any other button type with Shop data returns with the button hidden.
				return;
			}

			if (null != info.ContentsData.Store)
			{
				// Within Store, a product list takes precedence over crystal shop data.
				if (null != info.ContentsData.Store.ProductListFlyweight)
				{
					if (NGameObject.NControl.NItemPopup.Types.ButtonType.Store_Metho_Buy == info.ButtonType)
					{
						Setting(popupType, popup, true);
						popup.ButtonSet.BtnShopBuy.Button.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NStore.BtnBuy_Metho(info);
					}
					else if (NGameObject.NControl.NItemPopup.Types.ButtonType.Store_Goldleaf_Buy == info.ButtonType)
					{
						Setting(popupType, popup, true);
						popup.ButtonSet.BtnShopBuy.Button.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NStore.BtnBuy_Goldleaf(info);
					}
					else if (NGameObject.NControl.NItemPopup.Types.ButtonType.Store_Mureung_Buy == info.ButtonType)
					{
						Setting(popupType, popup, true);
						popup.ButtonSet.BtnShopBuy.Button.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NStore.BtnBuy_Mureung(info);
					}
					else if (NGameObject.NControl.NItemPopup.Types.ButtonType.Store_Event_Buy == info.ButtonType)
					{
						Setting(popupType, popup, true);
						popup.ButtonSet.BtnShopBuy.Button.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NStore.BtnBuy_EventCoin(info);
					}
					else if (NGameObject.NControl.NItemPopup.Types.ButtonType.Store_GoldApplePiece_Buy == info.ButtonType)
					{
						Setting(popupType, popup, true);
						popup.ButtonSet.BtnShopBuy.Button.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NStore.BtnBuy_GoldApplePiece(info);
					}

					return;
				}

				if (null != info.ContentsData.Store.CristalShopFly)
				{
					// Only the crystal direct-buy type is handled; other button types with crystal
					// shop data leave the button hidden.
					if (NGameObject.NControl.NItemPopup.Types.ButtonType.Store_Crystal_DirectBuy == info.ButtonType)
					{
						setting_Crystal_DirectBuy(popup, popup.ButtonSet.BtnShopBuy.Setting_PosX_A_Type, true);

						popup.ButtonSet.BtnShopBuy.Button.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NStore.BtnBuy_Cristal(info);
						// Clearing the return key first means only the gender checks below decide
						// it for this item.
						popup.ButtonSet.BtnShopBuy.Button.SetReturnKey(string.Empty);

						// The loop keeps the first gender reference found among equip package
						// items and stops at the first item whose reference is a different
						// instance; refGender holds that first one either way, and stays null when
						// no package item is gendered equipment.
						Logic.NTable.NFlyweight.NStatic.Gender.Flyweight refGender = null;
						foreach (Logic.NTable.NDynamic.CristalShop.PackageItemData package in info.ContentsData.Store.CristalShopFly.PackageItemList)
						{
							Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFly = package.ItemFlyweight;

							if (false == itemFly.Equip.Null && null != itemFly.Equip.GenderRef)
							{
								Logic.NTable.NFlyweight.NStatic.Gender.Flyweight thisGender = itemFly.Equip.GenderRef;
								if (null == refGender)
								{
									refGender = thisGender;
								}
								else if (false == object.ReferenceEquals(refGender, thisGender))
								{
									break;
								}
							}
						}

						// Example: if the first gendered package item's gender does not equal the
						// player's, the button stays visible but is disabled with the invalid
						// gender key.
						if (null != refGender && false == refGender.Equals(Logic.Static.Entity.User.Property.Player.Gender))
						{
							popup.ButtonSet.BtnShopBuy.Button.SetState(false, true);
							popup.ButtonSet.BtnShopBuy.Button.SetReturnKey("CashShop_InvalidGender_Buy");
						}

						// The popup item's own gender is checked too, with the same result, so
						// either mismatch disables buying.
						if (false == info.ItemFlyweight.Equip.Null && null != info.ItemFlyweight.Equip.GenderRef && false == info.ItemFlyweight.Equip.GenderRef.Equals(Logic.Static.Entity.User.Property.Player.Gender))
						{
							popup.ButtonSet.BtnShopBuy.Button.SetState(false, true);
							popup.ButtonSet.BtnShopBuy.Button.SetReturnKey("CashShop_InvalidGender_Buy");
						}

						// A limit updater is attached only when ShowDateTime is false and
						// UseTimeLimit is true; UseCountLimit then picks the count limit over the
						// time limit.
						if (true == info.ContentsData.Store.CristalShopFly.ShowDateTime)
						{
							return;
						}

						if (false == info.ContentsData.Store.CristalShopFly.UseTimeLimit)
						{
							return;
						}

						if (true == info.ContentsData.Store.CristalShopFly.UseCountLimit)
						{
							// The updater receives the popup and item info and is passed to
							// Combine on the popup's game object.
							CountLimit countLimit = new CountLimit(CountLimit.Type.ButtonSet_BtnShopBuy, popup, info);
							NBase.ALogicObjectComponent2<CountLimit>.Combine<NGameProcess.NField.NFunction.NItemPopup.NUpdate.CountLimit>(popup.gameObject, countLimit, null);
						}
						else
						{
							TimeLimit timeLimit = new TimeLimit(TimeLimit.Type.ButtonSet_BtnShopBuy, popup, info);
							NBase.ALogicObjectComponent2<TimeLimit>.Combine<NGameProcess.NField.NFunction.NItemPopup.NUpdate.TimeLimit>(popup.gameObject, timeLimit, null);
						}
					}

					return;
				}
			}
		}
	}
}
