/*
 * A single process-wide hub, built once by a static field initializer, hands out shared services
 * through read-only getters. Its containers, downloader, regular-expression helper, packet frame
 * and fader are built with the instance. The resource pool and resource loader are built on first
 * read. The current scene and the two scene events are plain slots: they stay null until other
 * code assigns them, and callers read them back from here.
 */
using Swift.Infra.Clock;
using UnityEngine;

namespace NBase.NObject
{
    /// <summary>
    /// Process-wide hub, created when the class is first used. It owns the sound manager, the
    /// resource pool, loaders and the scene callbacks.
    /// </summary>
    public class Static
    {
        /// <summary>
        /// The static initializer runs the public constructor. Any further new Static() also runs
        /// it, and that call replaces the shared server clock with a fresh ServerTime.
        /// </summary>
        private static Static instance = new Static();
        public static Static Instance { get { return instance; } }


        public Sound.Scene SceneSound
        {
            get;
            private set;
        }
        
        private ResourceLoader resourceLoader;
        private IScene scene;
        private SceneEvent sceneEvent;
        private SceneEvent afterSceneEvent;

        private ResourcePool resourcePool;

        /// <summary>
        /// These field initializers run before the constructor body, so every service here exists
        /// before Instance is first returned.
        /// </summary>
        private Downloader.Sort.Container downloadSortContainer = new Downloader.Sort.Container();
        private Package.Container packageContainer = new Package.Container();
        private Package.ResourceGroup.Container resourceGroupContainer = new Package.ResourceGroup.Container();
        private Downloader downloader = new Downloader();
        private StringRegular regular = new StringRegular();
        private PacketFrame packetFrame = new PacketFrame();
        private Fader fader = new Fader();

        /// <summary>
        /// The constructor creates Sound.Scene, which attaches a component in the current scene,
        /// and installs this ServerTime as the shared server clock.
        /// </summary>
        public Static()
        {
            // Remote resources are on by default until a caller sets this to false.
            this.RemoteResource = true;

            this.SceneSound = new Sound.Scene();
            // Leaves the pool unbuilt so that the ResourcePool getter creates it on its first
            // read.
            this.resourcePool = null;
            Swift.Infra.Clock.Static.ServerTime = new ServerTime();
        }

        /// <summary>
        /// Created on first access.
        /// </summary>
        public ResourcePool ResourcePool
        {
            get
            {
                // The first read builds the pool, and every later read returns that same object.
                if (this.resourcePool == null)
                {
                    this.resourcePool = new ResourcePool();
                }
                return this.resourcePool;
            }
        }

        /// <summary>
        /// Scene, SceneEvent and AfterSceneEvent hold null until assigned, so readers must allow
        /// for null.
        /// </summary>
        public IScene Scene
        {
            get { return this.scene; }
            set { this.scene = value; }
        }
        public SceneEvent SceneEvent
        {
            get { return this.sceneEvent; }
            set { this.sceneEvent = value; }
        }
        public SceneEvent AfterSceneEvent
        {
            get { return this.afterSceneEvent; }
            set { this.afterSceneEvent = value; }
        }
        public Package.Container PackageContainer
        {
            get { return this.packageContainer; }
        }
        public Downloader Downloader
        {
            get { return this.downloader; }
        }
        public Downloader.Sort.Container DownloadSortContainer
        {
            get { return this.downloadSortContainer; }
        }
        public bool RemoteResource { get; set; }

        public StringRegular Regular { get { return this.regular; } }
        public PacketFrame PacketFrame { get { return this.packetFrame; } }
        public Package.ResourceGroup.Container ResourceGroupContainer { get { return this.resourceGroupContainer; } }
        public Fader Fader { get { return this.fader; } }
        /// <summary>
        /// Created on first access.
        /// </summary>
        public ResourceLoader ResourceLoader { get {
                // Built on the first read and reused after that, like ResourcePool.
                if (this.resourceLoader == null)
                {
                    this.resourceLoader = new ResourceLoader();
                }
                return this.resourceLoader;
            } }
        
    }
    
}
