/*
 * Runs the field scene's frame and late-frame updates, but only when the user has a paired object
 * and the field's player character, its game object and its logic agent all exist. Update advances
 * the time-slow tick first, then calls the sub-updaters in a fixed order. LateUpdate runs the
 * camera before the user's effects.
 */
namespace NGameProcess.NField.NStatic
{
    internal static class Updater
    {
        public static void Update()
        {
            if (null == Logic.Static.Entity.User.Pair) return;


            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Any missing piece skips the whole frame; LateUpdate applies the same guard.
            if (null == field || null == field.PC || null == field.PC.gameObject || null == field.PC.LogicAgent)
                return;


            // This is advanced before the user updater, which reads the time-slow state to choose
            // between the server tick and the fake tick.
            field.TimeSlow.UpdateTick();


            NGameProcess.NField.NStatic.NUpdater.User.Update();
            NGameProcess.NField.NStatic.NUpdater.Agent.Update();
            NGameProcess.NField.NStatic.NUpdater.WorldHud.Update();
            NGameProcess.NField.NStatic.NUpdater.Debug.Update();
            NGameProcess.NField.NStatic.NUpdater.CoolTime.Update();
            NGameProcess.NField.NStatic.NUpdater.Skill.Update();
            NGameProcess.NField.NStatic.NUpdater.Camera.Update();
            NGameProcess.NField.NStatic.NUpdater.Pool.Update();
            NGameProcess.NField.NStatic.NUpdater.UI.Update();
            NGameProcess.NField.NStatic.NUpdater.Tutorial.Update();
			NGameProcess.NField.NStatic.NUpdater.TimeSlow.Update();
            NGameProcess.NField.NStatic.NUpdater.Potential.Update();
			NGameProcess.NField.NStatic.NUpdater.Disassemble.Update();
            NGameProcess.NField.NStatic.NUpdater.Revaluation.Update();
            NGameProcess.NField.NStatic.NUpdater.SystemTutorial.Update();
            NGameProcess.NField.NStatic.NUpdater.PotentialStamp.Update();
            NGameProcess.NField.NStatic.NUpdater.PotentialScroll.Update();
        }

        public static void LateUpdate()
        {
            if (null == Logic.Static.Entity.User.Pair)
                return;

            
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.PC || null == field.PC.gameObject || null == field.PC.LogicAgent)
                return;


            NGameProcess.NField.NStatic.NUpdater.Camera.LateUpdate();
            NGameProcess.NField.NStatic.NUpdater.User.LateUpdate();
        }
    }
}
