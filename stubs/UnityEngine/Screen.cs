// Stands in for the Unity engine: Screen and Resolution (a fixed window that draws nothing).
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }

        public int height { get; set; }

        public int refreshRate { get; set; }

        public override string ToString()
        {
            return width + " x " + height + " @ " + refreshRate + "Hz";
        }
    }

    public static class Screen
    {
        private static int s_Width = 1280;
        private static int s_Height = 720;

        public static int width { get { return s_Width; } }

        public static int height { get { return s_Height; } }

        public static bool fullScreen { get; set; }

        public static Resolution currentResolution
        {
            get
            {
                Resolution r = new Resolution();
                r.width = s_Width;
                r.height = s_Height;
                // The refresh rate is always 60 here, whereas Unity reports the display's actual
                // rate.
                r.refreshRate = 60;
                return r;
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
            fullScreen = fullscreen;
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            // This stub ignores the preferred refresh rate.
            SetResolution(width, height, fullscreen);
        }
    }
}
