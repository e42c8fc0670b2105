/*
 * Holds the combined duty popup's state: a dictionary of strategies keyed by int, the focused
 * strategy, the task and opening event types, and the main and sub tab to pass on when a
 * reservation is made.
 */
namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.CombinedDutyPopup]
    /// </summary>
    public class CombinedDutyPopup : AObjectControl
    {
        /// <summary>
        /// 전략 트리
        /// </summary>
        private global::System.Collections.Generic.Dictionary<int, NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.IStrategy>
            strategyTree = new global::System.Collections.Generic.Dictionary<int, NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.IStrategy>();

        /// <summary>
        /// Both enum fields start at None until a caller picks a task or opening event.
        /// </summary>
        public NGameObject.NControl.CombinedDutyPopup.TaskType TaskType = NGameObject.NControl.CombinedDutyPopup.TaskType.None;

        public NGameObject.NControl.CombinedDutyPopup.EEventType OpenEventType = NGameObject.NControl.CombinedDutyPopup.EEventType.None;

        /// <summary>
        /// Starts null, and nothing here requires it to be one of the values in StrategyTree.
        /// </summary>
        public NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.IStrategy FocusStrategy;

        /// <summary>
        /// reserve 여부
        /// </summary>
        public bool IsReserve { get; set; }

        /// <summary>
        /// reserve 시 넘겨줄 경쟁전 메인탭
        /// </summary>
        public int ReserveMainTab { get; set; }

        /// <summary>
        /// reserve 시 넘겨줄 경쟁전 서브탭
        /// </summary>
        public int ReserveSubTab { get; set; }

        /// <summary>
        /// 전략 트리
        /// </summary>
        public global::System.Collections.Generic.Dictionary<int, NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.IStrategy>
            StrategyTree
        {
            get
            {
                // Returns the live dictionary, so callers add and remove strategies directly; it
                // is created once with the object and never replaced.
                return this.strategyTree;
            }
        }

        /// <summary>
        /// [생성자]
        /// </summary>
        public CombinedDutyPopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.CombinedDutyPopup Control
        {
            get
            {
                // Null when the control is missing or of another type.
                return base.GetControl() as NGameObject.NControl.CombinedDutyPopup;
            }
        }
    }
}
