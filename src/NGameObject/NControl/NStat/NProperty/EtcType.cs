namespace NGameObject.NControl.NStat.NProperty
{
    /// <summary>
    /// Speed, jump height and stance of the stat list.
    /// </summary>
    [System.Serializable]
    public class EtcType
    {
        public UIBase.NComponent.CUIText Speed;
        public UIBase.NComponent.CUIText JumpHeight;
        public UIBase.NComponent.CUIText Stance;
    }
}
