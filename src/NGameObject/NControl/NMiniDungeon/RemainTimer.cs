/*
 * Logic object carrying a remaining time in seconds, fixed at construction.
 */
using NBase;

namespace NGameObject.NControl.NMiniDungeon
{
    public class RemainTimer : ALogicObject
    {
        public RemainTimer(int remainSec)
        {
            RemainSec = remainSec;
        }

        public int RemainSec { get; private set; }
    }
}
