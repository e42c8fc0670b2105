/*
 * Gives typed access to the Xigncode popup control; the as cast yields null if the base control is
 * of another type.
 */
namespace NGameObject.NObject.NStatic.NControl
{
    public class XigncodePopup : AObjectControl
    {
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public XigncodePopup()
        {
        }
        /// <summary>
        /// XigncodePopup.cs
        /// </summary>
        public NGameObject.NControl.XigncodePopup Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.XigncodePopup;
            }
        }
    }
}
