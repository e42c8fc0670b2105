namespace ClientLogic.NXml.NCharacter.NSetting.NData {
    /// <summary>
    /// One node of a sort: its draw layer, and the animation and item layer it uses there.
    /// </summary>
    public class Node {
        public Node () {
            this.Name = string.Empty;
            this.Layer = 0;
            this.Animation = string.Empty;
            this.ItemLayer = string.Empty;
            this.NodeFlyweight = null;
        }

        /// <summary>
        /// 노드 이름
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 레이어
        /// </summary>
        public uint Layer { get; set; }

        public string Animation { get; set; }

        public string ItemLayer { get; set; }

        /// <summary>
        /// The character setting node of the same name.
        /// </summary>
        public CharacterSetting.Node NodeFlyweight { get; set; }
    }
}
