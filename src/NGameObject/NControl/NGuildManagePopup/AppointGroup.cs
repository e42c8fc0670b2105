using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NGuildManagePopup
{
    /// <summary>
    /// Appoints a guild member to a grade; the tab index of each grade is its EAppointType value.
    /// </summary>
    public class AppointGroup : MonoBehaviour
    {
        public enum EAppointType
        {
            Master,
            SubMaster,
            Member,
        }

        public CUIButton CloseButton;
        public CUIButton OkButton;
        public CUITab SelectAppointType;

        public EAppointType appointType;

        /// <summary>
        /// Character number of the member to appoint.
        /// </summary>
        public ulong NewAppointCharNo { get; set; }
    }
}
