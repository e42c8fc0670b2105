namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.ChairMessagePopup]
    /// </summary>
    public class ChairMessagePopup : AObjectControl
    {
        /// <summary>
        /// 문구
        /// </summary>
        public string message = string.Empty;

        /// <summary>
        /// 초점 아이템
        /// </summary>
        public Logic.NFeature.Item FocusItem;

        /// <summary>
        /// [생성자]
        /// </summary>
        public ChairMessagePopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.ChairMessagePopup Control
        {
            get
            {
                // Returns null when the attached control is not a ChairMessagePopup view.
                return base.GetControl() as NGameObject.NControl.ChairMessagePopup;
            }
        }
    }
}
