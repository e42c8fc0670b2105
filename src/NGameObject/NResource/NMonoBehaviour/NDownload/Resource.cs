namespace NGameObject.NResource.NMonoBehaviour.NDownload
{
    /// <summary>
    /// Where the resource bundles come from and which resource set the client holds.
    /// </summary>
    public class Resource
    {
        /// <summary>
        /// One bundle of the resource list: its path, checksums and version.
        /// </summary>
        public class ResourceData
        {
            public string Path { get; private set; }
            public uint CRC { get; private set; }
            public uint LegacyCRC { get; private set; }
            public int Version { get; private set; }

            public ResourceData(string path, uint crc, uint legacyCRC, int version)
            {
                Path = path;
                CRC = crc;
                LegacyCRC = legacyCRC;
                Version = version;
            }
        }

        /// <summary>
        /// Base address of the resource bundles, from the built-in version file.
        /// </summary>
        public static string ResourceURL
        {
            get { return ClientLogic.NXml.Version.GetResourceURL(); }
        }

        /// <summary>
        /// Version of the downloaded resource set; sent with the login. Empty until a download
        /// sets it.
        /// </summary>
        public static string ResourceVersion { get; set; } = string.Empty;
    }
}
