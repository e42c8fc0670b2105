/*
 * Base for UI components whose show and hide calls toggle the whole GameObject, so children and
 * Update stop too.
 */
using UnityEngine;

namespace UIBase.NComponent
{
    public abstract class IComponent : MonoBehaviour
    {
        public void Enable()
        {
            gameObject.SetActive(true);
        }

        public void Disable()
        {
            gameObject.SetActive(false);
        }

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }
    }
}
