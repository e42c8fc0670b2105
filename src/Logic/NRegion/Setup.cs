/*
 * Builds a fixed catalogue of services and regions into the shared NRegion.Static tables, then
 * picks the active region from a service code. Open fills the tables on first use through Install.
 * Install passes one Input per entry to insert, which creates or reuses the Service, checks its
 * branch and registers a Region both under that service and in the global RegionTree. Open then
 * finds the service by lowercased code, takes its region, stores it as the current Region and
 * declares the service's branch.
 */
using System;

namespace Logic.NRegion
{
    public static class Setup
    {
        /// <summary>
        /// Each entry has a distinct service type and a distinct region type. Every service
        /// therefore gets exactly one region, and no RegionTree.Add meets a duplicate key. A new
        /// entry that reused a region type would throw.
        /// </summary>
        private static void Install()
        {
            var input = new Input();
            input.serviceType = "Local";
            input.regionType = "Local";
            input.branchType = Service.EBranch.Korea;
            input.url = string.Empty;
            input.localHost = true;
            insert(input);

            input = new Input();
            input.serviceType = "Internal";
            input.regionType = "Internal";
            input.branchType = Service.EBranch.Korea;
            input.url = "http://staticweb.example/MarketVersions/InternalMarketVersion.xml";
            input.localHost = false;
            insert(input);

            input = new Input();
            input.serviceType = "Stage";
            input.regionType = "Stage";
            input.branchType = Service.EBranch.Korea;
            input.url = "http://staticweb.example/MarketVersions/StageMarketVersion.xml";
            input.localHost = false;
            insert(input);

            input = new Input();
            input.serviceType = "CyletixKorea";
            input.regionType = "Live";
            input.branchType = Service.EBranch.Korea;
            input.url = "http://staticweb.example/MarketVersions/LiveMarketVersion.xml";
            input.localHost = false;
            insert(input);
            
            insert(new Input()
            {
                serviceType = "LocalGlobal",
                regionType = "LocalGlobal",
                branchType = Service.EBranch.Global,
                url = "http://staticweb.example/MarketVersions/InternalMarketVersion.xml",
                localHost = true
            });
        }        
        /// <summary>
        /// Carries one catalogue entry from Install to insert.
        /// </summary>
        private struct Input
        {
            public string serviceType;
            public string regionType;
            public Service.EBranch branchType;
            public string url;
            public bool localHost;
        }
        /// <summary>
        /// Service keys are stored lowercased, so Open matches any casing of the service code;
        /// region keys keep their given casing.
        /// </summary>
        private static void insert(Input input)
        {
            Service service;
            bool found = Static.Instance.ServiceTree.TryGetValue(input.serviceType, out service);
            if (!found)
            {
                service = new Service(input.serviceType, input.branchType);
                Static.Instance.ServiceTree.Add(input.serviceType.ToLower(), service);
            }

            // All regions of a service must share its branch; a later entry for the same service
            // with another branch fails this assert.
            Swift.Infra.Trace.Assert(service.Branch == input.branchType);
            var region = new Region(input.regionType, service, input.url, input.localHost);
            service.RegionTree.Add(input.regionType, region);
            Static.Instance.RegionTree.Add(input.regionType, region);
        }        
        /// <summary>
        /// Example: Open("STAGE") lowers the code to "stage", finds the Stage service, takes its
        /// only region and makes it current. A null code throws on ToLower.
        /// </summary>
        public static void Open(string serviceCode)
        {
            // Install runs only while the service table is empty, so a repeated Open does not add
            // the same keys a second time, which would throw.
            if (Static.Instance.ServiceTree.Count == 0)
                Install();

            Service service;
            bool foundService = Static.Instance.ServiceTree.TryGetValue(serviceCode.ToLower(), out service);
            if (!foundService)
                throw new Exception("Wrong Service Code : " + serviceCode);

            Region region = null;
            // Takes whichever region the dictionary enumerates first; each installed service has
            // one region, so that is the only one.
            foreach (var entry in service.RegionTree)
            {
                region = entry.Value;
                break;
            }
            if (region == null)
                throw new Exception("NotExistRegion / Service Code : " + serviceCode);
            
            Static.Instance.Region = region;
            NBranch.Define.Declare(service.Branch);
        }
        public static void SetCountry(string country)
        {

        }
        /// <summary>
        /// Selects a region by its exact, case-sensitive region-type key in the global RegionTree
        /// and throws when the key is absent; this path does not declare a branch.
        /// </summary>
        private static void open(string regionType)
        {
            Region region;
            bool foundRegion = Static.Instance.RegionTree.TryGetValue(regionType, out region);
            if (!foundRegion)
                throw new Exception("Wrog Region Type : " + regionType);

            Static.Instance.Region = region;
        }
    }
}
