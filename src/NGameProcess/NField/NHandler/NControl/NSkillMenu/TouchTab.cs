/*
 * Skill menu tab handler. It keeps the layer index, tab type and tip object name given at
 * construction, and on touch release passes all three to Skill.ChangeTab. Down, long-down and
 * hover do nothing.
 */
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NSkillMenu
{
    /// <summary>
    /// 스킬 메뉴 탭 변경
    /// </summary>
    public class TouchTab : NBase.NObject.IHandler
    {
        /// <summary>
        /// 수정금지
        /// </summary>
        public enum Type
        {
            Skill,
            SkillTip
        }

        private int layerIndex;

        private Type currentType;

        public string currentTipObjectName;

        public TouchTab(int layerIndex, Type type,string tipObjectName)
        {
            this.layerIndex = layerIndex;
            currentType = type;
            currentTipObjectName = tipObjectName;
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
            // The values are passed exactly as stored. currentTipObjectName is public, so if it is
            // reassigned after construction, the new name is what gets sent.
            NFunction.Skill.ChangeTab(layerIndex, currentType, currentTipObjectName);
        }

        #endregion
    }
}
