using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace ClientLogic.NXml.NCharacter
{
    /// <summary>
    /// The character part hierarchy read from Xml/Character/CharacterSetting. Its Dependency,
    /// Skin and Face sections go to the NSetting loaders; the group tree they leave in RootGroup is
    /// then turned into Group and Node objects looked up by name.
    /// </summary>
    public class CharacterSetting : IXmlDataObject
    {
        /// <summary>
        /// One part group; creatures build one object per group, under its parent group's object.
        /// </summary>
        public class Group
        {
            public string Name = string.Empty;
            public Vector3 LocationPosition = Vector3.zero;
            public List<Group> ChildGroup = new List<Group>();
        }

        /// <summary>
        /// One sprite part. A null Ani plays the part in the Action sort; a part with FixedWinding
        /// is not mirrored with the character's facing.
        /// </summary>
        public class Node
        {
            public string Name = string.Empty;
            public string Ani;
            public bool FixedWinding;
            public Group Parent;
        }

        public NSetting.NData.Group RootGroup = new NSetting.NData.Group();
        public List<string> ListNodes = new List<string>();
        public List<NSetting.NData.Skin> ListSkinData = new List<NSetting.NData.Skin>();
        public List<NSetting.NData.Face> ListStandFace = new List<NSetting.NData.Face>();
        public Dictionary<string, NSetting.NData.Face> DicStandFace = new Dictionary<string, NSetting.NData.Face>();

        public Dictionary<string, Group> GroupTree = new Dictionary<string, Group>();
        public Dictionary<string, Node> NodeTree = new Dictionary<string, Node>();

        /// <summary>
        /// The character body tree, the vehicle tree built apart from it, and the head group.
        /// </summary>
        public Group Root { get; private set; }
        public Group Vehicle { get; private set; }
        public Group Head { get; private set; }

        public Node SkinBodyNode { get; private set; }
        public Node SkinRightArmNode { get; private set; }
        public Node SkinHeadNode { get; private set; }
        public Node WeaponNode { get; private set; }

        /// <summary>
        /// Returns null for a name that is no node.
        /// </summary>
        public Node SearchNode(string name)
        {
            Node node = null;
            this.NodeTree.TryGetValue(name, out node);
            return node;
        }

        public void ReadXml()
        {
            TextAsset textAsset = Resources.Load("Xml/Character/CharacterSetting") as TextAsset;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(textAsset.text);

            for (XmlNode node = xmlDoc.DocumentElement.FirstChild; node != null; node = node.NextSibling)
            {
                NSetting.Static.Instance.LoadProperty(node);
            }

            this.build(this.RootGroup);

            this.GroupTree.TryGetValue("Root", out Group root);
            this.GroupTree.TryGetValue("Vehicle", out Group vehicle);
            this.GroupTree.TryGetValue("Head", out Group head);
            this.Root = root;
            this.Vehicle = vehicle;
            this.Head = head;

            this.SkinBodyNode = this.SearchNode("SkinBody");
            this.SkinRightArmNode = this.SearchNode("SkinRightArm");
            this.SkinHeadNode = this.SearchNode("SkinHead");
            this.WeaponNode = this.SearchNode("Weapon");
        }

        /// <summary>
        /// Group and node names are unique across the whole tree; a repeated name throws on Add.
        /// </summary>
        private Group build(NSetting.NData.Group data)
        {
            Group group = new Group();
            group.Name = data.Name;
            this.GroupTree.Add(group.Name, group);

            foreach (string nodeName in data.listNode)
            {
                Node node = new Node();
                node.Name = nodeName;
                node.Parent = group;
                this.NodeTree.Add(nodeName, node);
            }

            foreach (NSetting.NData.Group child in data.listChildGroup)
            {
                group.ChildGroup.Add(this.build(child));
            }

            return group;
        }
    }
}
