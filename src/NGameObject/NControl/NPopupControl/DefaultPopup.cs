/*
 * Background prefab component that exposes its root object.
 */
using UnityEngine;

namespace NGameObject.NControl.NPopupControl
{
    public class DefaultPopup : MonoBehaviour
    {
        public GameObject my;
    }
}
