/*
 * Holds a target agent and left and right toggle flags; Clear resets both flags and drops the
 * target.
 */
namespace NGameObject.NObject.NField
{
    public class TotemRemoteControl
    {
        public TotemRemoteControl()
        {
        }

        public Logic.NFeature.IAgent Target { get; set; }
        public bool ToggleLeft { get; set; }
        public bool ToggleRight { get; set; }

        public void Clear()
        {
            this.ToggleLeft = false;
            this.ToggleRight = false;
            this.Target = null;
        }
    }
}
