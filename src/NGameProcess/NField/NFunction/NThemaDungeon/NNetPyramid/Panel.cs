/*
 * Runs the pyramid's in-dungeon panel. Open loads the panel object into the field's
 * NetPyramidPanel slot with the dungeon flyweight and mode index. LoadComplete fills the eye slots
 * from that mode, maps each eye flyweight to its slot in EyeSlotTree, copies the wave end time
 * from the user's pyramid state and draws everything once. After that, the refresh and update
 * methods find the panel through Holder and redraw the slots and the wave clock from server time.
 * The periodic ones are throttled by last-update times kept on the panel object. Close unloads the
 * panel and empties the slot.
 */
namespace NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid
{
    using System;
    using EyeFlyweight = Logic.NTable.NFlyweight.NThemaDungeon.NNetPyramid.EyeItem.Flyweight;
    using NPanel = NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NPanel;

    /// <summary>
    /// The pyramid's in-dungeon panel: one slot per eye item of the mode (its cool time and
    /// whether the points pay it), the wave and the wave's remaining time. Field.NetPyramidPanel
    /// holds it; the per-frame updates redraw at most every half second.
    /// </summary>
    public static class Panel
    {
        public static void Open(Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight flyweight, int modeIndex)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.NetPyramidPanel)
                return;

