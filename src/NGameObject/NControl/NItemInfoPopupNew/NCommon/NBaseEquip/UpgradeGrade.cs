/*
 * Shows a row of grade markers as lit or unlit by toggling each Package's Active and InActive
 * objects.
 */
namespace NGameObject.NControl.NItemInfoPopupNew.NCommon.NBaseEquip
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UpgradeGrade : MonoBehaviour
    {
        public System.Collections.Generic.List<Package> ArrayPackage;

        /// <summary>
        /// Shows Active on the first count entries of the first maxCount packages and InActive on
        /// the rest of those. For count 2 and maxCount 5, entries 0 and 1 are active and entries 2
        /// to 4 inactive. Entries past maxCount are not touched. Nothing changes when count exceeds
        /// maxCount or the list holds fewer than maxCount packages.
        /// </summary>
        public void Enable(int count, int maxCount)
        {
            if (count <= maxCount)
            {
                if (this.ArrayPackage.Count >= maxCount)
                {
                    int num = 0;
                    foreach (Package package in this.ArrayPackage)
                    {
                        if (num >= maxCount)
                        {
                            break;
                        }
                        if (num >= count)
                        {
                            package.Active.SetActive(false);
                            package.InActive.SetActive(true);
                        }
                        else
                        {
                            package.Active.SetActive(true);
                            package.InActive.SetActive(false);
                        }
                        num++;
                    }
                }
            }
        }

        /// <summary>
        /// Serializable, so each entry's pair of objects can be assigned in the Unity inspector.
        /// </summary>
        [Serializable]
        public class Package
        {
            public GameObject Active;
            public GameObject InActive;
        }
    }
}
