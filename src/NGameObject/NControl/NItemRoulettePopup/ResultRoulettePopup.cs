namespace NGameObject.NControl.NItemRoulettePopup
{
    /// <summary>
    /// Result view shown over the item roulette once the spin has stopped.
    /// </summary>
    public class ResultRoulettePopup : UnityEngine.MonoBehaviour
    {
    }
}
