/*
 * Pair of objects for a tab's basic and active looks; there is no logic here.
 */
using UnityEngine;

namespace NGameObject.NControl.NMegaphoneItemRegistPopup
{
    public class Tab : MonoBehaviour
    {
        public GameObject Basic;
        public GameObject Active;
    }
}
