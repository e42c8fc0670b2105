/*
 * An empty MonoBehaviour that adds no behaviour to its GameObject.
 */
namespace NGameObject.NControl.NMasterPiece
{
    public class MainInterface : UnityEngine.MonoBehaviour
    {
    }
}
