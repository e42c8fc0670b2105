namespace NGameObject.NControl.NStore.NCatalog
{
    /// <summary>
    /// One catalog page of the store. Initialize resets it (swap: the page is being changed, not
    /// only refreshed); BackButtonEvent is what the back key does on the page.
    /// </summary>
    public abstract class ICatalog : UnityEngine.MonoBehaviour
    {
        public abstract void Initialize(bool swap);
        public abstract void BackButtonEvent();
    }
}
