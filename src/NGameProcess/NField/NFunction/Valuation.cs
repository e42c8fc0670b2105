/*
 * Declares a Valuation type whose constructor and static Execute are empty.
 */
namespace NGameProcess.NField.NFunction
{
    public class Valuation
    {
        public Valuation()
        {
        }

        public static void Execute()
        {
        }
    }
}
