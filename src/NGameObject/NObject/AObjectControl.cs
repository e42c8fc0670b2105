namespace NGameObject.NObject
{
    /// <summary>
    /// Base for UI object controls: holds the loaded resource, its UI flyweight, a load-success
    /// event and the control that events are sent to.
    /// </summary>
    public abstract class AObjectControl : IObjectControl
    {
        // 이벤트를 실행할 컨트롤을 등록한다.
        private NGameObject.NControl.IControl control;

        // 외부에 공개된 요소
        #region External
        public NBase.NObject.Resource.GameObject Resource { get; set; }
        public ClientLogic.Table.NFlyweight.NUI.UI.Flyweight Flyweight { get; set; }

        public object LoadSuccessEvent { get; set; }


        // 이벤트를 실행할 컨트롤을 등록한다.
        /// <summary>
        /// 이벤트를 실행할 컨트롤을 등록한다.
        /// </summary>
        /// <param name="control">이벤트를 실행할 컨트롤</param>
        public void SetControl(NGameObject.NControl.IControl control)
        {
            // Only one control is kept; a later call replaces the earlier one, and passing null
            // clears it.
            this.control = control;
        }

        /// <summary>
        /// 등록된 컨트롤을 반환한다.
        /// </summary>
        /// <returns> 등록된 컨트롤 </returns>
        public NGameObject.NControl.IControl GetControl()
        {
            return this.control;
        }
        #endregion
    }
}
