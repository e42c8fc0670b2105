/*
 * Holds a static, string-keyed table of WorldResourceData, each with url, crc and version entries
 * for map, monster and NPC data.
 */
using UnityEngine;
using NGameObject.NResource.NMonoBehaviour.NDownload;
using NGameObject.NControl;
using System.Collections.Generic;

namespace NGameObject.NResource
{
    internal class WorldResource
    {
        /// <summary>
        /// Static and shared; the property returns the live dictionary, so entries stay for the
        /// life of the process unless they are removed.
        /// </summary>
        private static Dictionary<string, WorldResourceData> dicData = new Dictionary<string, WorldResourceData>();
        public static Dictionary<string, WorldResourceData> DicData { get { return dicData; } }
    }

    public class WorldResourceData
    {
        public class Data
        {
            public string url;
            public uint crc;
            public int version;
        }

        public Data Map { get; set; }
        public Data Monster { get; set; }
        public Data NPC { get; set; }
    }
}
