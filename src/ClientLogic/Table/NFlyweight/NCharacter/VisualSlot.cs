/*
 * Loads Client.VisualSlot rows, each with a Code and ten text columns Node1 to Node10 that default
 * to empty. NodeList turns the filled columns into character setting nodes on first read and
 * caches the result. The facade is created eagerly.
 */
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NCharacter {
  public class VisualSlot {

    [Swift.Infra.NFlyweight.Flyweight("Client.VisualSlot")]
    public class Flyweight : Swift.Infra.NFlyweight.AFlyweight {
      public Swift.Infra.NFlyweight.Code Code;

      /// <summary>
      /// Always holds ten entries, in column order Node1..Node10.
      /// </summary>
      public List<Swift.Infra.NFlyweight.Text> listNode;
      private List<ClientLogic.NXml.NCharacter.CharacterSetting.Node> nodeList;
      public List<ClientLogic.NXml.NCharacter.CharacterSetting.Node> NodeList {
        get {
          if (nodeList == null) {
            nodeList = new List<ClientLogic.NXml.NCharacter.CharacterSetting.Node>();
            // Keeps column order and drops empty or unknown names. For example, Node1 "A", Node2
            // empty and Node3 unknown give a list with only A's node.
            foreach (var sw in listNode) {
              if (string.IsNullOrEmpty(sw.Value)) {
                continue;
              }

              var node = ClientLogic.NXml.XmlData.CharacterSetting.SearchNode(sw.Value);
              if (node == null) {
                continue;
              }

              nodeList.Add(node);
            }
          }
          return nodeList;
        }
      }

      public Flyweight() {
        Code = new Swift.Infra.NFlyweight.Code("Code", this);
        listNode = new List<Swift.Infra.NFlyweight.Text>();
        // Columns are named from i + 1, so the loop produces Node1 through Node10.
        for (int i = 0; i < 10; i++) {
          var text = new Swift.Infra.NFlyweight.Text(string.Format("Node{0}", (i + 1)), this);
          text.SetDefault(string.Empty);
          listNode.Add(text);
        }
      }
    }

    private class Extend : Swift.Infra.NFlyweight.IExtend {
      public Extend() {
      }

      public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) {
      }

      public void OnAfterLink() {

      }

      public void OnAfterValidate() {
      }
    }

    public class Static : Swift.Infra.NFlyweight.Facade<VisualSlot.Flyweight> {
      static private VisualSlot.Static instance = new VisualSlot.Static();
      static public VisualSlot.Static Instance {
        get {
          return instance;
        }
      }

      public Static()
        : base(new VisualSlot.Extend()) {
      }
    }
  }
}
