using NGameObject.NObject.NField.NAgent;

namespace NGameProcess.NField.NFunction.NStrategy.NBuff
{
    /// <summary>
    /// A buff from a cash item: it takes the next place in the buff row, but is not a skill buff.
    /// </summary>
    class CashBuff : IStrategy
    {
        public string Type { get { return "CashBuff"; } }

        public bool Add(BuffManager buffManager, BuffManager.Buff buff)
        {
            if (buffManager.BuffList.Contains(buff))
            {
                return false;
            }

            buff.Index = buffManager.BuffLastIndex++;
            buffManager.BuffList.Add(buff);
            return true;
        }

        public void Remove(BuffManager buffManager, BuffManager.Buff buff)
        {
            buffManager.BuffList.Remove(buff);
        }
    }
}
