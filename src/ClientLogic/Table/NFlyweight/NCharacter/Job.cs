/*
 * Describes Client.Job sheet rows. Each row holds text, numeric and code-reference columns, a
 * four-value stat block kept to 1..100, and male and female lists of node/item pairs. The two
 * lists are turned into dictionaries keyed by character setting nodes on first read, and each
 * element resolves its item from the Item binary container on first read. The facade is created
 * eagerly and points its container's Pair at the logic Job container. The Logic property reads the
 * shared pair back as a logic job row.
 */
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NCharacter {
  public class Job {

    [Swift.Infra.NFlyweight.Flyweight("Client.Job")]
    public class Flyweight : Swift.Infra.NFlyweight.AFlyweight {
      public Swift.Infra.NFlyweight.Code Code;
      public Swift.Infra.NFlyweight.Index Index;
      public Swift.Infra.NFlyweight.Text JobName;
      public Swift.Infra.NFlyweight.Text IconName;
      public Swift.Infra.NFlyweight.Text LobbyPortraitBasicName;
      public Swift.Infra.NFlyweight.Text LobbyPortraitActiveName;
      public Swift.Infra.NFlyweight.CodeRef<ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight> InventoryThumbnailTextureRef;
      public Swift.Infra.NFlyweight.Text UserlistThumbnail;
      public LobbyStatPercentSub LobbyStatPercent;
      public Swift.Infra.NFlyweight.CodeRef<ClientLogic.Table.NFlyweight.NItem.WeaponType.Flyweight> CashWeaponType;
      public Swift.Infra.NFlyweight.Integer ChatShowTime;
      public Swift.Infra.NFlyweight.Text Description;
      public Swift.Infra.NFlyweight.Text DetailDescription;
      public Swift.Infra.NFlyweight.Text UseWeapon;
      public Swift.Infra.NFlyweight.Elements<BaseItemElement> MaleBaseItem;
      public Swift.Infra.NFlyweight.Elements<BaseItemElement> FemaleBaseItem;
      /// <summary>
      /// Cache for MaleBaseItemTree; stays null until the first read of that property.
      /// </summary>
      private System.Collections.Generic.Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Node, ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight> maleBaseItemTree;
      private System.Collections.Generic.Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Node, ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight> femaleBaseItemTree;
      public Swift.Infra.NFlyweight.CodeRef<ClientLogic.Table.NFlyweight.NItem.WeaponType.Flyweight> CheckWeaponType;


      /// <summary>
      /// Returns null when pair is unset or is not a logic Job flyweight, since the as-cast does
      /// not throw.
      /// </summary>
      public Logic.NTable.NFlyweight.NCharacter.Job.Flyweight Logic { get { return this.pair as Logic.NTable.NFlyweight.NCharacter.Job.Flyweight; } }

      public Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Node, ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight> MaleBaseItemTree {
        get {
          // Built once and then reused, so nodes or items loaded into the XML or item tables after
          // the first read are not reflected.
          if (maleBaseItemTree == null) {
            maleBaseItemTree = new Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Node, ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight>();

            foreach (var element in MaleBaseItem) {
              // Elements whose node text does not resolve to a character setting node are skipped
              // rather than reported.
              var node = ClientLogic.NXml.XmlData.CharacterSetting.SearchNode(element.Node.Value);
              if (node == null) {
                continue;
              }
              // Dictionary.Add throws if two elements resolve to the same node, so each node may
              // appear once per list.
              maleBaseItemTree.Add(node, element.Item);
            }
          }
          return maleBaseItemTree;
        }
      }

      /// <summary>
      /// Same lazy build as MaleBaseItemTree, applied to the FemaleBaseItem list.
      /// </summary>
      public Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Node, ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight> FemaleBaseItemTree {
        get {
          if (femaleBaseItemTree == null) {
            femaleBaseItemTree = new Dictionary<ClientLogic.NXml.NCharacter.CharacterSetting.Node, ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight>();
            foreach (var element in FemaleBaseItem) {
              ClientLogic.NXml.NCharacter.CharacterSetting.Node node = ClientLogic.NXml.XmlData.CharacterSetting.SearchNode(element.Node.Value);
              if (node == null) {
                continue;
              }
              femaleBaseItemTree.Add(node, element.Item);
            }
          }
          return femaleBaseItemTree;
        }
      }

      public Flyweight() {
        Code = new Swift.Infra.NFlyweight.Code("Code", this);
        Index = new Swift.Infra.NFlyweight.Index("Index", this);
        JobName = new Swift.Infra.NFlyweight.Text("JobName", this);
        IconName = new Swift.Infra.NFlyweight.Text("IconName", this);
        LobbyPortraitBasicName = new Swift.Infra.NFlyweight.Text("LobbyPortraitBasicName", this);
        LobbyPortraitActiveName = new Swift.Infra.NFlyweight.Text("LobbyPortraitActiveName", this);
        InventoryThumbnailTextureRef = new Swift.Infra.NFlyweight.CodeRef<Table.NFlyweight.NTexture.Texture.Flyweight>("InventoryThumbnailTextureRef", this);
        UserlistThumbnail = new Swift.Infra.NFlyweight.Text("UserlistThumbnail", this);
        CashWeaponType = new Swift.Infra.NFlyweight.CodeRef<Table.NFlyweight.NItem.WeaponType.Flyweight>("CashWeaponType", this);
        LobbyStatPercent = new LobbyStatPercentSub("LobbyStatPercent", this);
        ChatShowTime = new Swift.Infra.NFlyweight.Integer("ChatShowTime", this);
        Description = new Swift.Infra.NFlyweight.Text("Description", this);
        DetailDescription = new Swift.Infra.NFlyweight.Text("DetailDescription", this);
        UseWeapon = new Swift.Infra.NFlyweight.Text("UseWeapon", this);
        MaleBaseItem = new Swift.Infra.NFlyweight.Elements<BaseItemElement>("MaleBaseItem", this);
        FemaleBaseItem = new Swift.Infra.NFlyweight.Elements<BaseItemElement>("FemaleBaseItem", this);

        CheckWeaponType = new Swift.Infra.NFlyweight.CodeRef<Table.NFlyweight.NItem.WeaponType.Flyweight>("CheckWeaponType", this);
        // These three text columns get a default, so blank cells still load; the other text
        // columns have none.
        Description.SetDefault("준비중");
        DetailDescription.SetDefault("준비중");
        UseWeapon.SetDefault("준비중");
        // Only CheckWeaponType is marked nullable; CashWeaponType and InventoryThumbnailTextureRef
        // are not.
        CheckWeaponType.SetNullable();
      }

      public class LobbyStatPercentSub : Swift.Infra.NFlyweight.SubFlyweight {
        public Swift.Infra.NFlyweight.Integer Attack;
        public Swift.Infra.NFlyweight.Integer Defense;
        public Swift.Infra.NFlyweight.Integer Health;
        public Swift.Infra.NFlyweight.Integer Critical;

        public LobbyStatPercentSub(string name, Swift.Infra.NFlyweight.AFlyweight flyweight)
          : base(name, flyweight) {

          Attack = new Swift.Infra.NFlyweight.Integer("Attack", this);
          Defense = new Swift.Infra.NFlyweight.Integer("Defense", this);
          Health = new Swift.Infra.NFlyweight.Integer("Health", this);
          Critical = new Swift.Infra.NFlyweight.Integer("Critical", this);

          // Each of the four stats is bounded to 1..100 inclusive; for example 0 or 150 falls
          // outside the range.
          this.Attack.SetMin(1);
          this.Attack.SetMax(100);
          this.Defense.SetMin(1);
          this.Defense.SetMax(100);
          this.Health.SetMin(1);
          this.Health.SetMax(100);
          this.Critical.SetMin(1);
          this.Critical.SetMax(100);
        }
      }

      public class BaseItemElement : Swift.Infra.NFlyweight.AElement {
        public Swift.Infra.NFlyweight.Text Node;
        public Swift.Infra.NFlyweight.CodeRef<ClientLogic.Table.NFlyweight.NItem.Item.Flyweight> ItemCode;
        private ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item;

        public ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight Item {
          get {
            // A null lookup result is not cached, so a missing item code is searched again on
            // every read.
            if (item == null) {
              item = ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(ItemCode.Value);
            }
            return item;
          }
        }

        public BaseItemElement() {
          Node = new Swift.Infra.NFlyweight.Text("Node", this);
          // Bound to the column "Item", not "ItemCode".
          ItemCode = new Swift.Infra.NFlyweight.CodeRef<Table.NFlyweight.NItem.Item.Flyweight>("Item", this);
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

    public class Static : Swift.Infra.NFlyweight.Facade<Job.Flyweight> {
      static private Job.Static instance = new Job.Static();
      static public Job.Static Instance {
        get {
          return instance;
        }
      }

      public Static()
        : base(new Job.Extend()) {
        // Reading the logic Job facade's Instance here also forces that facade to exist before
        // this one finishes building.
        Container.Pair = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container;
      }
    }

  }
}
