/*
 * An empty component with no fields or behaviour of its own.
 */
namespace NGameObject.NControl.NMainInterface
{
    using UnityEngine;

    public class QuestComplete : MonoBehaviour
    {
    }
}
