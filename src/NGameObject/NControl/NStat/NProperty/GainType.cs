namespace NGameObject.NControl.NStat.NProperty
{
    /// <summary>
    /// Experience, item drop and money drop bonuses of the stat list.
    /// </summary>
    [System.Serializable]
    public class GainType
    {
        public UIBase.NComponent.CUIText Experience;
        public UIBase.NComponent.CUIText DropItemProbability;
        public UIBase.NComponent.CUIText DropMoney;
    }
}
