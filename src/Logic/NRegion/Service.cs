/*
 * Describes a service by type and branch; its RegionTree starts empty and Setup.insert fills it,
 * keyed by region type.
 */
using System;
using System.Collections.Generic;

namespace Logic.NRegion
{
    public class Service
    {
        public enum EBranch { Korea, Global }
        public Service(string type, EBranch branch)
        {
            Type = type;
            RegionTree = new Dictionary<string, Region>();
            Branch = branch;
        }
        public string Type { get; private set; }
        public EBranch Branch { get; private set; }
        public Dictionary<string, Region> RegionTree { get; private set; }
    }
}
