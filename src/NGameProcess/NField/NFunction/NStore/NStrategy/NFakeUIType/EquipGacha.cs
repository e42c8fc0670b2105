namespace NGameProcess.NField.NFunction.NStore.NStrategy.NFakeUIType
{
    /// <summary>
    /// A store tab that stands for the equipment gacha: it opens the gacha shop.
    /// </summary>
    public class EquipGacha : IStrategy
    {
        public string Type { get { return "EquipGacha"; } }

        public FakeUIType GetFakeUIType()
        {
            return FakeUIType.EquipGacha;
        }

        public void Draw()
        {
            NGameProcess.NField.NFunction.Gacha.OpenGachaShop();
        }
    }
}
