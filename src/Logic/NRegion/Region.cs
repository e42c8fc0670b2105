/*
 * Records a region's type, its owning Service, the URL it uses and whether it is local-host; all
 * four are set in the constructor and have private setters.
 */
namespace Logic.NRegion
{
    public class Region
    {
        public Region(string type, Service service, string url, bool localHost)
        {
            Type = type;
            Service = service;
            URL = url;
            LocalHost = localHost;
        }
        public bool LocalHost { get; private set; }
        public string Type { get; private set; }        
        public Service Service { get; private set; }
        public string URL { get; private set; }
    }
}
