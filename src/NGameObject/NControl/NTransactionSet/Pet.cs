/*
 * Pet slot panel holding buttons, icons and stat labels. Each frame, after Update, it refreshes
 * the remaining-time text of the selected slot. LateUpdate looks the slot up in the user's pet
 * deck by tab number. It skips unselected tabs, missing slots and unlimited slots, then formats
 * the time left against server local time. The same text goes to PetRemainTime and to the pet
 * function's time setter.
 */
using UnityEngine;
using static Swift.Infra.Clock.Static;
using System.Text;
using NGameProcess.NField.NFunction;

namespace NGameObject.NControl.NTransactionSet
{
	public class Pet : MonoBehaviour 
	{
		public enum ETab
		{
			Slot1 = 0,
			Slot2,
			Slot3,
			/// <summary>
			/// SlotMax also means "no tab selected". It is SelectedTab's starting value and makes
			/// LateUpdate do nothing.
			/// </summary>
			SlotMax,
			// The first slot past the deck's three.
			Slot4 = SlotMax,
		}
		public readonly ETab DEFAULT_TAB = ETab.Slot1;
		
		public ETab SelectedTab = ETab.SlotMax;
		const string EMPTY_ICON = "blank64";
		const string ROOT = "DynamicTexture/SkillShopIcon/";
		public UIBase.NComponent.CUITab SlotTab;
		public UIBase.NComponent.CUIButton ExtendTimeButton;
		public UIBase.NComponent.CUIButton UpgradeEquipButton;
		public UIBase.NComponent.CUIButton UpgradePetButton;
		public UIBase.NComponent.CUIText PetSlotNumber;
		public UIBase.NComponent.CUIButton PetItemButton;
		public UIBase.NComponent.CUIButton PetItemRegistButton;
		public GameObject PetItemPlusObj;
		public UIBase.NComponent.CUIButton PetSkillButton;
		public UIBase.NComponent.CUIButton PetSkillRegistButton;
		public GameObject PetSkillPlusObj;
		public UIBase.NComponent.CUIDynamicTexture SkillIcon;
		
		public UIBase.NComponent.CUIButton PetSkillUnregistButton;
		public UIBase.NComponent.CUIButton PetEquipItemButton;
		public UIBase.NComponent.CUIButton PetEquipItemRegistButton;
		public GameObject PetEquipItemPlusObj;
		public UIBase.NComponent.CUISprite PetIcon;
		public UIBase.NComponent.CUISprite PetEquipIcon;
		public UIBase.NComponent.CUIText PetName;
		public UIBase.NComponent.CUIText PetLevel;
		public UIBase.NComponent.CUIText PetExp;
		public UIBase.NComponent.CUISlider PetExpSlider;
		public UIBase.NComponent.CUIText PetOptionATK;
		public UIBase.NComponent.CUIText PetOptionDEF;
		public UIBase.NComponent.CUIText PetOptionHP;
		public UIBase.NComponent.CUIText PetOptionMP;
		public UIBase.NComponent.CUIText PetEquipOption;
		public UIBase.NComponent.CUIText PetRemainTime;
		
		public void SetSkillIcon( string skillIconName )
		{
			SkillIcon.SetTexture( ROOT + skillIconName );
		}
		
		public void SetSkillIconBlank()
		{
			// The same path as ROOT plus EMPTY_ICON.
			SkillIcon.SetTexture( "DynamicTexture/SkillShopIcon/blank64" );
		}
		
		public UIBase.NComponent.CUIButton PickState;
		public UIBase.NComponent.CUIButton HPPotionState;
		public UIBase.NComponent.CUIButton MPPotionState;
		
		public NPet.AutoPotionStatus HPPotionStatus;
		public NPet.AutoPotionStatus MPPotionStatus;
		
		public PetBtnControl btnControl;

		void LateUpdate()
		{
			if(SelectedTab == ETab.SlotMax)
				return;
			
			Logic.NFeature.NProperty.PetDeck.Slot slot = null;
			// The deck is keyed by the tab number cast to a byte, so Slot1 reads key 0. A missing
			// key leaves slot null.
			Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue( (byte)SelectedTab, out slot);
			
			if(slot == null)
				return;
			
			if(slot.item.Period.IsInfinite == true)
				return;
			
			System.DateTime now = ServerTime.LocalTime();
			
			StringBuilder stringb = new StringBuilder();
			
			// An end time at or before now shows the fixed expiry message instead of a countdown.
			if(slot.item.Period.EndTime <= now)
			{
				stringb.Append("기간 만료");
			}
			else
			{
				System.TimeSpan gap = slot.item.Period.EndTime - now;
				
				// Zero day, hour and minute parts are left out, but seconds always appear. For
				// example, 1 day, 0 hours, 3 minutes and 5 seconds gives "1일 3분 5초".
				if(0 < gap.Days)
				{
					stringb.Append(gap.Days);
					stringb.Append("일 ");
				}
				
				if(0 < gap.Hours)
				{
					stringb.Append(gap.Hours);
					stringb.Append("시간 ");
				}
				
				if(0 < gap.Minutes)
				{
					stringb.Append(gap.Minutes);
					stringb.Append("분 ");
				}
				
				stringb.Append(gap.Seconds);
				stringb.Append("초");
			}
			
			PetRemainTime.SetText(stringb.ToString());
			
			NGameProcess.NField.NFunction.Pet.PetControl_SetTime(stringb.ToString());
		}
	}
}
