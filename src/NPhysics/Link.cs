/*
 * Groups a private x range, minX to maxX, with one terrain.
 */
namespace NPhysics
{
    namespace NMatrix
    {

        public class Link
        {
            int minX = 0;

            int maxX = 0;

            Terrain terrain = null;
        }
    }
}
