/*
 * Storage comparison that takes two Logic.NFeature.Item values and returns an int result.
 */
namespace NGameProcess
{
    namespace NField
    {
        namespace NFunction
        {
            namespace NStorage
            {
                public interface ICompare
                {
                    int Compare(Logic.NFeature.Item item1, Logic.NFeature.Item item2);
                }
            }
        }
    }
}
