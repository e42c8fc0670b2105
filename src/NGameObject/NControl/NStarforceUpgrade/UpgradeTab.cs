namespace NGameObject.NControl.NStarforceUpgrade
{
    public class UpgradeTab : UnityEngine.MonoBehaviour
    {
    }
}
