/*
 * Outcome of a resource operation: Complete is 0, Fail is 1 and Cancel is 2.
 */
namespace NGameObject
{
    namespace NResource
    {
        public enum CotextResult
        {
            Complete = 0,
            Fail = 1,
            Cancel = 2,
        }
    }
}
