namespace NGameObject.NControl
{
    /// <summary>
    /// Expedition screen; everything shown is in its info popup.
    /// </summary>
    public class Expedition : IControl
    {
        public NExpedition.InfoPopup InfoPopup;

        public override void SetBackButton()
        {
            StackBackButton.Push(InfoPopup.BtnClose);
        }
    }
}
