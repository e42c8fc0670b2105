/*
 * Plain input flags for left, right, up, down, jump and emergency-landing lock, plus a teleport
 * end time; Clear sets every flag to false and the time to 0.
 */
namespace NGameObject.NObject.NField
{
    public class Toggle
    {
        public bool Left;
        public bool Right;
        public bool Up;
        public bool Down;
        public bool Jump;
        public bool EmergencyLandingLock;

        public Toggle()
        {
        }

        public ulong TeleportEndTime { get; set; }

        public void Clear()
        {
            this.Left = false;
            this.Right = false;
            this.Up = false;
            this.Down = false;
            this.Jump = false;
            this.EmergencyLandingLock = false;
            this.TeleportEndTime = 0;
        }
    }
}
