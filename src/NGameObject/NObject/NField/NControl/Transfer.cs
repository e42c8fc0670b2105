/*
 * Holds a transfer control's focused NPC and world group, its transfer flyweight and texture, and
 * a map from world group flyweights to points. That map lives as long as the instance and is
 * exposed only by reference, so callers fill it directly.
 */
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NControl
{
    using WorldGroup = Logic.NTable.NFlyweight.NWorld.WorldGroup;
    using Logic.NFeature.NAgent;
    using NGameObject.NControl.NTransfer;

    public class Transfer : AObjectControl
    {
        /// <summary>
        /// Keys are flyweight objects, so lookups depend on how those objects define equality and
        /// hashing.
        /// </summary>
        private Dictionary<WorldGroup.Flyweight, Point> pointTree = new Dictionary<WorldGroup.Flyweight, Point>();

        new public NGameObject.NControl.Transfer Control
        {
            get { return this.GetControl() as NGameObject.NControl.Transfer; }
        }

        public NPC FocusNpc { get; set; }

        public Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight Flyweight { get; set; }

        public WorldGroup.Flyweight FocusGroup { get; set; }

        public NBase.NObject.Resource.Texture TextureResource { get; set; }

        public Dictionary<WorldGroup.Flyweight, Point> PointTree
        {
            get { return this.pointTree; }
        }
    }
}
