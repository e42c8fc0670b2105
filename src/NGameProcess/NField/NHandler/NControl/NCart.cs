/*
 * Cart handlers in the crystal shop. BuyEnable opens the select-and-buy popup, and CashBuy opens
 * crystal charging. BtnRemove deletes one cart slot. Before deleting, it looks up the slot's shop
 * entry and clears the matching preview part for its item, or for each item of a package. It then
 * removes the entry from CartDataList and calls CartReflash and PreviewReflash.
 */
using System.Collections.Generic;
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
using NGameObject.NControl;
using NGameObject.NObject.NField.NControl;
using Logic.NTable.NDynamic;
using NGameProcess.NField.NFunction.NCristalShop;
using NGameObject.NControl.NCristalShop;
using UIBase.NComponent;
using Logic.NPerform.NGame.NCristalShop;


namespace NGameProcess.NField.NHandler.NControl
{
	namespace NCristalShop
	{
		namespace NCart
		{
			/// <summary>
			/// Buy button of the cart; it only forwards the tap to ShowPopupItemSelectBuy.
			/// </summary>
			public class BuyEnable : NBase.NObject.IHandler
			{
				public BuyEnable()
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
					NGameProcess.NField.NFunction.NCristalShop.CristalShop.ShowPopupItemSelectBuy();
				}
			}

			/// <summary>
			/// Opens crystal charging from the cart, the same call the shortage popup's BtnConfirm
			/// makes.
			/// </summary>
			public class CashBuy : NBase.NObject.IHandler
			{
				public CashBuy()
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
					NGameProcess.NStatic.NFunction.CristalCharge.Open();
				}
			}
		}
	}

	namespace NCristalShop
	{
		namespace NCart
		{
			namespace NCardSlot
			{
				public class BtnRemove : NBase.NObject.IHandler
				{
					public BtnRemove()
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
						// 슬롯 정보 받아오기.
						NGameObject.NControl.NCristalShop.NCart.CartSlot cartSlot = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NCristalShop.NCart.CartSlot;
						
						// CristalShopPopup 받아오기.
						NGameObject.NControl.CristalShop cristalShopPopup = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
						
						// The shop entry is looked up by the slot's CristalShopFlyIndex; which
						// preview parts get cleared depends on this entry's item or package
						// contents.
						Logic.NTable.NDynamic.CristalShop cristalShop = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(cartSlot.CristalShopFlyIndex);
						
						Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFly = cristalShop.ItemFlyweight;

						// An entry with an empty PackageItemList is a single item and is cleared
						// by its own ItemFlyweight; otherwise only the packaged items are cleared
						// and the entry's own ItemFlyweight is not used. A package of a pet and a
						// title clears both the pet and the title name tag.
						if (cristalShop.PackageItemList.Count == 0)//패키지 상품이 아닐때.
						{
							//나온 itemFlyweight의 타입을 체크하여,
							SetPreview(itemFly, cristalShopPopup);
						}
						else//패키지 상품일때
						{
							// Each packaged item goes through SetPreview separately, so one
							// removal can clear several preview parts.
							foreach (var package in cristalShop.PackageItemList)
							{
								SetPreview(package.ItemFlyweight, cristalShopPopup);
							}
						}
						
						// 해당 slot 지우기.
						cristalShopPopup.Cart.CartDataList.RemoveAt(cartSlot.SlotIndex);
						
						// Cart reflash.
						NGameProcess.NField.NFunction.NCristalShop.CristalShop.CartReflash();
						
						// Preview reflash.
						NGameProcess.NField.NFunction.NCristalShop.CristalShop.PreviewReflash();

						NGameProcess.NField.NFunction.NCristalShop.CristalShop.PreviewReflash();
					}

					/// <summary>
					/// Clears the one preview part that matches the item's kind, testing in a fixed
					/// order: vehicle, title, chat balloon, pet, pet equipment, name plate, weather
					/// effect, equipment. The first kind found is handled and returns; an item of
					/// none of these kinds changes nothing.
					/// </summary>
					private void SetPreview(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFly, NGameObject.NControl.CristalShop cristalShop)
					{
						NGameObject.NControl.NCristalShop.NCart.Preview preview = cristalShop.Cart.Preview;

						// 쿼터, 펫 착용 이펙트 처리 고려하여, 우선 itemType에서 걸러내기.
						Logic.NTable.NFlyweight.NItem.Item.BinaryVehicle vehicle = itemFly.Vehicle;
						// Vehicle is tested ahead of every other kind, so an item that is a
						// vehicle and also carries pet data only resets the vehicle.
						if (false == vehicle.Null)
						{
							preview.Vehicle.Init();
							return;
						}

						// Title, chat balloon and character effect data are read from this
						// client-side pair rather than the logic flyweight; the as cast gives null
						// if the pair is of another type.
						ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight cltBinaryFly = itemFly.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

						ClientLogic.Table.NFlyweight.NItem.Item.BinaryTitle title = cltBinaryFly.Title;
						// Titles and name plates share NameTag and are told apart by
						// NameTagCategory.
						if (false == title.Null)
						{
							preview.NameTag.RemoveNameTag(NameTagCategory.Title);
							return;
						}

						if (false == cltBinaryFly.ChatBalloon.Null)
						{
							preview.ChatBalloon.Remove();
							return;
						}

						Logic.NTable.NFlyweight.NItem.Item.BinaryPet pet = itemFly.Pet;
						if (false == pet.Null)
						{
							preview.Pet.PetInit();
							return;
						}

						Logic.NTable.NFlyweight.NItem.Item.BinaryPetEquip petEquip = itemFly.PetEquip;
						if (false == petEquip.Null)
						{
							preview.Pet.PetEquipInit();
							return;
						}

						Logic.NTable.NFlyweight.NItem.Item.BinaryNamePlate namePlate = itemFly.NamePlate;
						if (false == namePlate.Null)
						{
							preview.NameTag.RemoveNameTag(NameTagCategory.NamePlate);
							return;
						}
						
						Logic.NTable.NFlyweight.NItem.Item.BinaryWeatherEffect weatherEffect = itemFly.WeatherEffect;
						if (false == weatherEffect.Null)
						{
							// The weather effect preview is handed a null flyweight instead of
							// being released like the other parts.
							preview.WeatherEffect.SetWeatherEffectItemFly(null);
							return;
						}
						
						Logic.NTable.NFlyweight.NItem.Item.BinaryEquip equip = itemFly.Equip;
						// For equipment, the item is removed from the preview character and the
						// damage skin is always released, while the character effect is released
						// only when the client data has one.
						if (false == equip.Null)
						{
							preview.Character.Remove(itemFly);
							
							if (false == cltBinaryFly.CharacterEffect.Null)
							{
								preview.CharacterEffect.Release();
							}
							
							preview.DamageSkin.Release();
							return;
						}
					}
				}
			}
		}
	}
}
