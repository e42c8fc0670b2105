/*
 * Holds the nation string for the nation change popup together with typed access to its control.
 */
namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.ChangeNationPopup]
    /// </summary>
    public class ChangeNationPopup : AObjectControl
    {
        /// <summary>
        /// 국가
        /// </summary>
        public string nation;

        /// <summary>
        /// [생성자]
        /// </summary>
        public ChangeNationPopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.ChangeNationPopup Control
        {
            get
            {
                // The as cast returns null instead of throwing when the control is absent or of
                // another type.
                return base.GetControl() as NGameObject.NControl.ChangeNationPopup;
            }
        }
    }
}
