using NGameObject.NObject.NField.NAgent;

namespace NGameProcess.NField.NFunction.NStrategy.NBuff
{
    /// <summary>
    /// A buff from a skill: it takes the next place in the buff row and is also kept among the
    /// skill buffs.
    /// </summary>
    class Buff : IStrategy
    {
        public string Type { get { return "Buff"; } }

        /// <summary>
        /// A buff already in the row is not added twice and gives false.
        /// </summary>
        public bool Add(BuffManager buffManager, BuffManager.Buff buff)
        {
            if (buffManager.BuffList.Contains(buff))
            {
                return false;
            }

            buff.Index = buffManager.BuffLastIndex++;
            buffManager.BuffList.Add(buff);
            buffManager.SkillBuffList.Add(buff);
            return true;
        }

        public void Remove(BuffManager buffManager, BuffManager.Buff buff)
        {
            buffManager.BuffList.Remove(buff);
            buffManager.SkillBuffList.Remove(buff);
        }
    }
}
