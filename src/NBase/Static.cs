/*
 * Process-wide singleton holding the platform object, a list of temporary resource name prefixes
 * and the root MonoBehaviour passed to Open. LogicComponentManager is added to the root's game
 * object on first access, so Open must be called before it is read.
 */
namespace NBase
{
    using Common;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class Static
    {
        private static Static instance = new Static();
        private MonoBehaviour rootMonoBehaviour;
        private ALogicObject.LogicComponentManager logicComponentManager;

        public Static()
        {
            this.Platform = new Platform();
            this.TempResources = new List<string>();
        }

        public static Static Instance
        {
            get
            {
                return instance;
            }
        }

        public Platform Platform { get; private set; }
        public List<string> TempResources { get; private set; }

        public void Open(MonoBehaviour rootMonoBehaviour)
        {
            this.rootMonoBehaviour = rootMonoBehaviour;
        }

        public MonoBehaviour RootMonoBehaviour
        {
            get
            {
                return rootMonoBehaviour;
            }
        }

        /// <summary>
        /// Matches when the lowercased name starts with an entry, so entries must be stored in
        /// lower case. For example, 'ui/temp' matches 'UI/Temp/Icon', but the shorter name 'UI' is
        /// cut to 'ui' and does not match it.
        /// </summary>
        public bool ExistTempResources(string name)
        {
            foreach (string entry in this.TempResources)
            {
                string namePrefix = name.ToLower().Substring(0, Math.Min(name.Length, entry.Length));
                if (namePrefix.CompareTo(entry) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        public ALogicObject.LogicComponentManager LogicComponentManager
        {
            get
            {
                if (null == logicComponentManager)
                {
                    logicComponentManager = rootMonoBehaviour.gameObject.AddComponent<ALogicObject.LogicComponentManager>();
                }
                return logicComponentManager;
            }
        }
    }
}
