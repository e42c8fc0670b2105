/*
 * Remembers which expedition table entry and which mode index the enter popup was opened for, with
 * typed access to the control.
 */
namespace NGameObject.NObject.NField.NControl
{
    using Logic.NTable.NDynamic;
    using NGameObject.NControl;

    public class ExpeditionEnterPopup : AObjectControl
    {
        public Logic.NTable.NDynamic.Expedition ExpeditionFlyweight { get; set; }
        public int ModeIndex { get; set; }

        public NGameObject.NControl.ExpeditionEnterPopup Control { get { return GetControl() as NGameObject.NControl.ExpeditionEnterPopup; } }
    }
}
