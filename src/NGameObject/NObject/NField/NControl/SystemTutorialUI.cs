/*
 * Holds the NPC portrait creature and a texture for the tutorial UI, and exposes its typed
 * control, or null.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class SystemTutorialUI : AObjectControl
    {
        public new NGameObject.NControl.SystemTutorialUI Control
        {
            get { return this.GetControl() as NGameObject.NControl.SystemTutorialUI; }
        }

        public Creature NpcPortrait { get; set; }

        public NBase.NObject.Resource.Texture Texture { get; set; }
    }
}
