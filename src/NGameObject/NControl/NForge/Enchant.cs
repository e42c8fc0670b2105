/*
 * An empty component with no fields or methods of its own; it adds nothing beyond MonoBehaviour.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NForge
{
    public class Enchant : MonoBehaviour
    {
    }
}
