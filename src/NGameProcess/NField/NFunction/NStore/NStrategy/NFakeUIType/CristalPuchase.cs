namespace NGameProcess.NField.NFunction.NStore.NStrategy.NFakeUIType
{
    /// <summary>
    /// A store tab that stands for the crystal charge: it opens the charge popup.
    /// </summary>
    public class CristalPuchase : IStrategy
    {
        public string Type { get { return "CristalPuchase"; } }

        public FakeUIType GetFakeUIType()
        {
            return FakeUIType.CristalPuchase;
        }

        public void Draw()
        {
            NGameProcess.NStatic.NFunction.CristalCharge.Open();
        }
    }
}
