/*
 * Holds the map point and the dummy to focus on, plus a star-force flag and a portal name, for the
 * map set popup.
 */
using ClientLogic.Table.NFlyweight.NWorld;
using ClientLogic.Table.NFlyweight.NDummy;

namespace NGameObject.NObject.NField.NControl
{
    public class MapSetPopup : AObjectControl
    {
        public NGameObject.NControl.MapSetPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.MapSetPopup; }
        }

        /// <summary>
        /// Plain backing field; the property only reads and writes it and does no checking.
        /// </summary>
        private NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point focusPoint;
        public NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point FocusPoint
        {
            get { return focusPoint; }
            set { focusPoint = value; }
        }

        private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight focusDummy;
        public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight FocusDummy
        {
            get { return focusDummy; }
            set { focusDummy = value; }
        }
        /// <summary>
        /// Starts false, and StarForcePortalName stays null until it is assigned.
        /// </summary>
        public bool IsStarForce = false;
        public string StarForcePortalName;
    }
}
