/*
 * Gacha shop screen: it holds references to the shop's labels, buttons, stickers and coupon
 * sprites, plus hidden runtime state such as the selected shop entry and its gacha list. Enable
 * loads localized strings into private fields. Update runs every frame and reads those fields to
 * refresh the free single-draw slot of each of the three categories: equip, armour and accessory.
 * Update does nothing until currentGachaShopFly is set and flagged free. It then shows the coupon
 * icon when the player holds coupons; otherwise it shows the free label with either the ready text
 * or a countdown to that category's recorded free-draw time.
 */
#region

using System;
using System.Collections.Generic;
using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NTable.NFlyweight.NShop;
using Swift.Infra.Clock;
using UIBase.NComponent;
using UnityEngine;

#endregion

namespace NGameObject.NControl
{
    public class Gacha : IControl
    {
        public CUIText LevelGroup1;
        public CUIText LevelGroup2;
        public CUIText LevelGroup3;
        public CUIText LevelGroup4;

        public CUIText CristalCountOnetimeEquip;
        public CUIText CristalCountOnetimeArmor;
        public CUIText CristalCountOnetimeAcc;

        public CUIText CristalCountTentimeEquip;
        public CUIText CristalCountTentimeArmor;
        public CUIText CristalCountTentimeAcc;

        /// <summary>
        /// Free single-draw labels, one per category; Update rewrites each of these every frame
        /// with the ready text or a countdown while the current shop entry is free.
        /// </summary>
        public CUIText CristalCountOnetimeEquipFree;
        public CUIText CristalCountOnetimeArmorFree;
        public CUIText CristalCountOnetimeAccFree;

        public CUIText Cristal;
        public CUITextDouble Cristal02;

        public CUIButton Button1;
        public CUIButton Button2;
        public CUIButton Button3;
        public CUIButton Button4;

        public CUIButton ButtonFree;
        public CUIButton ButtonCristalInfo;
        public CUIButton CloseButton;

        public CUIButton OneTimeEquip;
        public CUIButton TenTimeEquip;
        public CUIButton OneTimeFreeEquip;
        public CUIButton OneTimeArmor;
        public CUIButton TenTimeArmor;
        public CUIButton OneTimeFreeArmor;
        public CUIButton OneTimeAcc;
        public CUIButton TenTimeAcc;
        public CUIButton OneTimeFreeAcc;

        public CUIButton ButtonRateInfo;

        public GameObject EquipDCSticker;
        public GameObject EquipRateUpSticker;

        public GameObject ArmourDCSticker;
        public GameObject ArmourRateUpSticker;

        public GameObject AccessoryDCSticker;
        public GameObject AccessoryRateUpSticker;

        public CUIText EquipDCRateText;
        public CUIText ArmourDCRateText;
        public CUIText AccessoryDCRateText;

        public GameObject EquipOneUseArrow;
        public GameObject EquipTenUseArrow;
        public GameObject ArmourOneUseArrow;
        public GameObject ArmourTenUseArrow;
        public GameObject AccessoryOneUseArrow;
        public GameObject AccessoryTenUseArrow;

        public CUIText EquipOneUseDCText;
        public CUIText EquipTenUseDCText;
        public CUIText ArmourOneUseDCText;
        public CUIText ArmourTenUseDCText;
        public CUIText AccessoryOneUseDCText;
        public CUIText AccessoryTenUseDCText;

        public CUISprite WeaponOneUseCouponSprite;
        public CUISprite ArmourOneUseCouponSprite;
        public CUISprite AccessoryOneUseCouponSprite;

        /// <summary>
        /// Update shows these in place of the free labels whenever the coupon count is above zero,
        /// swapping in the coupon icon at half scale.
        /// </summary>
        public CUISprite FreeWeaponOnUseCouponSprite;
        public CUISprite FreeArmourOnUseCouponSprite;
        public CUISprite FreeAccessoryOnUseCouponSprite;

        public GameObject WeaponOneUseCristalSprite;
        public GameObject ArmourOneUseCristalSprite;
        public GameObject AccessoryOneUseCristalSprite;

        /// <summary>
        /// Free labels shown by Update when no coupons are held; Update keeps each paired with its
        /// coupon sprite, so one is shown while the other is hidden.
        /// </summary>
        public GameObject FreeWeaponText;
        public GameObject FreeArmourText;
        public GameObject FreeAccessoryText;

        public GameObject Notify;
        public GameObject NotifyFree;
        public GameObject NewFreeIcon;

