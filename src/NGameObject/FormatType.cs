/*
 * Chat format kinds; there are no explicit values, so All is 0, Join is 1 and Accept is 2.
 */
namespace NGameObject
{
    namespace NControl
    {
        namespace NChat
        {
            public enum FormatType
            {
                All,
                Join,
                Accept,
            }
        }
    }
}
