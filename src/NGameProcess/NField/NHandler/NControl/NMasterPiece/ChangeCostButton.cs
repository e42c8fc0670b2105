using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using Function = NGameProcess.NField.NFunction;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NMasterPiece
{
    /// <summary>
    /// Opens the cost-material equipment picker, only while the curtain is idle (None). The false argument selects
    /// the material slot.
    /// </summary>
    public class ChangeCostButton : IHandler
    {
        #region 생성자 / 소멸자

        /// <summary>
        /// 생성자
        /// </summary>
        public ChangeCostButton() { }

        #endregion

        #region IHandler

        /// <summary>
        /// <para> IHandler의 OnDown 메소드를 구현한다 </para>
        /// <para> '재료 장비 변경' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnDown() { }

        /// <summary>
        /// <para> IHandler의 OnLongDown 메소드를 구현한다 </para>
        /// <para> '재료 장비 변경' 버튼을 일정 시간 누르고 있을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnLongDown() { }

        /// <summary>
        /// <para> IHandler의 OnHover 메소드를 구현한다 </para>
        /// <para> '재료 장비 변경' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnHover() { }

        /// <summary>
        /// <para> IHandler의 OnUp 메소드를 구현한다 </para>
        /// <para> '재료 장비 변경' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnUp()
        {
            Field field = Static.Instance.Field;

            // Presses in any state other than the idle curtain (None) are ignored, the same as the base equipment
            // change.
            if (field.MasterPiece.Control.state != global::NGameObject.NControl.MasterPiece.CurtainState.None) return;
            Function.MasterPiece.OpenItemSelect(false);
        }

        #endregion
    }
}
