/*
 * Tracks which of three tabs the upgrade control shows, starting on Upgrade, the enum's zero
 * value, and exposes its typed control, or null.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class StarforceUpgrade : AObjectControl
    {
        public enum ETab
        {
            Upgrade,
            Transmission,
            HammerOfTod,
        }

        new public NGameObject.NControl.StarforceUpgrade Control
        {
            get { return this.GetControl() as NGameObject.NControl.StarforceUpgrade; }
        }

        public ETab Tab;
    }
}
