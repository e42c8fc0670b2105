namespace NGameObject.NObject.NField
{
    /// <summary>
    /// Holds the Aran boost screen effect while it is shown; Close unloads it.
    /// </summary>
    public class AranBoostManager
    {
        public NControl.AranBoost AranBoost { get; set; }

        public void Close()
        {
            if (null == AranBoost)
                return;

            global::NGameProcess.NField.NFunction.NResource.NUI.Loader<NControl.AranBoost>.Unload(AranBoost);
            AranBoost = null;
        }
    }
}
