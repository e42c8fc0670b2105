/*
 * Keeps the player's combat value and its displays in step. UpdateCombat gets the current value
 * from the static Combat.GetCombat and compares it with the cached field value. When the value
 * changed, or init is set, it stores the new value and writes it to the main interface text,
 * animated or plain. It then sends the difference to the PC's combat status HUD.
 */
namespace NGameProcess.NField.NFunction
{
    using UIBase.NComponent;

    using NGameObject.NObject;
    using NObject = NGameObject.NObject;
    using NGameProcess.NStatic.NFunction;

    /// <summary>
    /// Combat
    /// </summary>
    public static class Combat
    {
        #region function

        private static void UpdateMainInterface(int value, bool isAnim)
        {
            NObject.Field field = NObject.Static.Instance.Field;
            // The main interface may not be loaded yet, and then the text update is skipped.
            if (null == field.MainInterface)
            {
                return;
            }

            // cache
            CUIText text = field.MainInterface.Control.StatusContainer.CombatValue;

            // set
            if (true == isAnim)
            {
                text.SetAnimText((ulong)value, 1.0f, EAnimType.Integer);
            }
            else
            {
                text.SetText(value.ToString(), false);
            }
        }

        private static void UpdateHud(int diff, bool init)
        {
            NObject.Field field = NObject.Static.Instance.Field;
            if ((null == field.PC) || (null == field.PC.CombatStatus))
            {
                return;
            }

            // A zero difference skips the HUD, so an init call with an unchanged value only
            // refreshes the main interface.
            if (0 == diff)
            {
                return;
            }

            // The HUD receives the change, not the total: going from 1200 to 1350 passes 150.
            field.PC.CombatStatus.SetValue(diff, 3);
        }

        public static void UpdateCombat(bool init, bool isAnim)
        {
            NObject.Field field = NObject.Static.Instance.Field;
            int oldValue = field.Combat.Value;
            int value = NGameProcess.NStatic.NFunction.Combat.GetCombat();
            int diff = value - oldValue;
            bool change = (0 != diff) ? true : false;

            // Old 100 and new 100 with init false returns here; with init true the value is still
            // written and shown.
            if (false == change && false == init)
            {
                return;
            }

            // update
            field.Combat.Value = value;
            UpdateMainInterface(value, isAnim);
            UpdateHud(diff, init);
        }
        #endregion
    }
}
