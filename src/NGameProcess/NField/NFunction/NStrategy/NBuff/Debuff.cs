/*
 * Keeps debuffs in BuffManager's debuff list. A buff already present is rejected with false;
 * otherwise it gets the next index from DebuffLastIndex and is appended.
 */
using NGameObject.NObject.NField.NAgent;

namespace NGameProcess.NField.NFunction.NStrategy.NBuff
{
    /// <summary>
    /// A debuff: it takes the next place in the debuff row.
    /// </summary>
    class Debuff : IStrategy
    {
        public string Type { get { return "Debuff"; } }

        public bool Add(BuffManager buffManager, BuffManager.Buff buff)
        {
            if (buffManager.DebuffList.Contains(buff))
            {
                return false;
            }

            // Post-increment: with DebuffLastIndex at 0 this buff gets 0 and the counter becomes
            // 1. Remove never decrements it, so indices are not reused.
            buff.Index = buffManager.DebuffLastIndex++;
            buffManager.DebuffList.Add(buff);
            return true;
        }

        public void Remove(BuffManager buffManager, BuffManager.Buff buff)
        {
            buffManager.DebuffList.Remove(buff);
        }
    }
}
