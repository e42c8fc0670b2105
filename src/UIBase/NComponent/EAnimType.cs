/*
 * Animation value kinds: plain integer at 0 and money at 1.
 */
namespace UIBase.NComponent
{
    public enum EAnimType
    {
        Integer = 0,
        Money = 1
    }
}
