/*
 * Loads Client.LevelCap rows and, after validation, indexes them by their Difference value in
 * Static.Tree. Each row also holds a reference to a monster name tag and an alert text that
 * defaults to empty. The facade is created eagerly.
 */
namespace ClientLogic.Table.NFlyweight.NCharacter {
  public class LevelCap {

    [Swift.Infra.NFlyweight.Flyweight("Client.LevelCap")]
    public class Flyweight : Swift.Infra.NFlyweight.AFlyweight {
      public Swift.Infra.NFlyweight.Index Index;
      public Swift.Infra.NFlyweight.Integer Difference;
      public Swift.Infra.NFlyweight.CodeRef<ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight> MonsterNameTag;
      public Swift.Infra.NFlyweight.Text AlertLanguage;

      public Flyweight() {
        Index = new Swift.Infra.NFlyweight.Index("Index", this);
        Difference = new Swift.Infra.NFlyweight.Integer("Difference", this);
        MonsterNameTag = new Swift.Infra.NFlyweight.CodeRef<ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight>("MonsterNameTag", this);
        AlertLanguage = new Swift.Infra.NFlyweight.Text("AlertLanguage", this);
        AlertLanguage.SetDefault(string.Empty);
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
        // Container order decides which row keeps a repeated Difference. For example, Differences
        // 5, 10, 5 leave Tree as {5: first row, 10: second row}, and the third row is reported.
        foreach (var flyweight in LevelCap.Static.Instance.Container) {
          var jobLevelCap = flyweight as LevelCap.Flyweight;
          if (LevelCap.Static.Instance.Tree.ContainsKey(jobLevelCap.Difference.Value) == true) {
            // A duplicate is reported through ValueLoadFail and left out of Tree, rather than
            // overwriting the first row.
            Swift.Infra.NSheet.Static.Error.ValueLoadFail("LevelCap :: Duplicate Difference / " + jobLevelCap.Difference.Value);
          } else {
            LevelCap.Static.Instance.Tree.Add(jobLevelCap.Difference.Value, jobLevelCap);
          }
        }
      }
    }

    public class Static : Swift.Infra.NFlyweight.Facade<LevelCap.Flyweight> {
      static private LevelCap.Static instance = new LevelCap.Static();
      static public LevelCap.Static Instance {
        get {
          return instance;
        }
      }

      /// <summary>
      /// Filled only in OnAfterValidate, so it is empty before validation has run.
      /// </summary>
      private System.Collections.Generic.Dictionary<int, LevelCap.Flyweight> tree = new System.Collections.Generic.Dictionary<int, LevelCap.Flyweight>();

      public System.Collections.Generic.Dictionary<int, LevelCap.Flyweight> Tree { get { return this.tree; } }

      public Static()
        : base(new LevelCap.Extend()) {
      }
    }
  }
}
