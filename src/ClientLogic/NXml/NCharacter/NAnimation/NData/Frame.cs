using System.Collections.Generic;
using System.Xml;

namespace ClientLogic.NXml.NCharacter.NAnimation.NData {

    /// <summary>
    /// One animation frame: its own settings from the frame element, then the group placements and
    /// node entries of its children. It is also the loader of the Frame element, so a frame tag
    /// fills the frame's own settings.
    /// </summary>
    public class Frame : ILoader
    {
		public Frame()
		{
			Delay				= 0;
			SpriteIndex			= 0;
			SpriteName			= string.Empty;
			AttackSpeed			= false;
			ConvertDirection	= false;
			LinkAction			= string.Empty;
			mapGroup			= new Dictionary<string, Group>();
			listNode			= new List<Node>();
		}

        /// <summary>
        /// 프레임 시간
        /// </summary>
		public uint Delay { get; set; }

		public int SpriteIndex { get; set; }

		public string SpriteName { get; set; }

        /// <summary>
        /// Frames flagged here are dropped while the attack speed option is on.
        /// </summary>
		public bool AttackSpeed { get; set; }

		public bool ConvertDirection { get; set; }

        /// <summary>
        /// The action this frame hands on to, empty when none.
        /// </summary>
		public string LinkAction { get; set; }

		public Dictionary<string, Group> mapGroup { get; set; }

		public List<Node> listNode { get; set; }

        /// <summary>
        /// Delay is required; the other settings keep their defaults when their attribute is
        /// missing.
        /// </summary>
        public void Execute (XmlNode xmlNode, Frame frame) {
            if (null == xmlNode.Attributes ["Delay"]) {
                return;
            }

            frame.Delay = uint.Parse (xmlNode.Attributes ["Delay"].InnerText);
            if (null != xmlNode.Attributes ["SpriteIndex"]) {
                frame.SpriteIndex = int.Parse (xmlNode.Attributes ["SpriteIndex"].InnerText);
            }
            if (null != xmlNode.Attributes ["SpriteName"]) {
                frame.SpriteName = xmlNode.Attributes ["SpriteName"].InnerText;
            }
            if (null != xmlNode.Attributes ["AttackSpeed"]) {
                frame.AttackSpeed = bool.Parse (xmlNode.Attributes ["AttackSpeed"].InnerText);
            }
            if (null != xmlNode.Attributes ["ConvertDirection"]) {
                frame.ConvertDirection = bool.Parse (xmlNode.Attributes ["ConvertDirection"].InnerText);
            }
        }
    }
}
