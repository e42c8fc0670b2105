/*
 * Shows an upgrade's level as markers: filled markers up to the current level, and background
 * markers up to the maximum level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NControl.NUpgrade
{
    public class UpgradeInfo : MonoBehaviour
    {
        public UILabel Title;

        public List<GameObject> listLevel;

        public List<GameObject> listBG;

        /// <summary>
        /// With level 2 and maxLevel 5, entries 0 and 1 of listLevel and entries 0 to 4 of listBG
        /// are active, and the rest are hidden.
        /// </summary>
        public void SetLevel(int level, int maxLevel)
        {
            for(int i = 0; i < listLevel.Count; ++i)
            {
                listLevel[i].SetActive(i < level);
            }

            for (int i = 0; i < listBG.Count; ++i)
            {
                listBG[i].SetActive(i < maxLevel);
            }
        }
    }
}
