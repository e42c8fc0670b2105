/*
 * Reads the shared field object and does nothing else with it.
 */
namespace NGameProcess.NField.NStatic.NUpdater
{
    internal static class Skill
    {
        public static void Update()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
        }
    }
}
