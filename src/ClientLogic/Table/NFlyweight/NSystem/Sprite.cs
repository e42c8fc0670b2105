namespace ClientLogic.Table.NFlyweight.NSystem
{
    public class Sprite
    {
        /// <summary>
        /// Ratios for drawing an icon sprite larger than its atlas size.
        /// </summary>
        public static class EIconSizeType
        {
            public const int Big = 2;
        }
    }
}
