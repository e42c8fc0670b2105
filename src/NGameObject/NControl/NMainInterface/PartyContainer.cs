/*
 * An empty component. The using directive brings in the party panel types.
 */
using NGameObject.NControl.NMainInterface.NPartyPanel;

namespace NGameObject.NControl.NMainInterface
{
    using UnityEngine;

    public class PartyContainer : MonoBehaviour
    {
    }
}
