/*
 * Builds one object that, when constructed, reads the Static.Instance singleton of each client
 * table type in a fixed order and keeps the references in a private list. The reads matter for
 * their side effect: touching Instance runs each table type's static setup. For the two facades
 * whose code is shown here, AutoPlay and BuffDelegate, this means the singleton and its Extend
 * hooks object exist once a Construct has been made. The list is filled only in the constructor,
 * and no code in this class reads it.
 */
namespace ClientLogic.Table
{
    /// <summary>
    /// Has no public members, so its only effect comes from being constructed. Each new Construct
    /// repeats all the Instance reads and builds a fresh list.
    /// </summary>
    class Construct
    {
	/// <summary>
	/// Holds entries as object because the table facades have unrelated generic types, such as
	/// AutoPlay.Static being a Facade&lt;AutoPlay.Flyweight&gt; and BuffDelegate.Static a
	/// Facade&lt;BuffDelegate.Flyweight&gt;. No narrower element type fits them all, and entries
	/// stay in the order they were added.
	/// </summary>
	System.Collections.Generic.List<object> list = new System.Collections.Generic.List<object>();
	/// <summary>
	/// Runs the reads one after another. If any table type's static initialization or Instance
	/// getter throws, the exception leaves this constructor and the types listed after it are not
	/// touched.
	/// </summary>
	public Construct() {
	    // Reading starts with the NBattle tables. Each line follows the same pattern of a
	    // namespace-qualified type followed by .Static.Instance, so adding a table means adding
	    // one such line.
	    list.Add(ClientLogic.Table.NFlyweight.NBattle.Buff.Static.Instance);
	    // For BuffDelegate this read is what creates the facade, because its Instance getter
	    // builds the singleton on first access instead of in a field initializer.
	    list.Add(ClientLogic.Table.NFlyweight.NBattle.BuffDelegate.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NBattle.NSkill.Activator.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NBeautyShop.BeautyShop.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NBeautyShop.NpcTalk.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NCharacter.Class.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NCharacter.Jump.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NCharacter.Job.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NCharacter.VisualSlot.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NCharacter.Facial.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NCharacter.LevelCap.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NCharacter.Race.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NChronicle.EventDutyIcon.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NChronicle.GameCenterAchivement.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NCustomize.CustomizeSet.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NCustomize.Body.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NCustomize.Cloth.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NCustomize.Ear.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NCustomize.Face.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NCustomize.Hair.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NCustomize.HairColor.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NCustomize.LensColor.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NDummy.Dummy.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NDummy.Frame.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NGuild.Mark.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NEffect.ScreenFx.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NItem.Parts.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NItem.WeaponType.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NItem.SortOrder.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NItem.PartsSet.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NItem.Grade.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NItem.SetEffect.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NMessage.EliteDungeonTip.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NMessage.Chitchat.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NMessage.FailType.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NMessage.PetTalk.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NMessage.MessageType.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NMiniDungeon.PlayTime.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NServerName.ServerName.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NSound.Sound.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NWorld.Elite.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NWorld.Expedition.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NWorld.Transfer.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NWorld.Warp.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NWorld.World.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NWorld.WorldGroup.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NWorld.WorldGroupSet.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NVehicle.Vehicle.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NItem.CharacterEffect.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NItem.DamageSkin.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NColor.Color.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NMail.Mail.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NUI.UI.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NUI.Icon.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NUI.HotTimeUI.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NUI.CombinedPackage.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NTexture.Texture.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NTag.Tag.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NNameTag.NameTag.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NChatBalloon.ChatBalloon.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NShop.CashPurchase.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NShop.ShopList.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NSlang.ChattingSlnag.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NSlang.NicknameSlang.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NFloatNotice.FloatNotice.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NLoadingTip.LoadingTip.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NTutorial.SystemTutorial.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NRandomBox.RateInfo.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NRandomBox.RandomBox.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NRandomBox.Gacha.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NUpgrade.ToadHammerDesc.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NItemLayer.ImgData.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NItemLayer.Animation.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NItemLayer.ImgDataExtra.Static.Instance);
	    list.Add(ClientLogic.Table.NFlyweight.NItemLayer.ItemLayer.Static.Instance);
	    // The only entry taken from the NXml namespace rather than NFlyweight, though it is still
	    // read through a Static.Instance property like the others.
	    list.Add(ClientLogic.Table.NXml.Quest.Static.Instance);
	    // AutoPlay's singleton is created by its static field initializer, so this read triggers
	    // type initialization and then returns the facade already built.
	    list.Add(ClientLogic.Table.NFlyweight.NAutoPlay.AutoPlay.Static.Instance);
	    // SkillUITip is in the NBattle namespace yet is read last, after AutoPlay, instead of with
	    // the battle tables at the top. Its list position therefore does not follow the namespace
	    // grouping.
	    list.Add(ClientLogic.Table.NFlyweight.NBattle.SkillUITip.Static.Instance);
	}
    }
}
