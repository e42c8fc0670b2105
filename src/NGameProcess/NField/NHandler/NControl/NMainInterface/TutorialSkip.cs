/*
 * Calls the tutorial's develop skip function on release; this handler checks nothing before
 * skipping.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
    public class TutorialSkip : NBase.NObject.IHandler
    {
        public TutorialSkip() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameProcess.NField.NFunction.Tutorial.DevelopSkip();
        }
    }
}
