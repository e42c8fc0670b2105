namespace NGameObject.NControl.NStat.NProperty
{
    /// <summary>
    /// Attack values of the stat list: attack and magic attack with their rates, damage, boss and player rates, and critical chance and damage.
    /// </summary>
    [System.Serializable]
    public class AttackType
    {
        public UIBase.NComponent.CUIText Attack;
        public UIBase.NComponent.CUIText AttackPermill;
        public UIBase.NComponent.CUIText MagicAttack;
        public UIBase.NComponent.CUIText MagicAttackPermill;
        public UIBase.NComponent.CUIText DamageIncreasePermill;
        public UIBase.NComponent.CUIText MagicDamageIncreasePermill;
        public UIBase.NComponent.CUIText BossAttackPermill;
        public UIBase.NComponent.CUIText UserAttackPermill;
        public UIBase.NComponent.CUIText CriticalIncreaseProbability;
        public UIBase.NComponent.CUIText CriticalDamageIncreasePermill;
    }
}
