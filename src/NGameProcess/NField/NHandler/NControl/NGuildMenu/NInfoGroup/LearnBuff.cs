/*
 * Handles the learn button for the guild buff in focus. OnUp picks the row to learn: the next
 * level of a buff the guild owns, or the icon's own row if the guild does not own it; an owned
 * buff with no next level does nothing. A bool in Temp.Key decides whether to send QA_LearnBuff at
 * once or open GuildSimplePopup with the chosen row stored on it. LoadCompleteGuildSimplePopup
 * reads that row back to fill the buy-buff view's icon, name, ability text and price, and to set
 * the confirm and cancel handlers.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using System;
using Swift.Infra;
using UIBase.NComponent;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
  public class LearnBuff : IHandler
  {
    public void OnDown()
    {
    }

    public void OnLongDown()
    {
    }

    public void OnHover()
    {
    }

    public void OnUp()
    {
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
      NGameObject.NControl.GuildMenu control = field.GuildMenu.Control;
      // FocusBuffIndex is one-based here: a value of 1 reads IconList[0].
      NGameObject.NControl.NGuildMenu.BuffIcon buffIcon = control.InfoGroup.IconList[control.InfoGroup.FocusBuffIndex - 1];
      // Temp.Key must hold a boxed bool at this point, or the cast throws. True routes to the
      // confirmation popup.
      bool confirmFirst = (bool) UIBase.NComponent.Static.Instance.Temp.Key;
      Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
      Logic.NFeature.Guild.GuildBuff guildBuff;
      Logic.NTable.NFlyweight.NGuild.Buff.Flyweight flyweight;
      // BuffTree is keyed by buff index; an entry means the guild already owns that buff, so the
      // next level is the one to learn.
      if (guild.BuffTree.TryGetValue((int) buffIcon.flyweight.Index.Value, out guildBuff))
      {
        // An owned buff with no next level is already at its top level, so the tap does nothing.
        if (guildBuff.guildBuff.nextFlyweight == null)
          return;
        flyweight = guildBuff.guildBuff.nextFlyweight;
      }
      else
        flyweight = buffIcon.flyweight;
      if (!confirmFirst)
      {
        Logic.NPerform.NGame.NGuild.QA_LearnBuff.Send(false, flyweight.Index.Value);
      }
      else
      {
        // If a GuildSimplePopup already exists, no second one is opened and the chosen row is not
        // stored.
        if (field.GuildSimplePopup != null)
          return;
        field.GuildSimplePopup = Loader<NGameObject.NObject.NField.NControl.GuildSimplePopup>.Load(new Loader<NGameObject.NObject.NField.NControl.GuildSimplePopup>.LoadSuccess(LearnBuff.LoadCompleteGuildSimplePopup));
        // The callback reads the row from field.GuildSimplePopup.flyweight, so it is stored on the
        // same object that Load returned.
        field.GuildSimplePopup.flyweight = flyweight;
      }
    }

    /// <summary>
    /// Static callback: every value comes from the row stored on field.GuildSimplePopup, not from
    /// the handler.
    /// </summary>
    public static void LoadCompleteGuildSimplePopup(NGameObject.NObject.NField.NControl.GuildSimplePopup objectControl)
    {
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
      field.GuildSimplePopup.Control.Enable(true);
      // Switches the shared simple popup to its buy-buff layout before its BuyBuffSkill parts are
      // filled.
      objectControl.Control.ChangeType(NGameObject.NControl.GuildSimplePopup.eType.BuyBuffSkill);
      objectControl.Control.BuyBuffSkill.IconSprite.spriteName = field.GuildSimplePopup.flyweight.IconName.Value;
      // The skill name is looked up in the language table by the row's Language code.
      string skillName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(field.GuildSimplePopup.flyweight.Language.Value);
      objectControl.Control.BuyBuffSkill.TextSkillName.SetText("[5e1b00]" + skillName, false);
      // Each of these strings is a language code for one ability line; an empty string means the
      // row has no such line.
      string dropMoney = field.GuildSimplePopup.flyweight.DropMoney.Value;
      string experience = field.GuildSimplePopup.flyweight.Experience.Value;
      string increasePermill = field.GuildSimplePopup.flyweight.DamageIncreasePermill.Value;
      string speedPermill = field.GuildSimplePopup.flyweight.SpeedPerMill.Value;
      string shopIncreasement = field.GuildSimplePopup.flyweight.ShopIncreasement.Value;
      string guildIncreasement = field.GuildSimplePopup.flyweight.GuildIncrease.Value;
      string color = "[888888]";
      // The four combat ability lines need the battle buff row referenced by guildBuff.Code. When
      // Code is null they are all skipped, but the shop and guild lines below are still handled.
      Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.Buff.Flyweight> code = field.GuildSimplePopup.flyweight.guildBuff.Code;
      if (code != null)
      {
        string code1 = code.Value;
        // The battle buff row is found by its code string and passed, with an option type, to
        // GuildBuff so the value text can be added after the label.
        Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight binaryFlyweight = Logic.NTable.NFlyweight.NBattle.Buff.Static.Instance.BinaryContainer.SearchCode(code1);
        ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight binaryFlyweight1;
        if (!dropMoney.Equals(string.Empty))
        {
          binaryFlyweight1 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(dropMoney);
          // Drop money and experience use the integer option reader; damage and speed below use
          // the permill reader.
          string integerAblity = GuildBuff.GetIntegerAbility(binaryFlyweight, Logic.NTable.NSubFlyweight.Option.Type.EInteger.DropMoney);
          objectControl.Control.BuyBuffSkill.TextAbility.SetText(color + binaryFlyweight1.Msg.Value + integerAblity, false);
        }
        if (!experience.Equals(string.Empty))
        {
          binaryFlyweight1 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(experience);
          string integerAblity = GuildBuff.GetIntegerAbility(binaryFlyweight, Logic.NTable.NSubFlyweight.Option.Type.EInteger.Experience);
          objectControl.Control.BuyBuffSkill.TextAbility.SetText(color + binaryFlyweight1.Msg.Value + integerAblity, false);
        }
        if (!increasePermill.Equals(string.Empty))
        {
          binaryFlyweight1 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(increasePermill);
          string permilAbility = GuildBuff.GetPermilAbility(binaryFlyweight, Logic.NTable.NSubFlyweight.Option.Type.EPermill.DamageIncreasePermill);
          objectControl.Control.BuyBuffSkill.TextAbility.SetText(color + binaryFlyweight1.Msg.Value + permilAbility, false);
        }
        if (!speedPermill.Equals(string.Empty))
        {
          binaryFlyweight1 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(speedPermill);
          string permilAbility = GuildBuff.GetPermilAbility(binaryFlyweight, Logic.NTable.NSubFlyweight.Option.Type.EPermill.SpeedPermill);
          objectControl.Control.BuyBuffSkill.TextAbility.SetText(color + binaryFlyweight1.Msg.Value + permilAbility, false);
        }
      }
      if (!shopIncreasement.Equals(string.Empty))
      {
        ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight binaryFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(shopIncreasement);
        int num = 0;
        // The shop value is ShopDiscountPercent only while guildPassive is enabled, otherwise 0.
        // For example, a value of 10 shows the label followed by "10%".
        if (field.GuildSimplePopup.flyweight.guildPassive.Enable.Value)
          num = field.GuildSimplePopup.flyweight.guildPassive.ShopDiscountPercent.Value;
        objectControl.Control.BuyBuffSkill.TextAbility.SetText(color + binaryFlyweight.Msg.Value + (object) num + "%", false);
      }
      if (!guildIncreasement.Equals(string.Empty))
      {
        ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight binaryFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(guildIncreasement);
        int num = 0;
        if (field.GuildSimplePopup.flyweight.guildPassive.Enable.Value)
          num = field.GuildSimplePopup.flyweight.guildPassive.IncreaseGuildMember.Value;
        // The guild-increase message is used as a format string; IncreaseGuildMember, or 0 when
        // the passive is disabled, fills its first placeholder.
        string str2 = string.Format(binaryFlyweight.Msg.Value, (object) num);
        objectControl.Control.BuyBuffSkill.TextAbility.SetText(color + str2, false);
      }
      // The crystal price is widened to long for SetText.
      objectControl.Control.BuyBuffSkill.TextPrice.SetText((long) field.GuildSimplePopup.flyweight.Crystal.Value, false);
      objectControl.Control.BuyBuffSkill.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NGuildSimplePopup.BuyBuffCancle();
      objectControl.Control.BuyBuffSkill.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NGuildSimplePopup.BuyBuffConfirm();
      int buffIndex = field.GuildSimplePopup.flyweight.Index.Value;
      // The buff index is boxed as the confirm button's return key, so the confirm handler gets
      // the index and not the row.
      objectControl.Control.BuyBuffSkill.BtnConfirm.SetReturnKey((object) buffIndex);
    }
  }
}
