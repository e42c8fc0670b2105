/*
 * Holds a pending flag and a tutorial waypoint for the entry popup, and exposes its typed control,
 * or null.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class SystemTutorialEntryPopup : AObjectControl
    {
        public new NGameObject.NControl.SystemTutorialEntryPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.SystemTutorialEntryPopup; }
        }

        public bool Pending { get; set; }

        public SystemTutorial.Waypoint Waypoint { get; set; }
    }
}
