/*
 * Registers the skill now shown in the skill menu into the quick slot chosen at construction. On
 * release it first asks Skill.IsRegistableSkill whether the skill may be registered. It then scans
 * the registration slots in the target's group for a slot that already holds a skill with the same
 * root. If one is found, that slot either takes over the target slot's previous skill or is
 * cleared, both on the server and in the local UI. Finally the selected skill is sent for the
 * target slot.
 */
using NGameObject.NObject;
using NGameObject.NControl;
using NGameObject.NControl.NMainInterface;
using NGameObject.NControl.NSkillPopup;
using NGameObject.NObject.NField.NControl;
using UnityEngine;
using BinaryFlyweight = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight;

namespace NGameProcess.NField.NHandler.NControl.NSkillPopup.NRegistPopup
{
    /// <summary>
    /// 스킬 등록
    /// </summary>
    public class Regist : NBase.NObject.IHandler
    {
        #region Field

        /// <summary>
        /// 슬롯 인덱스
        /// </summary>
        private int slotIndex;

        #endregion

        #region IHandler

        /// <summary>
        /// 생성자
        /// </summary>
        public Regist(int slotIndex)
        {
            this.slotIndex = slotIndex;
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
            // 필드
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // 컨트롤
            NGameObject.NControl.Skill control = field.SkillMenu.Control;
            BinaryFlyweight flyweight = control.Flyweight;

            // 등록이 가능한 스킬인가
            string code;
            // A skill that cannot be registered is not sent to the server; the code tells why.
            bool registable = NFunction.Skill.IsRegistableSkill(flyweight, out code);
            if (!registable)
            {
                NFunction.NUI.SystemMessage.Notify(code);
                return;
            }

            // 슬롯을 돌면서 검색  
            for (int i = 0; i < control.RegistSlots.Count; i++)
            {
                // Limits the scan to the target's group. For example, slotIndex 14 skips i 0–9 and
                // i 20 upward, so only 10–19 are checked; slotIndex 25 checks every slot from 20
                // on.
                if (0 <= slotIndex && slotIndex < 10)
                {
                    if (9 < i)
                    {
                        continue;
                    }
                }
                else if (10 <= slotIndex && slotIndex < 20)
                {
                    if (9 >= i || 20 <= i)
                    {
                        continue;
                    }
                }
                else if (20 <= slotIndex)
                {
                    if (i < 20)
                    {
                        continue;
                    }
                }

                // 같은 종류의 스킬인가
                BinaryFlyweight registedSkill;
                // Slots with no entry in the user's quick-slot SkillTree are skipped. The index is
                // cast to byte to match the tree's key type.
                if (!Logic.Static.Entity.User.QuickSlot.SkillTree.TryGetValue((byte)i, out registedSkill))
                {
                    continue;
                }
                // Skills are compared by the Index of their root flyweight, so different skills
                // that share a root count as the same kind.
                if (flyweight.rootFlyweight.Index != registedSkill.rootFlyweight.Index)
                {
                    continue;
                }
                // If that kind already sits in the target slot, the method returns and sends
                // nothing, not even the final registration.
                if (slotIndex == i)
                {
                    return;
                }

                // 등록되어있던 무언가가 있으면 교체 대상이므로 서버에 교체대상 해제에 대한 패킷 보냄
                BinaryFlyweight currentRegistSkill = control.RegistSlots[slotIndex].Flyweight;
                // If the target slot already held a skill, that skill is sent for slot i, which
                // swaps the two. Otherwise slot i is cleared on the server and locally.
                if (currentRegistSkill != null)
                {
                    // 퀵슬롯 제거 / 기존 타입 등록 (변경)
                    Logic.NPerform.NGame.NSkill.CQ_SetQuickSlot.Send((byte)i, currentRegistSkill.Index);
                }
                else
                {
                    // 퀵슬롯 제거
                    Logic.NPerform.NGame.NSkill.CN_ClearQuickSlot.Send((byte)i);

                    // 스킬 리스트의 등록정보 초기화
                    bool isExpSlot = false;
                    // Indexes 9, 19 and 29 are the last slot of each group and are cleared with
                    // the expansion flag set.
                    if (i == 9 || i == 19 || i == 29)
                    {
                        isExpSlot = true;
                    }
                    control.RegistSlots[i].Clear(isExpSlot);

                    // 메인 인터페이스 슬롯
                    SkillSlot slot;
                    // If there is no matching main-interface slot, the loop stops here without
                    // resetting that slot or its button. The final registration send below still
                    // runs.
                    if (!field.MainInterface.Control.ControlContainer.SkillTree.TryGetValue(i, out slot))
                    {
                        break;
                    }

                    // 등록위치의 슬롯 정보 초기화
                    slot.Clear();

                    // 플레이어 버튼 초기화
                    field.MainInterface.Control.ControlContainer.SetOnAttackButton(i);
                }
                // At most one conflicting slot is handled, because the loop ends after the first
                // match.
                break;
            }
            // 선택한 스킬을 등록 /  서버 퀵슬롯 셋팅
            Logic.NPerform.NGame.NSkill.CQ_SetQuickSlot.Send((byte)slotIndex, control.Flyweight.Index);
        }

        #endregion
    }
}
