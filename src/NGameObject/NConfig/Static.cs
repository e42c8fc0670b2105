/*
 * Eagerly created singleton holding the shared Device and Develop settings. The instance exists
 * from type initialization on, and Device's view checks read their settings through it.
 */
namespace NGameObject.NConfig
{
    internal class Static
    {
        private Device device = new Device();
        private Develop develop = new Develop();
        private static Static instance = new Static();

        public static Static Instance
        {
            get
            {
                return instance;
            }
        }

        public Develop Develop
        {
            get
            {
                return this.develop;
            }
        }

        public Device Device
        {
            get
            {
                return this.device;
            }
        }
    }
}
