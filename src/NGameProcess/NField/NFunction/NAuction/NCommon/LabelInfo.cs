namespace NGameProcess.NField.NFunction.NAuction.NCommon
{
    /// <summary>
    /// One option line of an auction row: its label and its value.
    /// </summary>
    public class LabelInfo
    {
        public string Label;
        public string Value;
    }
}
