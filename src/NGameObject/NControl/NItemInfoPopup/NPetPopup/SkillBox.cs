/*
 * One skill slot in the pet popup: a skill name text plus an enabled view and a lock icon.
 */
using NGameObject.NControl;
using NGameObject.NObject;
using UIBase.NComponent;
using UIBase.NObject;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NItemInfoPopup.NPetPopup
{
    public class SkillBox : MonoBehaviour
    {
        public CUIText SkillName;
        public GameObject EnableObject;
        public GameObject LockIcon;

        /// <summary>
        /// Exactly one of the two is shown: true shows EnableObject and hides LockIcon, and false
        /// does the reverse.
        /// </summary>
        public void SetActive(bool active)
        {
            EnableObject.SetActive(active);
            LockIcon.SetActive(!active);
        }
    }
}
