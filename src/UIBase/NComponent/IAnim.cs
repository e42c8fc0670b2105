/*
 * Set a duration, start and goal, then read the value as text.
 */
namespace UIBase.NComponent
{
    interface IAnim
    {
        void SetData(float timeLength, ulong start, ulong goal);
        bool GetValue(out string value);
    }
}
