/*
 * An empty component with no fields or behaviour of its own.
 */
namespace NGameObject.NControl.NMainInterface.NParty
{
    using UnityEngine;

    public class Partner : MonoBehaviour
    {
    }
}
