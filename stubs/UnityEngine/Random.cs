// Stands in for the Unity engine: Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random s_Random = new System.Random();

        public static float Range(float min, float max)
        {
            // Max itself never comes back here, though Unity's float Range includes it.
            return min + (float)s_Random.NextDouble() * (max - min);
        }

        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return s_Random.Next(min, max);
        }
    }
}
