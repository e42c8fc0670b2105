using System.Collections.Generic;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Back-button stack. A control pushes the button that closes it in SetBackButton; the back
    /// key pops stale (destroyed or hidden) entries and presses the topmost live one.
    /// </summary>
    public static class StackBackButton
    {
        static Stack<CUIButton> stack = new Stack<CUIButton>();

        public static int Count
        {
            get { return stack.Count; }
        }

        public static void Push(CUIButton button)
        {
            stack.Push(button);
        }

        public static CUIButton Pop()
        {
            return stack.Pop();
        }

        /// <summary>
        /// Topmost entry first.
        /// </summary>
        public static CUIButton[] ToArray()
        {
            return stack.ToArray();
        }
    }
}
