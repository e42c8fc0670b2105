namespace NGameObject.NControl
{
    /// <summary>
    /// Star force transmission screen; its item select and result popups are NStarforceTransmission.
    /// </summary>
    public class StarforceTransmission : IControl
    {
        public override void SetBackButton()
        {
            // The inner popups take the back key; it registers no back button.
        }
    }
}
