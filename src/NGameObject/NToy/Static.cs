/*
 * Exposes one shared instance, built by the static initializer, that owns a single Facade and
 * Proxy.
 */
namespace NGameObject.NToy
{
    public class Static
    {
        static Static instance = new Static();
        public static Static Instance
        {
            get { return instance; }
        }

        public Facade Facade { get; private set; }
        public Proxy Proxy { get; private set; }

        /// <summary>
        /// Private, so outside code can't create another instance.
        /// </summary>
        private Static()
        {
            Facade = new Facade();
            Proxy = new Proxy();
        }
    }
}
