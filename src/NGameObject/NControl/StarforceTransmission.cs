namespace NGameObject.NControl
{
    public class StarforceTransmission : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
