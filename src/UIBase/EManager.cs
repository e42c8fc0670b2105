/*
 * Indexes the two UI managers: camera at 0 and depth at 1.
 */
namespace UIBase
{
    public enum EManager
    {
        UICameraManager = 0,
        UIDepthManager = 1
    }
}
