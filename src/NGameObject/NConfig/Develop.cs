/*
 * Development switches. ActionDebug starts out true and callers can change it.
 */
namespace NGameObject.NConfig
{
    internal class Develop
    {
        public Develop()
        {
            this.ActionDebug = true;
        }

        public bool ActionDebug { get; set; }
    }
}
