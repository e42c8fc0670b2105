/*
 * Holds the creature whose stats are shown, and exposes the typed stat control, or null.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class Stat : AObjectControl
    {
        public Creature Creature { get; set; }

        new public NGameObject.NControl.Stat Control
        {
            get { return this.GetControl() as NGameObject.NControl.Stat; }
        }
    }
}
