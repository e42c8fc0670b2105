/*
 * Stores the maintenance popup's type and a kick time, and exposes the popup control.
 */
using System;

namespace NGameObject.NObject.NField.NControl
{
    public class MaintenancePopup : AObjectControl
    {
        public NGameObject.NControl.MaintenancePopup.EType Type { get; set; }
        /// <summary>
        /// Holds DateTime.MinValue until it is set.
        /// </summary>
        public DateTime KickTime { get; set; }

        public NGameObject.NControl.MaintenancePopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.MaintenancePopup; }
        }
    }
}
