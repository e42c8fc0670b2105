namespace NGameObject.NControl.NItemRoulettePopup
{
    /// <summary>
    /// One reward slot on the item roulette wheel.
    /// </summary>
    public class RouletteItem : UnityEngine.MonoBehaviour
    {
    }
}
