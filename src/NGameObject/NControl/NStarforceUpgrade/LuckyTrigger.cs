/*
 * Tracks whether this object's collider overlaps another LuckyTrigger. Enter and exit events from
 * objects without the component are ignored, and Reset clears the flag by hand. The attributes
 * make Unity add a BoxCollider and a Rigidbody to the object, which trigger events need.
 */
using UnityEngine;

using NBase;

namespace NGameObject.NControl.NStarforceUpgrade
{
    [RequireComponent(typeof(BoxCollider))]
    [RequireComponent(typeof(Rigidbody))]
    public class LuckyTrigger : MonoBehaviour
    {
        public bool IsEnter { get; private set; }

        void OnTriggerEnter(Collider other)
        {
            // Only contact with another LuckyTrigger counts; other colliders leave IsEnter
            // unchanged.
            LuckyTrigger component = other.GetComponent<LuckyTrigger>();
            if (null == component)
                return;

            // A single flag rather than a count: with two LuckyTriggers overlapping, leaving
            // either one sets IsEnter to false.
            this.IsEnter = true;
        }

        void OnTriggerExit(Collider other)
        {
            LuckyTrigger component = other.GetComponent<LuckyTrigger>();
            if (null == component)
                return;

            this.IsEnter = false;
        }

        /// <summary>
        /// Unity also calls a method named Reset in the editor when the component is added or
        /// reset; here it only clears the flag.
        /// </summary>
        public void Reset()
        {
            this.IsEnter = false;
        }
    }
}
