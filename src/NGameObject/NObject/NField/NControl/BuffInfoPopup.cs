/*
 * Carries the buff list and the focused buff for the buff info popup, alongside typed access to
 * its control.
 */
namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.BuffInfoPopup]
    /// </summary>
    public class BuffInfoPopup : AObjectControl
    {
        /// <summary>
        /// 버프 리스트
        /// </summary>
        public global::System.Collections.Generic.List<NObject.NField.NAgent.BuffManager.Buff>
            BuffList
        {
            // Both the list and the focus start null, and nothing here ties FocusBuff to an entry
            // of BuffList.
            get;
            set;
        }

        /// <summary>
        /// 초점 버프
        /// </summary>
        public NObject.NField.NAgent.BuffManager.Buff FocusBuff
        {
            get;
            set;
        }

        /// <summary>
        /// [생성자]
        /// </summary>
        public BuffInfoPopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.BuffInfoPopup Control
        {
            get
            {
                // The as cast yields null when the control is absent or of another type.
                return base.GetControl() as NGameObject.NControl.BuffInfoPopup;
            }
        }
    }
}
