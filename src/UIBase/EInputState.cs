/*
 * Input states numbered from None at 0 to Release at 3.
 */
namespace UIBase
{
    public enum EInputState
    {
        None = 0,
        Press = 1,
        Hover = 2,
        Release = 3
    }
}
