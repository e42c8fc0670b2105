namespace NGameProcess.NField.NHandler.NControl
{
    /// <summary>
    /// Shared steps of the field's controls.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Gives every label of the control, hidden ones too, the shared text font, as
        /// Field.LoadCompleteUI does for a freshly loaded control.
        /// </summary>
        public static void SetFont(UnityEngine.Component control)
        {
            SetFont(control.gameObject, NGameObject.NObject.Static.Instance.Font.Resource);
        }

        /// <summary>
        /// Gives every label under the object, hidden ones too, the digit font.
        /// </summary>
        public static void SetDigitFont(UnityEngine.GameObject gameObject)
        {
            SetFont(gameObject, NGameObject.NObject.Static.Instance.Font.DigitResource);
        }

        private static void SetFont(UnityEngine.GameObject gameObject, NBase.NObject.Resource.Font font)
        {
            foreach (UILabel label in gameObject.GetComponentsInChildren<UILabel>(true))
            {
                label.trueTypeFont = font.Value;
            }
        }

        /// <summary>
        /// After a warp: auto-hunt and auto-quest as they stand are taken again once the player is
        /// in the world and not steering (the Restore component does that).
        /// </summary>
        public static void RestoreAuto()
        {
            NMonoBehaviour.Restore restore = new NMonoBehaviour.Restore(true);
            restore.CaptureAutoHunt();
            restore.CaptureAutoQuest();
        }
    }
}