		[HideInInspector]
		public Logic.NTable.NFlyweight.NShop.GachaShop.Flyweight FreeGachaFlyweight;
		
        /// <summary>
        /// [HideInInspector] keeps these runtime fields public for other code while hiding them
        /// from the Unity inspector.
        /// </summary>
        [HideInInspector]
        public List<CUIButton> listLevelGroupButton = new List<CUIButton>();

        /// <summary>
        /// Shop entry that the free-draw display in Update follows; while it is null, or while its
        /// Free value is false, Update returns at once and the free labels keep their last text.
        /// </summary>
        [HideInInspector]
        public Logic.NTable.NFlyweight.NShop.GachaShop.Flyweight currentGachaShopFly = null;

        [HideInInspector]
        public List<Logic.NTable.NFlyweight.NShop.GachaShop.Flyweight> listGachaFlyweight =
            new List<Logic.NTable.NFlyweight.NShop.GachaShop.Flyweight>();

        [HideInInspector]
        public ushort selectedGachaIndex = 0;

        [HideInInspector]
        public ushort selectedRateInfoIndex = 0;

        [HideInInspector]
        public int selectedLevelGroupIndex = 0;

        [HideInInspector]
        public bool isOnetime = true;

        [HideInInspector]
        public bool isFree = false;

		/// <summary>
		/// Filled in Enable; Update reads freeDesc as the ready text and formats freeRamainTime
		/// with hours as argument 0 and minutes as argument 1.
		/// </summary>
		[HideInInspector]
		private string freeDesc;

		[HideInInspector]
		private string freeCristalDesc;

		[HideInInspector]
		private string freeRamainTime;

        [HideInInspector]
        public bool IsPending = false;

        [HideInInspector]
        public List<Logic.NTable.NFlyweight.NShop.GachaShop.Flyweight.GachaElement> listGacha =
            new List<Logic.NTable.NFlyweight.NShop.GachaShop.Flyweight.GachaElement>();

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }

        public override void SetTutorial()
        {
        }

		/// <summary>
		/// Runs the base enable first, then caches the localized strings that Update formats every
		/// frame, so Update depends on Enable having run.
		/// </summary>
		public override void Enable(bool isNeedBackground = true)
		{
			base.Enable(isNeedBackground);

			freeDesc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.
				GetMessage("GachaShop_Desc_Onetime_Free");
			freeCristalDesc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.
				GetMessage("GachaConfirmPopup_Desc_Free");
			freeRamainTime = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.
				GetMessage("GachaShop_Desc_Onetime");
		}

