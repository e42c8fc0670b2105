/*
 * Loads Client.ChatBalloon rows: an Index, a Code, paired integer columns with _W and _H suffixes,
 * R, G and B integers, and two resource paths. As each row loads, OnAfterLoad inserts the row's
 * ResourcePath into the shared asset container and keeps the returned asset on the row. The lazily
 * created facade pairs its container with the logic ChatBalloon container under NAgent.
 */
namespace ClientLogic.Table.NFlyweight.NChatBalloon {
  public class ChatBalloon {

    [Swift.Infra.NFlyweight.Flyweight("Client.ChatBalloon")]
    public class Flyweight : Swift.Infra.NFlyweight.AFlyweight {
      public Swift.Infra.NFlyweight.Index Index;
      public Swift.Infra.NFlyweight.Code Code;
      public Swift.Infra.NFlyweight.Integer ARROW_W;
      public Swift.Infra.NFlyweight.Integer ARROW_H;
      public Swift.Infra.NFlyweight.Integer NW_W;
      public Swift.Infra.NFlyweight.Integer NW_H;
      public Swift.Infra.NFlyweight.Integer N_W;
      public Swift.Infra.NFlyweight.Integer N_H;
      public Swift.Infra.NFlyweight.Integer NE_W;
      public Swift.Infra.NFlyweight.Integer NE_H;
      public Swift.Infra.NFlyweight.Integer W_W;
      public Swift.Infra.NFlyweight.Integer W_H;
      public Swift.Infra.NFlyweight.Integer C_W;
      public Swift.Infra.NFlyweight.Integer C_H;
      public Swift.Infra.NFlyweight.Integer E_W;
      public Swift.Infra.NFlyweight.Integer E_H;
      public Swift.Infra.NFlyweight.Integer SW_W;
      public Swift.Infra.NFlyweight.Integer SW_H;
      public Swift.Infra.NFlyweight.Integer S_W;
      public Swift.Infra.NFlyweight.Integer S_H;
      public Swift.Infra.NFlyweight.Integer SE_W;
      public Swift.Infra.NFlyweight.Integer SE_H;
      public Swift.Infra.NFlyweight.Integer R;
      public Swift.Infra.NFlyweight.Integer G;
      public Swift.Infra.NFlyweight.Integer B;
      public Swift.Infra.NFlyweight.Text ResourcePath;
      public Swift.Infra.NFlyweight.Text ResourcePath_Editor;
      /// <summary>
      /// Filled per row in OnAfterLoad from ResourcePath; it is not a sheet column.
      /// </summary>
      public NBase.NObject.NFlyweight.Asset AssetFlyweight;

      public Flyweight() {
        Index = new Swift.Infra.NFlyweight.Index("Index", this);
        Code = new Swift.Infra.NFlyweight.Code("Code", this);
        ARROW_W = new Swift.Infra.NFlyweight.Integer("ARROW_W", this);
        ARROW_H = new Swift.Infra.NFlyweight.Integer("ARROW_H", this);
        NW_W = new Swift.Infra.NFlyweight.Integer("NW_W", this);
        NW_H = new Swift.Infra.NFlyweight.Integer("NW_H", this);
        N_W = new Swift.Infra.NFlyweight.Integer("N_W", this);
        N_H = new Swift.Infra.NFlyweight.Integer("N_H", this);
        NE_W = new Swift.Infra.NFlyweight.Integer("NE_W", this);
        NE_H = new Swift.Infra.NFlyweight.Integer("NE_H", this);
        W_W = new Swift.Infra.NFlyweight.Integer("W_W", this);
        W_H = new Swift.Infra.NFlyweight.Integer("W_H", this);
        C_W = new Swift.Infra.NFlyweight.Integer("C_W", this);
        C_H = new Swift.Infra.NFlyweight.Integer("C_H", this);
        E_W = new Swift.Infra.NFlyweight.Integer("E_W", this);
        E_H = new Swift.Infra.NFlyweight.Integer("E_H", this);
        SW_W = new Swift.Infra.NFlyweight.Integer("SW_W", this);
        SW_H = new Swift.Infra.NFlyweight.Integer("SW_H", this);
        S_W = new Swift.Infra.NFlyweight.Integer("S_W", this);
        S_H = new Swift.Infra.NFlyweight.Integer("S_H", this);
        SE_W = new Swift.Infra.NFlyweight.Integer("SE_W", this);
        SE_H = new Swift.Infra.NFlyweight.Integer("SE_H", this);
        R = new Swift.Infra.NFlyweight.Integer("R", this);
        G = new Swift.Infra.NFlyweight.Integer("G", this);
        B = new Swift.Infra.NFlyweight.Integer("B", this);
        ResourcePath = new Swift.Infra.NFlyweight.Text("ResourcePath", this);
        // ResourcePath_Editor is bound as a column, but only ResourcePath is sent to the asset
        // container.
        ResourcePath_Editor = new Swift.Infra.NFlyweight.Text("ResourcePath_Editor", this);
      }
    }

    private class Extend : Swift.Infra.NFlyweight.IExtend {
      public Extend() {
      }

      public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) {
        var f = flyweight as ChatBalloon.Flyweight;
        // Runs once per loaded row, so each row's ResourcePath goes through Insert on the shared
        // asset container.
        f.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(f.ResourcePath.Value, false);
      }

      public void OnAfterLink() {

      }

      public void OnAfterValidate() {
      }
    }

    public class Static : Swift.Infra.NFlyweight.Facade<ChatBalloon.Flyweight> {
      private static ChatBalloon.Static instance = null;
      public static ChatBalloon.Static Instance {
        get {
          if (instance == null) {
            instance = new ChatBalloon.Static();
          }
          return instance;
        }
      }

      public Static()
        : base(new ChatBalloon.Extend()) {
        // Building this facade forces the logic ChatBalloon facade under NAgent to be created
        // first.
        Container.Pair = Logic.NTable.NFlyweight.NAgent.ChatBalloon.Static.Instance.Container;
      }
    }
  }
}
