namespace NGameObject.NControl.NStat.NProperty
{
    /// <summary>
    /// Hit and evade chances of the stat list.
    /// </summary>
    [System.Serializable]
    public class SuccessFail
    {
        public UIBase.NComponent.CUIText AccuracyProbability;
        public UIBase.NComponent.CUIText DodgeProbablity;
        public UIBase.NComponent.CUIText PenetrateProbablity;
        public UIBase.NComponent.CUIText BlockProbability;
    }
}
