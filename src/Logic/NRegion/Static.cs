/*
 * Single shared instance holding the service and region lookup tables that Setup fills, plus the
 * selected Region, which is null until Setup sets it.
 */
using System.Collections.Generic;

namespace Logic.NRegion
{
    public class Static
    {
        private static Static instance = new Static();
        public static Static Instance { get { return instance; } }

        private Static()
        {
            ServiceTree = new Dictionary<string, Service>();
            RegionTree = new Dictionary<string, Region>();
        }
        public Region Region { get; set; }
        public Dictionary<string, Service> ServiceTree { get; private set; }
        public Dictionary<string, Region> RegionTree { get; private set; }
    }
}