        /// <summary>
        /// The three category blocks below are identical apart from their UI fields and the
        /// TimeRecord entry they read, so keep them in step when changing one.
        /// </summary>
        public void Update()
        {
            if (null == currentGachaShopFly) 
            {
                return;
            }

            if (false == currentGachaShopFly.Free.Value)
            {
                return;
            }

            // Server time and coupon count are read once per frame and shared by all three
            // categories.
            DateTime time = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            int couponCount = NGameProcess.NField.NFunction.Gacha.GetCouponCount();

            if ( couponCount > 0 )
            {
                // Toggles only when the pair is not already in coupon mode, so SetActive is not
                // called again every frame.
                if (    (FreeWeaponText.activeInHierarchy == true) ||
                        (FreeWeaponOnUseCouponSprite.gameObject.activeInHierarchy == false))
                {
                    FreeWeaponText.SetActive( false );
                    FreeWeaponOnUseCouponSprite.SetActive( true );
                }
                

                // An empty icon name leaves the sprite's current image and scale untouched.
                string iconName = NGameProcess.NField.NFunction.Gacha.CouponIconName();
                if( iconName != string.Empty )
                {
                    FreeWeaponOnUseCouponSprite.SetSprite(iconName);
                    FreeWeaponOnUseCouponSprite.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
                }

                CristalCountOnetimeEquipFree.SetText( freeDesc );
            }
            else
            {
                if ((FreeWeaponText.activeInHierarchy == false) ||
                        (FreeWeaponOnUseCouponSprite.gameObject.activeInHierarchy == true))
                {
                    FreeWeaponText.SetActive(true);
                    FreeWeaponOnUseCouponSprite.SetActive(false);
                }


                // The code treats this time as the moment the free draw becomes available: once
                // server time passes it the ready text shows, otherwise the gap is shown as a
                // countdown.
                DateTime lastFreeGachaTime = Logic.Static.Entity.Account.TimeRecord.GachaEquipFreeTime.dateTime;

                // Strictly greater: at the exact recorded instant the countdown branch runs and
                // shows 0 hours 0 minutes.
                if (time > lastFreeGachaTime)
                {
                    CristalCountOnetimeEquipFree.SetText(freeDesc);
                }
                else
                {
                    TimeSpan ramainTime = lastFreeGachaTime - time;
                    // Days are folded into hours so a gap over a day is not cut short; 1 day 2 h 5
                    // min gives hours 26 and minutes 5.
                    int hours = ramainTime.Days * 24 + ramainTime.Hours;

                    System.Text.StringBuilder builder = new System.Text.StringBuilder();
                    builder.AppendFormat(freeRamainTime, hours, ramainTime.Minutes);
                    CristalCountOnetimeEquipFree.SetText(builder.ToString());
                }
            }

            // Armour block, same steps as equip but reading GachaArmorFreeTime.
            if (couponCount > 0)
            {
                if ((FreeArmourText.activeInHierarchy == true) ||
                        (FreeArmourOnUseCouponSprite.gameObject.activeInHierarchy == false))
                {
                    FreeArmourText.SetActive(false);
                    FreeArmourOnUseCouponSprite.SetActive(true);
                }


                string iconName = NGameProcess.NField.NFunction.Gacha.CouponIconName();
                if (iconName != string.Empty)
                {
                    FreeArmourOnUseCouponSprite.SetSprite(iconName);
                    FreeArmourOnUseCouponSprite.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
                }

                CristalCountOnetimeArmorFree.SetText(freeDesc);
            }
            else
            {
                if ((FreeArmourText.activeInHierarchy == false) ||
                        (FreeArmourOnUseCouponSprite.gameObject.activeInHierarchy == true))
                {
                    FreeArmourText.SetActive(true);
                    FreeArmourOnUseCouponSprite.SetActive(false);
                }


                DateTime lastFreeGachaTime = Logic.Static.Entity.Account.TimeRecord.GachaArmorFreeTime.dateTime;

                if (time > lastFreeGachaTime)
                {
                    CristalCountOnetimeArmorFree.SetText(freeDesc);
                }
                else
                {
                    TimeSpan ramainTime = lastFreeGachaTime - time;
                    int hours = ramainTime.Days * 24 + ramainTime.Hours;

                    System.Text.StringBuilder builder = new System.Text.StringBuilder();
                    builder.AppendFormat(freeRamainTime, hours, ramainTime.Minutes);
                    CristalCountOnetimeArmorFree.SetText(builder.ToString());
                }
            }

            // Accessory block, same steps again but reading GachaAccFreeTime.
            if (couponCount > 0)
            {
                if ((FreeAccessoryText.activeInHierarchy == true) ||
                        (FreeAccessoryOnUseCouponSprite.gameObject.activeInHierarchy == false))
                {
                    FreeAccessoryText.SetActive(false);
                    FreeAccessoryOnUseCouponSprite.SetActive(true);
                }


                string iconName = NGameProcess.NField.NFunction.Gacha.CouponIconName();
                if (iconName != string.Empty)
                {
                    FreeAccessoryOnUseCouponSprite.SetSprite(iconName);
                    FreeAccessoryOnUseCouponSprite.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
                }

                CristalCountOnetimeAccFree.SetText(freeDesc);
            }
            else
            {
                if ((FreeAccessoryText.activeInHierarchy == false) ||
                        (FreeAccessoryOnUseCouponSprite.gameObject.activeInHierarchy == true))
                {
                    FreeAccessoryText.SetActive(true);
                    FreeAccessoryOnUseCouponSprite.SetActive(false);
                }
 

                DateTime lastFreeGachaTime = Logic.Static.Entity.Account.TimeRecord.GachaAccFreeTime.dateTime;

                if (time > lastFreeGachaTime)
                {
                    CristalCountOnetimeAccFree.SetText(freeDesc);
                }
                else
                {
                    TimeSpan ramainTime = lastFreeGachaTime - time;
                    int hours = ramainTime.Days * 24 + ramainTime.Hours;

                    System.Text.StringBuilder builder = new System.Text.StringBuilder();
                    builder.AppendFormat(freeRamainTime, hours, ramainTime.Minutes);
                    CristalCountOnetimeAccFree.SetText(builder.ToString());
                }
            }
        }
    }
}
