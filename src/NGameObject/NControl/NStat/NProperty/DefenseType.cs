namespace NGameObject.NControl.NStat.NProperty
{
    /// <summary>
    /// Defence values of the stat list: defence and magic defence with their rates, damage reduction, boss and player rates, and critical resistance.
    /// </summary>
    [System.Serializable]
    public class DefenseType
    {
        public UIBase.NComponent.CUIText Defense;
        public UIBase.NComponent.CUIText DefensePermill;
        public UIBase.NComponent.CUIText DamageDecreasePermill;
        public UIBase.NComponent.CUIText MagicDefense;
        public UIBase.NComponent.CUIText MagicDefensePermill;
        public UIBase.NComponent.CUIText MagicDamageDecreasePermill;
        public UIBase.NComponent.CUIText BossDefensePermill;
        public UIBase.NComponent.CUIText UserDefensePermill;
        public UIBase.NComponent.CUIText CriticalDecreaseProbability;
        public UIBase.NComponent.CUIText CriticalDamageDecreasePermill;
    }
}
