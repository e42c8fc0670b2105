namespace NGameObject.NControl.NStat.NProperty
{
    /// <summary>
    /// HP and MP recovery of the stat list.
    /// </summary>
    [System.Serializable]
    public class ResourceType
    {
        public UIBase.NComponent.CUIText RecoveryHealth;
        public UIBase.NComponent.CUIText RecoveryMana;
    }
}