            var panel = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.Panel>.Load(LoadComplete);
            field.NetPyramidPanel = panel;
            panel.Flyweight = flyweight;
            panel.ModeIndex = modeIndex;
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.Panel objectControl)
        {
            var control = objectControl.Control;
            control.LifePointButton.Handler = new NPanel.ActiveLifePoint();
            control.EyeItemButton.Handler = new NPanel.ActiveEyeItems();
            control.ExitButton.Handler = new NPanel.Exit();
            control.ConfirmButton.Handler = new NPanel.NExitPopup.Confirm();
            control.CancelButton.Handler = new NPanel.NExitPopup.Cancel();
            control.ExitPopup.SetActive(false);

            // Slots are filled in the order of the mode's eye items; slots left over are hidden.
            objectControl.EyeSlotTree.Clear();
            // The lookup's result is not checked; a missing mode leaves mode null, and the loop
            // below then hides every slot.
            Logic.NTable.NFlyweight.NThemaDungeon.NetPyramid.ModeElement mode;
            objectControl.Flyweight.NetPyramid.Flyweight.ModeTree.TryGetValue(objectControl.ModeIndex, out mode);
            int index = 0;
            if (null != mode)
            {
                foreach (Logic.NTable.NFlyweight.NThemaDungeon.NetPyramid.EyeData eye in mode.Eye)
                {
                    // Eye items beyond the number of slots in the control get no slot, no tree
                    // entry and no refresh.
                    if (index >= control.EyeItemList.Count)
                        break;
                    var slot = control.EyeItemList[index++];
                    var eyeItem = eye.Code.Flyweight;
                    slot.Icon.SetSprite(eyeItem.IconName.Value);
                    slot.Point.SetText(eyeItem.Point.Value);
                    slot.Button.Handler = new NPanel.UseEyeItem(eyeItem);
                    slot.Button.SetActive(true);
                    // The tree is keyed by the eye flyweight, so a mode listing the same item
                    // twice fills two slots, but only the later slot stays mapped and gets
                    // refreshed.
                    objectControl.EyeSlotTree[eyeItem] = slot;
                }
            }
            for (; index < control.EyeItemList.Count; ++index)
                control.EyeItemList[index].Button.SetActive(false);

            // Copied so the clock shows the right time right after loading; SetWaveRemainTime
            // later replaces it.
            objectControl.WaveEndTime = Logic.Static.Entity.User.ThemaDungeon.NetPyramid.WaveEndTime;
            control.Enable(false);
            // Both first draws are forced, so they run regardless of the throttle intervals.
            RefreshEyeItems(true);
            UpdateWaveRemainTime(true);
        }

        public static void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.NetPyramidPanel)
                return;

            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.Panel>.Unload(field.NetPyramidPanel);
            field.NetPyramidPanel = null;
        }

        /// <summary>
        /// An eye item cools down until the end time the server gave; meanwhile the slider shows
        /// the part left and the text the seconds left. It can be used when cool and when the
        /// points reach its price.
        /// </summary>
        public static void RefreshEyeItem(EyeFlyweight flyweight)
        {
            var panel = Holder();
            NGameObject.NControl.NThemaDungeon.NNetPyramid.Panel.EyeItem slot;
            if (null == panel || false == panel.EyeSlotTree.TryGetValue(flyweight, out slot))
                return;

            var property = Logic.Static.Entity.User.ThemaDungeon.NetPyramid;
            DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            Logic.NFeature.NProperty.NThemaDungeon.NetPyramid.EyeItem state;
            // An item with no entry in the user's state, or whose end time has passed, counts as
            // cool.
            bool cooling = property.EyeItemTree.TryGetValue(flyweight.Index.Value, out state) && now < state.EndTime;
            if (cooling)
            {
                double total = (state.EndTime - state.StartTime).TotalSeconds;
                double remain = (state.EndTime - now).TotalSeconds;
                // Fraction of the cool time left: a 30-second cool time started 20 seconds ago
                // gives 10 / 30, about 0.33. A zero-length cool time gives 0 instead of dividing
                // by zero.
                slot.CoolTime.SetValue((float)((0 < total) ? remain / total : 0));
                // Rounded up, so 0.2 seconds left still shows 1; while cooling the text never
                // shows 0.
                slot.RemainTime.SetText(((int)Math.Ceiling(remain)).ToString());
            }
            else
            {
                slot.CoolTime.SetValue(0f);
                slot.RemainTime.SetText(string.Empty);
            }
            // The button is enabled only when the item is cool and the user's points are at least
            // the item's price; a shortage of points alone also disables it.
            slot.Button.SetState(false == cooling && flyweight.Point.Value <= property.Point, true);
        }

        public static void RefreshEyeItems(bool force)
        {
            var panel = Holder();
            if (null == panel)
                return;

            DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // Without force, a call within EYE_ITEMS_UPDATE_INTERVAL seconds of the last redraw
            // returns early, so per-frame calls redraw only at that interval.
            if (false == force && (now - panel.EyeItemsLastUpdateTime).TotalSeconds < NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.Panel.EYE_ITEMS_UPDATE_INTERVAL)
                return;

            panel.EyeItemsLastUpdateTime = now;
            foreach (var eyeItem in new System.Collections.Generic.List<EyeFlyweight>(panel.EyeSlotTree.Keys))
                RefreshEyeItem(eyeItem);
        }

        public static void SetWaveState(string state)
        {
            var panel = Holder();
            if (null != panel)
                panel.Control.WaveState.SetText(state);
        }

        /// <summary>
        /// duration is the seconds the wave lasts from now.
        /// </summary>
        public static void SetWaveRemainTime(int duration)
        {
            var panel = Holder();
            if (null == panel)
                return;

            // Turns the duration into an absolute end time, so later updates count down from the
            // clock without needing a new duration.
            panel.WaveEndTime = Swift.Infra.Clock.Static.ServerTime.LocalTime().AddSeconds(duration);
            UpdateWaveRemainTime(true);
        }

        /// <summary>
        /// Shows the time left as minutes and seconds, e.g. 75 seconds as "01:15"; a wave that has
        /// ended shows "00:00".
        /// </summary>
        public static void UpdateWaveRemainTime(bool force)
        {
            var panel = Holder();
            if (null == panel)
                return;

            DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // Same throttle as the eye items, kept separately through WaveLastUpdateTime.
            if (false == force && (now - panel.WaveLastUpdateTime).TotalSeconds < NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.Panel.WAVE_UPDATE_INTERVAL)
                return;

            panel.WaveLastUpdateTime = now;
            // Rounded up and clamped at zero: 74.3 seconds left gives 75, shown as "01:15", and an
            // end time already past gives 0.
            int remain = Math.Max(0, (int)Math.Ceiling((panel.WaveEndTime - now).TotalSeconds));
            panel.Control.WaveRemainTime.SetText(string.Format("{0:D2}:{1:D2}", remain / 60, remain % 60));
        }

        /// <summary>
        /// Returns null until the control has loaded, which makes every public method here do
        /// nothing before then.
        /// </summary>
        private static NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.Panel Holder()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.NetPyramidPanel || null == field.NetPyramidPanel.Control)
                return null;
            return field.NetPyramidPanel;
        }
    }
}
