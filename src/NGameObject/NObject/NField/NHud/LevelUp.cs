using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
    /// <summary>
    /// Level-up effect over the player. Skills opened by the new level wait in OpenSkillIconList
    /// (shared by every level-up) until their icons have been shown.
    /// </summary>
    public class LevelUp : MonoBehaviour
    {
        public static List<string> OpenSkillIconList = new List<string>();

        public GameObject LevelUpEffectObject;
        public GameObject OpenSkillEffectObject;

        /// <summary>
        /// Drops the opened-skill effect and the icons still waiting for it.
        /// </summary>
        public void ClearSkillEffect()
        {
            OpenSkillIconList.Clear();
            OpenSkillEffectObject.SetActive(false);
        }
    }
}
