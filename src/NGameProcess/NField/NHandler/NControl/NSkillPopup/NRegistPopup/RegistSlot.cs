/*
 * Registers the skill shown in the skill popup into the released quick slot, whose index arrives
 * as UIBase's Temp.Key. Skills with neither Active nor Teleport data, skills not flagged for user
 * use, and skills missing from the SkillDeck tree are refused with a notice. It then looks through
 * the quick slots for another slot holding a skill with the same root. If it finds one, that slot
 * gets the target slot's current skill, or it is cleared when the target is empty. Last, a set
 * request goes out for the target slot.
 */
using System;
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using Static = UIBase.NComponent.Static;
using UIBase.NComponent;
using NObject = NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NSkillPopup.NRegistPopup
{
	public class RegistSlot : IHandler
	{
		public 	RegistSlot()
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
			// Temp.Key must hold the pressed slot's index as a boxed int, or the unboxing cast
			// throws.
			int slotIndex = (int)Static.Instance.Temp.Key;

			NObject.Field field = NObject.Static.Instance.Field;
			
			SkillPopup control = field.SkillPopup.Control;
			Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skillFlyweight = control.Flyweight;	
			
			// A skill with neither Active nor Teleport data counts as passive here and cannot be
			// registered.
			if( skillFlyweight.Active.Null && skillFlyweight.Teleport.Null )
			{
				// 패시브 스킬은 퀵슬롯에 등록 불가능
				NFunction.NUI.SystemMessage.Notify("Skill_CantRegistPassive");
				return;
			}
							
			if( skillFlyweight.IsUserUseSkill == false )
			{
				//사용자가 사용하는 스킬이 아님
				NFunction.NUI.SystemMessage.Notify("Skill_CantRegistPassive");
				return;
			}
			
			// SkillTree is keyed by the skill index as uint; a missing key means the skill is not
			// learned.
			if(  Logic.Static.Entity.User.SkillDeck.SkillTree.ContainsKey( (uint)skillFlyweight.Index ) == false )			
			{
				// 스킬을 배우지 않은 상태이므로
				NFunction.NUI.SystemMessage.Notify("Skill_CantRegistNolearned");
				return;				
			}

			NGameObject.NControl.NSkillPopup.RegistSlot registSlot =  Static.Instance.Temp.GetComponent<NGameObject.NControl.NSkillPopup.RegistSlot>();

			int flyweightIndex = skillFlyweight.Index;
			
			// for all QuickSlot
			for( int i = 0; i < control.RegistPopup.RegistSlots.Count; i++ )
			{
				Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight currentQuickSlotData = null;

				// Quick slots are keyed by byte position, and positions with no entry are skipped.
				if( Logic.Static.Entity.User.QuickSlot.SkillTree.TryGetValue( (byte)i, out currentQuickSlotData ) == false)
					continue;
				
				// Matching on rootFlyweight.Index treats skills that share a root as the same
				// skill.
				if( skillFlyweight.rootFlyweight.Index != currentQuickSlotData.rootFlyweight.Index)					
					continue;					
				
				// Same Skill for all Slot
				if( slotIndex == i)
				{
					// It is same, Return
					return;
				}

				// At this point the same root sits in another slot i, so that slot is given the
				// target slot's current skill, and the two swap.
				Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight storedSkill = control.RegistPopup.RegistSlots[slotIndex].Flyweight;
				if( storedSkill != null)
				{
					Logic.NPerform.NGame.NSkill.CQ_SetQuickSlot.Send((byte)i, storedSkill.Index);							
				}
				else
				{
					// Blank

					foreach( NGameObject.NControl.NSkillPopup.RegistSlot rs in control.RegistPopup.RegistSlots )
					{
						if( rs.SlotLightEffect.gameObject.activeSelf == true )
						{
							rs.ShowSlotLightEffect(false);
							rs.ShowSlotLightEffect(true);
						}
						
					}
					

					// A clear is sent for slot i, and then the local view of slot i is reset:
					// blank icon, label shown, Flyweight null, light effect on.
					Logic.NPerform.NGame.NSkill.CN_ClearQuickSlot.Send( (byte)i );
							
					// Clear Slot Image
					control.RegistPopup.RegistSlots[i].Icon.spriteName = "blank64";
					control.RegistPopup.RegistSlots[i].Label.Label.gameObject.SetActive(true);
					
					// Clear SkillFlyweight
					control.RegistPopup.RegistSlots[i].Flyweight = null;
					control.RegistPopup.RegistSlots[i].ShowSlotLightEffect(true);
					
					// skillSlot
					NGameObject.NControl.NMainInterface.SkillSlot skillSlot = null;
					// The main interface skill bar is keyed by int; when it has no entry for i,
					// only the popup slot is cleared.
					bool isExistSkillTreeInMainUI = field.MainInterface.Control.ControlContainer.SkillTree.TryGetValue(i, out skillSlot);
					if( isExistSkillTreeInMainUI == false)					
						break;
					
					skillSlot.Clear();
				}
				// Only the first matching slot is handled before the loop ends.
				break;
			}
			
			// Runs whether or not a match was found; the only early exit is when the skill already
			// sits in the target slot.
			Logic.NPerform.NGame.NSkill.CQ_SetQuickSlot.Send((byte)slotIndex, control.Flyweight.Index);
		}
	}
}
