namespace NGameObject.NObject.NField.NControl
{
    using NGameObject.NControl;

    public class EliteEffect : AObjectControl
    {
        /// <summary>
        /// A byte keeps index within 0 to 255.
        /// </summary>
        public byte index = 0;
        public UIWidget target = null;

        public NGameObject.NControl.EliteEffect Control { get { return GetControl() as NGameObject.NControl.EliteEffect; } }
    }
}
