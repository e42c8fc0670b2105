/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace Assets.Scripts.Logic.NPerform.NGame.NThemaDungeon.NQuizDungeon
{
    class QA_Leave
    {
        public QA_Leave()
        {
        }
    }
}
