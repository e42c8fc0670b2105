/*
 * Removes the skill registered in the quick slot chosen at construction. It clears the slot in the
 * skill menu, resets the matching main-interface slot and its attack button when such a slot
 * exists, and asks the server to clear the slot.
 */
using NGameObject.NObject;
using NGameObject.NControl;
using NGameObject.NControl.NSkillPopup;
using NGameObject.NControl.NMainInterface;
using BinaryFlyweight = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight;

namespace NGameProcess.NField.NHandler.NControl.NSkillPopup.NRegistPopup
{
    /// <summary>
    /// 스킬 등록 해제
    /// </summary>
    public class Unregist : NBase.NObject.IHandler
    {
        private int slotIndex;

        /// <summary>
        /// 생성자
        /// </summary>
        public Unregist(int slotIndex)
        {
            this.slotIndex = slotIndex;
        }

        #region IHandler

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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.Skill      control     = field.SkillMenu.Control;
            NGameObject.NControl.NSkillPopup.RegistSlot registSlot  = control.RegistSlots[slotIndex];
            var                             mainSlots   = field.MainInterface.Control.ControlContainer;

            Swift.Infra.Trace.Assert(null != registSlot);

            BinaryFlyweight flyweight = registSlot.Flyweight;
            // An empty slot returns early, so no local reset and no server request happen for a
            // slot that holds nothing.
            if (flyweight == null)
            {
                return;
            }

            // 확장 슬롯 여부
            bool isExpSlot = false;
            // Indexes 9, 19 and 29 are the last slot of each ten-slot group and are cleared with
            // the expansion flag set.
            if (slotIndex == 9 || slotIndex == 19 || slotIndex == 29)
            {
                isExpSlot = true;
            }
            registSlot.Clear(isExpSlot);

            // 메인 인터페이스 슬롯
            SkillSlot currentSlot;
            bool found = mainSlots.SkillTree.TryGetValue(slotIndex, out currentSlot);
            // A missing main-interface slot skips only the local slot and button reset. The server
            // clear below is still sent.
            if (found)
            {
                // 등록 위치의 슬롯 정보를 초기화
                currentSlot.Clear();

                // 플레이어 버튼 재등록
                mainSlots.SetOnAttackButton(slotIndex);
            }

            // 서버에 제거 요청
            Logic.NPerform.NGame.NSkill.CN_ClearQuickSlot.Send((byte)slotIndex);
        }

        #endregion
    }
}
