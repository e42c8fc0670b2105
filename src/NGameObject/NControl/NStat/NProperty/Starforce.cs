namespace NGameObject.NControl.NStat.NProperty
{
    /// <summary>
    /// Star force count of the stat list.
    /// </summary>
    [System.Serializable]
    public class Starforce
    {
        public UIBase.NComponent.CUIText StarforceCount;
    }
}
