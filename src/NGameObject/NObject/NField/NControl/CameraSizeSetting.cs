/*
 * Holds a command string for the camera size setting control and gives typed access to that
 * control.
 */
namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.CameraSizeSetting]
    /// </summary>
    public class CameraSizeSetting : AObjectControl
    {
        /// <summary>
        /// 명령 문자열
        /// </summary>
        public string CommandValue
        {
            // Starts null until a caller assigns it; no parsing or checking happens here.
            get;
            set;
        }

        /// <summary>
        /// [생성자]
        /// </summary>
        public CameraSizeSetting()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.CameraSizeSetting Control
        {
            get
            {
                // Null when the control is missing or not this type.
                return base.GetControl() as NGameObject.NControl.CameraSizeSetting;
            }
        }
    }
}
