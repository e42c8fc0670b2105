/*
 * Wires the game's data tables to their behavior objects. A single static method first stores a
 * handler object in a static event slot. It then passes freshly built strategy instances, one per
 * call, to register objects reached through each table's Static.Instance. The tables sit under two
 * roots, Logic.NTable and ClientLogic.Table. Nothing is returned, so the only effect is the state
 * left in those registers and in the event slot, and code that reads them sees these entries only
 * once Construct has run. Calls run strictly in the order written, and a call that throws stops
 * every registration after it.
 */
using UnityEngine;

namespace NGameProcess.NStatic
{
    /// <summary>
    /// Static holder with no fields of its own. All the state it touches belongs to the tables and
    /// to Logic.NEvent.Static, so it has nothing to reset or dispose, and its work takes effect
    /// only through Construct.
    /// </summary>
    public static class Facade
    {
		/// <summary>
		/// Straight-line code with no branches, loops or checks: each line builds one object with
		/// new and passes it on. GameOperate is set with plain assignment rather than combined with
		/// +=, and this happens before any registration. If a constructor or a Regist call throws,
		/// Construct exits at that line: registers above keep their entries and those further down
		/// receive none. Calling Construct twice repeats every call with new instances, and each
		/// Regist decides what a second entry means.
		/// </summary>
		public static void Construct ()
		{
			// event
			Logic.NEvent.Static.GameOperate = new NGameProcess.NStatic.NHandler.NSwift.GameOperate ();
            /////////////////////////////////////////////
            /// 초기 타입 세팅

            Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NBeautyShop.Body());
            // Body was registered just above, so with this line and the four below the BeautyShop
            // type register receives six strategies. Each line reads BeautyShop.Static.Instance
            // again, so all six land in one register only if Instance returns the same object on
            // every read.
            Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NBeautyShop.Ear());
            Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NBeautyShop.Face());
            Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NBeautyShop.Hair());
            Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NBeautyShop.HairColor());
            Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NBeautyShop.LensColor());

            // Seven dummy strategies follow, from Monster to MagicDebris. Names are written in
            // full because several simple names repeat across namespaces here. NDummyType.Pet and
            // the NItem.Pet further down are distinct classes, and importing both namespaces with
            // using directives would make a bare Pet ambiguous and stop the build.
            Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NDummyType.Monster());
            Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NDummyType.NPC());
            Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NDummyType.Pet());
            Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NDummyType.Servant());
            Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NDummyType.Stuff());
            Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NDummyType.Totem());
            Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NDummyType.MagicDebris());

            // Five ThemaDungeon strategies. Like BeautyShop and Dummy, this table's register
            // member is called TypeRegister, but here it is reached through
            // ThemaDungeon.Static.Instance rather than through either of those tables.
            Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NThemaDungeon.DailyDungeon());
            Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NThemaDungeon.NetPyramid());
            Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NThemaDungeon.MulungDojo());
            Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NThemaDungeon.QuestDungeon());
            Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NThemaDungeon.QuizDungeon());

            // The quest Task table has two registers. These five go to ActiveRegister, and the
            // seven after them go to ConditionRegister. The two sets come from sibling namespaces,
            // NQuest.NActive and NQuest.NCondition, so the namespace in each line shows which
            // register it belongs to.
            Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.ActiveRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NQuest.NActive.Talk());
            Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.ActiveRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NQuest.NActive.Remote());
            Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.ActiveRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NQuest.NActive.Self());
            Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.ActiveRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NQuest.NActive.AutoSelf());
            Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.ActiveRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NQuest.NActive.AutoTalk());

            // Seven quest conditions. NCondition.Level is a different class from the
            // NTransfer.Level registered a few lines below, although both are called Level. Only
            // the namespace in the full name tells them apart here.
            Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.ConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition.Level());
            Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.ConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition.PreQuest());
            Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.ConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition.IncompatibleQuest());
            Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.ConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition.World());
            Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.ConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition.Race());
            Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.ConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition.Class());
            Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.ConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition.Job());

            // Transfer keeps its conditions on a ConditionRegister, as Task does, but reaches it
            // through Logic.NTable.NFlyweight.NWorld.Transfer. Four strategies go in: Cash, Gold,
            // Level and Metho. The NSystemTutorial.NTransfer commands registered much later are
            // different classes and go to a different table.
            Logic.NTable.NFlyweight.NWorld.Transfer.Static.Instance.ConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NTransfer.Cash());
            Logic.NTable.NFlyweight.NWorld.Transfer.Static.Instance.ConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NTransfer.Gold());
            Logic.NTable.NFlyweight.NWorld.Transfer.Static.Instance.ConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NTransfer.Level());
            Logic.NTable.NFlyweight.NWorld.Transfer.Static.Instance.ConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NTransfer.Metho());

            // The table class here is itself named Buff, in ClientLogic.Table.NFlyweight.NBattle,
            // and so is the first strategy, in NStrategy.NBuff. Full names keep the two apart.
            // Three sort strategies are registered: Buff, CashBuff and Debuff.
            ClientLogic.Table.NFlyweight.NBattle.Buff.Static.Instance.SortRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NBuff.Buff());
            ClientLogic.Table.NFlyweight.NBattle.Buff.Static.Instance.SortRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NBuff.CashBuff());
            ClientLogic.Table.NFlyweight.NBattle.Buff.Static.Instance.SortRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NBuff.Debuff());

            // Six effect draw types, including one named None. None is also the simple name of
            // strategies for fail messages, tutorial commands, hit calculation, relative selection
            // and hit selection below. Each of those is a different class, and each register gets
            // only its own.
            ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NEffectDrawType.None());
            ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NEffectDrawType.Fall());
            ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NEffectDrawType.Land());
            ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NEffectDrawType.Spiral());
            ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NEffectDrawType.Tile());
            ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NEffectDrawType.LandHalf());

            // Twenty-four item strategies go into Item's TypeRegister, from Equip down to Box. The
            // same table also has a NewTypeRegister, which is filled right after with a second set
            // of twenty-four.
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.Equip());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.EquipCash());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.Etc());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.Megaphone());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.PackageItems());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.WeatherEffect());
            // Seventh of the twenty-four. This is NItem.Pet, a different class from the
            // NDummyType.Pet sent to the Dummy table, and only this one reaches Item's
            // TypeRegister.
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.Pet());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.PetEquip());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.PetFeed());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.Potion());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.Raw());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.Return());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.Vehicle());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.Warp());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.KarmaScissors());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.Teleport());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.RebirthFlame());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.BuffPotion());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.AutoHuntPotion());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.FeverBuffPotion());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.Ticket());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.SkillPotion());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.Elixir());
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NItem.Box());

            // Second pass over the same twenty-four item names in the same order, but these
            // classes come from NItemPopup.NStrategy and go to NewTypeRegister. Only this layout
            // ties the two lists together. Adding an item kind to one list does not add it to the
            // other, so a kind written in just one list gets an entry in just one register.
            ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.Equip ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.EquipCash ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.Etc ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.Megaphone ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.PackageItems ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.WeatherEffect ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.Pet ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.PetEquip ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.PetFeed ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.Potion ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.Raw ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.Return ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.Vehicle ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.Warp ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.KarmaScissors ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.Teleport ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.RebirthFlame ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.BuffPotion ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.AutoHuntPotion ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.FeverBuffPotion ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.Ticket ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.SkillPotion ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.Elixir ());
			ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.NewTypeRegister.Regist (new NGameProcess.NField.NFunction.NItemPopup.NStrategy.Box ());


			// Three option label strategies go to OptionLabel's TypeRegister: Integer, Percent and
			// StrangePercent. OptionLabel sits in the same NItem namespace as the Item table but
			// is a separate table with its own register.
			ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NOptionLabel.Integer());
            ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NOptionLabel.Percent());
            ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NOptionLabel.StrangePercent());

            // Five fail message output types go to FailType's OutputTypeRegister: Default, None,
            // Chat, System and Popup. Written in full, NFailMessage.System cannot be confused with
            // the System namespace.
            ClientLogic.Table.NFlyweight.NMessage.FailType.Static.Instance.OutputTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NFailMessage.Default());
            ClientLogic.Table.NFlyweight.NMessage.FailType.Static.Instance.OutputTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NFailMessage.None());
            ClientLogic.Table.NFlyweight.NMessage.FailType.Static.Instance.OutputTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NFailMessage.Chat());
            ClientLogic.Table.NFlyweight.NMessage.FailType.Static.Instance.OutputTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NFailMessage.System());
            ClientLogic.Table.NFlyweight.NMessage.FailType.Static.Instance.OutputTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NFailMessage.Popup());

            // DescriptionSet's TypeRegister gets the largest share of this method: eighty-one
            // calls, split by blank lines into six runs. This first run holds six Active
            // strategies: ConsumePet, CooltimeIndividualTimeLength, MovementDistance, NeedMana,
            // StateNeedMana and Target.
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.ActiveConsumePet());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.ActiveCooltimeIndividualTimeLength());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.ActiveMovementDistance());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.ActiveNeedMana());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.ActiveStateNeedMana());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.ActiveTarget());

			// Second run, with twenty Hit strategies. Names ending in Permill and Minimum come in
			// pairs for the same subject, such as AttackDamagePermill here and AttackDamageMinimum
			// at the end of this run. The two members of a pair are separate classes, and each
			// needs its own line.
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateAttackDamagePermill());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateAttackDamageType());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateBuffAttackBuffOption());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateBuffAttackBuffTimeLength());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateBuffAttackRatePercent());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateBuffOption());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateBuffResultFinishResultDamageMinimum());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateBuffResultFinishResultDamagePermill());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateBuffResultRepeatResultDamageMinimum());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateBuffResultRepeatResultDamagePermill());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateBuffTimeLength());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateHealHealth());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateRotationBuffOption());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateRotationBuffTimeLength());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateServantTimeLength());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateServantCount());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateTotemTimeLength());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitSelectMaxCount());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitSumCalculateAttackDamageMinimum());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateAttackDamageMinimum());

            // Third run, with twenty-three strategies: PassiveOption, three SecondJump entries,
            // the Shot and IndirectHit entries, four Teleport entries, SkillLevel and
            // UpgradePCLevel. Order within DescriptionSet follows neither the alphabet nor the
            // name prefix, so searching for a class name is the sure way to check whether it is
            // registered.
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.PassiveOption());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.SecondJumpMoveSpeed());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.SecondJumpNeedMana());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.SecondJumpRiseSpeed());
            // Shot and IndirectHit mirror each other. Each has AttackDamageMinimum,
            // AttackDamagePermill, AttackDamageType, BuffOption, BuffTimeLength and a Sum variant.
            // Shot also has MultiResultAttackDamageMinimum here, while its MultiResult Permill and
            // TargetCount entries are registered in the fifth run.
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.ShotHitCalculateAttackDamageMinimum());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.ShotHitCalculateAttackDamagePermill());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.ShotHitCalculateAttackDamageType());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.ShotHitCalculateBuffOption());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.ShotHitCalculateBuffTimeLength());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.ShotHitCalculateMultiResultAttackDamageMinimum());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.ShotHitSumCalculateAttackDamageMinimum());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.IndirectHitCalculateAttackDamageMinimum());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.IndirectHitCalculateAttackDamagePermill());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.IndirectHitCalculateAttackDamageType());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.IndirectHitCalculateBuffOption());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.IndirectHitCalculateBuffTimeLength());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.IndirectHitSumCalculateAttackDamageMinimum());
            // Four Teleport description strategies. They are separate from NItem.Teleport and from
            // the NSwitch Teleport_Upgrade conditions, which belong to other registers.
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.TeleportCooltimeIndividualTimeLength());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.TeleportHorizontalRectWidth());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.TeleportNeedMana());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.TeleportVerticalRectpHeight());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.SkillLevel());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.UpgradePCLevel());

            // Fourth run, with three entries named for descriptions and messages:
            // NormalDescription, UserDefineMessage and SkillDescription. They share
            // DescriptionSet's TypeRegister with the value strategies around them.
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NormalDescription());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.UserDefineMessage());
            ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist (new NGameProcess.NField.NFunction.NStrategy.NSkill.SkillDescription ());
			
			// Fifth run, with eleven entries: PassiveAttack and PassiveDodge strategies and the
			// two remaining ShotHitCalculateMultiResult ones. Counting the Minimum entry in the
			// third run, the MultiResult family is spread over two runs of DescriptionSet's list.
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.PassiveAttackHitCalculateDamagePermill());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist (new NGameProcess.NField.NFunction.NStrategy.NSkill.PassiveAttackHitCalculateDamageMinimum ());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.PassiveAttackRatePercent());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist (new NGameProcess.NField.NFunction.NStrategy.NSkill.PassiveAttackMaxUseCount ());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.PassiveAttackUseTimeLength());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.PassiveDodgeBuffOption());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.PassiveDodgeBuffTimeLength());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist (new NGameProcess.NField.NFunction.NStrategy.NSkill.ShotHitCalculateMultiResultAttackDamagePermill ());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist (new NGameProcess.NField.NFunction.NStrategy.NSkill.ShotHitCalculateMultiResultTargetCount ());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist (new NGameProcess.NField.NFunction.NStrategy.NSkill.PassiveDodgeHitCalculateDamageMinimum ());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist (new NGameProcess.NField.NFunction.NStrategy.NSkill.PassiveDodgeHitCalculateDamagePermill ());
			
			// Sixth and last DescriptionSet run, with eighteen entries. Its calls bring the total
			// to eighty-one: 6 + 20 + 23 + 3 + 11 + 18 = 81. It begins with totem and buff-attack
			// damage pairs and the three BuffImmortal values.
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist (new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateTotemBuffAttackDamageMinimum ());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist (new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateTotemBuffAttackDamagePermill ());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist (new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateBuffAttackBuffAttackDamageMinimum ());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist (new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateBuffAttackBuffAttackDamagePermill ());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist (new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateBuffImmortalTimeLength ());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateBuffImmortalRecoveryHealthPercent());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateBuffImmortalRecoveryManaPercent());
			// ActiveDecreaseCooltimeTimeLength is an Active strategy, yet it sits here rather than
			// in the first run, so position in the list does not follow the name prefix.
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.ActiveDecreaseCooltimeTimeLength());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateShotLinkCount());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateConsumeServantHealthPercent());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateServantDummyMasterPassiveAttackRatePercent());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateServantDummyMasterCopyDamageRatePercent());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.PassiveUseSkillHitCalculateDamageMinimum());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.PassiveUseSkillHitCalculateDamagePermill());
			// HitCalculateHealMana matches by name the HitCalculateHealHealth in the second run.
			// The three RemoveBuffExchange entries after it end DescriptionSet's list.
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateHealMana ());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateRemoveBuffExchangeStackCount ());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateRemoveBuffExchangeBuffTimeLength ());
			ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.HitCalculateRemoveBuffExchangeBuffOption());

            // World's WorldChangeRegister takes three strategies: Normal, Elite and EliteStart.
            // After it come the tutorial commands, whose first entry, NSystemTutorial.None, is
            // registered on its own above the shop group.
            ClientLogic.Table.NFlyweight.NWorld.World.Static.Instance.WorldChangeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NWorldChange.Normal());
            ClientLogic.Table.NFlyweight.NWorld.World.Static.Instance.WorldChangeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NWorldChange.Elite());
            ClientLogic.Table.NFlyweight.NWorld.World.Static.Instance.WorldChangeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NWorldChange.EliteStart());


			/////////////////////////////////////////////
			/// 튜토리얼 Command

			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.None());

			// shop
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop.OpenTempShop());
			// SystemTutorialPage's CommandRegister receives forty-five commands, grouped under
			// short comments. The groups are None (1), shop (7), worldMap (8), autoPlay (3),
			// goldleaf (2), transfer (4), menu (2), guild (6), friend (6), mail (2), pet (2) and
			// feverBuff (2). That gives 1 + 7 + 8 + 3 + 2 + 4 + 2 + 6 + 6 + 2 + 2 + 2 = 45. In the
			// shop group, OpenTempShop comes first and ClearTempShop last, with open and close
			// pairs for the buy and sell popups between them.
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop.OpenBuyInfo());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop.OpenBuyPopup());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop.CloseBuyPopup());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop.OpenSellPopup());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop.CloseSellPopup());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop.ClearTempShop());

			// worldMap
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NWorldMap.OpenTempMap());
			// OpenTempMap starts and ClearTempMap ends the world map group, as OpenTempShop and
			// ClearTempShop do for the shop. Between them come two tab changes, a friend select
			// and clear, and a channel open and close, each its own class.
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NWorldMap.ChangeWorldTab());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NWorldMap.ChangeRoadTab());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NWorldMap.SelectFriend());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NWorldMap.ClearFriend());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NWorldMap.OpenChannel());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NWorldMap.CloseChannel());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NWorldMap.ClearTempMap());

			// autoPlay
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NAutoPlay.FakeStart());
			// AutoPlay has three commands: FakeStart, FakeEnd and FakeClear. The later groups use
			// a two-command StartFake and ClearFake pattern instead.
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NAutoPlay.FakeEnd());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NAutoPlay.FakeClear());

			// goldleaf shop 
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NGoldLeaf.StartFake());
			// GoldLeaf's ClearFake follows its StartFake. The other StartFake and ClearFake pairs,
			// for transfer, quest menu, guild, friend and mail, live in their own namespaces, so
			// each StartFake is a distinct class even though the simple name repeats.
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NGoldLeaf.ClearFake());

			// transfer
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NTransfer.StartFake());
			// Transfer tutorial commands: StartFake and ClearFake, plus a popup open and close.
			// NSystemTutorial.NTransfer has no type link to NStrategy.NTransfer, whose four
			// conditions went to the Transfer table earlier.
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NTransfer.ClearFake());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NTransfer.OpenPopup());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NTransfer.ClosePopup());

			// menu fake
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NQuestMenu.StartFake());
			// The menu fake group uses NQuestMenu, and its two commands are again a StartFake and
			// ClearFake pair.
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NQuestMenu.ClearFake());

			// guild fake
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NGuildMenu.StartFake());
			// Guild has six commands: its fake pair, then open and close pairs for the search
			// popup and the create popup.
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NGuildMenu.ClearFake());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NGuildMenu.OpenSearchPopup());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NGuildMenu.CloseSearchPopup());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NGuildMenu.OpenCreatePopup());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NGuildMenu.CloseCreatePopup());

			// friend
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NFriend.StartFake());
			// Friend commands: the fake pair, two tab selections (friend, party) and two item
			// selections (info, friend). NFriend.SelectFriendTab is unrelated to the
			// NWorldMap.SelectFriend registered above.
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NFriend.ClearFake());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NFriend.SelectFriendTab());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NFriend.SelectPartyTab());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NFriend.SelectInfoItem());
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NFriend.SelectFriendItem());

			// mail
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NMail.StartFake());
			// Mail registers only its fake pair.
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NMail.ClearFake());

			// pet
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NPet.ShowBag());
			// Pet's two commands are ShowBag and HideBag, and this group has no fake pair.
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NPet.HideBag());

			// feverBuff
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist (new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NFeverBuff.HideFerveBuffInfo());
			// FeverBuff is registered hide first, then show. These two lines end the forty-five
			// tutorial commands.
			ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Static.Instance.CommandRegister.Regist (new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NFeverBuff.ShowFerveBuffInfo());


			// The Result table under Logic.NTable.NFlyweight.NBattle.NResult now gets four
			// registers filled in turn. CalculateTypeRegister takes ten strategies from
			// NSkillPreProcess.NHit.NCalculater, from None to AttackAndHeal.
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.CalculateTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater.None());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.CalculateTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater.Shot());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.CalculateTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater.Indirect());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.CalculateTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater.Attack());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.CalculateTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater.SkipActivator());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.CalculateTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater.Charge());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.CalculateTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater.ChargeAttack());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.CalculateTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater.WaveShot());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.CalculateTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater.HitStayAir());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.CalculateTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater.AttackAndHeal());

			// RelativeRegister takes six NRelative strategies: None, Enemy, Friend, All,
			// FriendNotMe and BossMonster. NRelative sits one level below the NSelecter classes
			// sent to SelectTypeRegister, so NRelative.None and NSelecter.None are separate
			// classes in separate registers.
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.RelativeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative.None());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.RelativeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative.Enemy());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.RelativeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative.Friend());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.RelativeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative.All());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.RelativeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative.FriendNotMe());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.RelativeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative.BossMonster());

			// SelectAreaRegister takes the four NArea shapes: RectBack, RectFront, RectFull and
			// Triangle.
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.SelectAreaRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.RectBack());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.SelectAreaRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.RectFront());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.SelectAreaRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.RectFull());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.SelectAreaRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.Triangle());

			// SelectTypeRegister takes twelve selectors declared directly in NSelecter. The last
			// two lines put a space before the parentheses, which is layout only, since C# reads
			// Regist (x) and Regist(x) the same way.
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.SelectTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.HitedActor());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.SelectTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.None());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.SelectTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.Self());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.SelectTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.SelfArea());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.SelectTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.TargetActor());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.SelectTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.TargetArea());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.SelectTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.TargetAreaSkipTarget());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.SelectTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.TargetAreaActor());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.SelectTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.SelfWaveForm());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.SelectTypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.TargetWaveForm());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.SelectTypeRegister.Regist (new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.ChargedSelfArea ());
			Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.SelectTypeRegister.Regist (new NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.HitedActorAndRelative ());



			// Switch conditions go through NSubFlyweight.Static.Instance itself rather than
			// through a table under NFlyweight. Thirty-five conditions are registered, all from
			// NStrategy.NSkill.NSwitch. That is the largest single list after DescriptionSet's
			// eighty-one and the tutorial's forty-five.
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.PolingMoon());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.RisingSun());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.Ground());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.Air());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.AdrenalineBoost());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.AutoHunt());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.BeyondLink1());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.BeyondLink2());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.BeyondLink3());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.CheckLinkSkill());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.SmashSwingLink());
			// Three KeyDown conditions, for left, right and both. KeyDownDown and KeyDownUp come
			// later, after the Teleport_Upgrade run, so the key conditions are not together.
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.KeyDownLeft());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.KeyDownRight());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.KeyDownLeftRight());
			// Five numbered Teleport_Upgrade conditions, each its own class. Nothing loops over
			// the numbers, so a sixth level would need a new class and a new line here.
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.Teleport_Upgrade1());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.Teleport_Upgrade2());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.Teleport_Upgrade3());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.Teleport_Upgrade4());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.Teleport_Upgrade5());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.KeyDownDown());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.KeyDownUp());
			// Ten numbered StaggeringStrikes conditions, registered from 1 to 10 in order, again
			// one class per number.
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.StaggeringStrikes1());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.StaggeringStrikes2());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.StaggeringStrikes3());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.StaggeringStrikes4());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.StaggeringStrikes5());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.StaggeringStrikes6());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.StaggeringStrikes7());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.StaggeringStrikes8());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.StaggeringStrikes9());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.StaggeringStrikes10());
			// The last four switch conditions are BooleanOption, ServantBooleanOption,
			// ServantCheckIngSkill and ServantCheckNotUseSkill, which complete the thirty-five.
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.BooleanOption());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.ServantBooleanOption());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.ServantCheckIngSkill());
			Logic.NTable.NSubFlyweight.Static.Instance.SwitchConditionRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.ServantCheckNotUseSkill());

			// The Duty Festival table's TypeRegister takes two strategies: Common and Difference.
			Logic.NTable.NFlyweight.NDuty.Festival.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NDutyFestival.Common());
			Logic.NTable.NFlyweight.NDuty.Festival.Static.Instance.TypeRegister.Regist(new NGameProcess.NField.NFunction.NStrategy.NDutyFestival.Difference());

			// These are the only registered strategies taken from NGameProcess.NStatic.NFunction,
			// the namespace beside this Facade; the others come from
			// NGameProcess.NField.NFunction. Ten go to the UI CombinedPackage table, from FirstBuy
			// to MonthlyBattle, including several LevelReward variants besides LimitedLevelReward.
			ClientLogic.Table.NFlyweight.NUI.CombinedPackage.Static.Instance.TypeRegister.Regist(new NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage.FirstBuy());
			ClientLogic.Table.NFlyweight.NUI.CombinedPackage.Static.Instance.TypeRegister.Regist(new NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage.Monthly());
			ClientLogic.Table.NFlyweight.NUI.CombinedPackage.Static.Instance.TypeRegister.Regist(new NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage.MonthlyCharge());
			ClientLogic.Table.NFlyweight.NUI.CombinedPackage.Static.Instance.TypeRegister.Regist(new NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage.LevelReward());
            ClientLogic.Table.NFlyweight.NUI.CombinedPackage.Static.Instance.TypeRegister.Regist(new NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage.LimitedLevelReward());
            ClientLogic.Table.NFlyweight.NUI.CombinedPackage.Static.Instance.TypeRegister.Regist(new NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage.LevelRewardNew());
			ClientLogic.Table.NFlyweight.NUI.CombinedPackage.Static.Instance.TypeRegister.Regist(new NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage.LevelRewardNew_20170831());
			ClientLogic.Table.NFlyweight.NUI.CombinedPackage.Static.Instance.TypeRegister.Regist(new NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage.LevelRewardHigh());
			ClientLogic.Table.NFlyweight.NUI.CombinedPackage.Static.Instance.TypeRegister.Regist(new NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage.RoyalStyle());
			ClientLogic.Table.NFlyweight.NUI.CombinedPackage.Static.Instance.TypeRegister.Regist(new NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage.MonthlyBattle());
            

			// The store section takes strategies from NField.NFunction.NStore.NStrategy and fills
			// five registers on three tables. Store has StoreTypeRegister and
			// TitleCostTypeRegister, Catalog has CatalogTypeRegister and FakeUITypeRegister, and
			// ProductList has BuyTypeRegister. StoreTypeRegister takes two: CristalStore and
			// ProductListStore.
			Logic.NTable.NFlyweight.NStore.Store.Static.Instance.StoreTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NStoreType.CristalStore());
			Logic.NTable.NFlyweight.NStore.Store.Static.Instance.StoreTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NStoreType.ProductListStore());
			// TitleCostTypeRegister takes six NTitleMoneyType strategies. Metho, EventCoin and
			// GoldapplePiece also exist as NBuyType classes at the end, but the pairs share only
			// simple names, so a currency added to one register is not added to the other.
			Logic.NTable.NFlyweight.NStore.Store.Static.Instance.TitleCostTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NTitleMoneyType.Metho());
			Logic.NTable.NFlyweight.NStore.Store.Static.Instance.TitleCostTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NTitleMoneyType.Goldleaf());
			Logic.NTable.NFlyweight.NStore.Store.Static.Instance.TitleCostTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NTitleMoneyType.MulungCoin());
			Logic.NTable.NFlyweight.NStore.Store.Static.Instance.TitleCostTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NTitleMoneyType.EventCoin());
            Logic.NTable.NFlyweight.NStore.Store.Static.Instance.TitleCostTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NTitleMoneyType.Cristal());
            Logic.NTable.NFlyweight.NStore.Store.Static.Instance.TitleCostTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NTitleMoneyType.GoldapplePiece());

			// Catalog's CatalogTypeRegister takes five catalog types: FakeUI, MapMove, MainBanner,
			// Preview and Product.
			Logic.NTable.NFlyweight.NStore.Catalog.Static.Instance.CatalogTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType.FakeUI());
			Logic.NTable.NFlyweight.NStore.Catalog.Static.Instance.CatalogTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType.MapMove());
			Logic.NTable.NFlyweight.NStore.Catalog.Static.Instance.CatalogTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType.MainBanner());
			Logic.NTable.NFlyweight.NStore.Catalog.Static.Instance.CatalogTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType.Preview());
			Logic.NTable.NFlyweight.NStore.Catalog.Static.Instance.CatalogTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType.Product());


			// FakeUITypeRegister is a second register on the same Catalog table and takes two
			// strategies, CristalPuchase and EquipGacha. The FakeUI catalog type above and these
			// two are reached through one Catalog.Static.Instance but kept in separate registers.
			Logic.NTable.NFlyweight.NStore.Catalog.Static.Instance.FakeUITypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NFakeUIType.CristalPuchase());
			Logic.NTable.NFlyweight.NStore.Catalog.Static.Instance.FakeUITypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NFakeUIType.EquipGacha());

			// ProductList's BuyTypeRegister takes the last six strategies of Construct: Metho,
			// Cash, GoldLeaf, EventCoin, Mureung and GoldapplePiece. NBuyType.Cash is a different
			// class from NTransfer.Cash, which went to the Transfer condition register.
			Logic.NTable.NFlyweight.NStore.ProductList.Static.Instance.BuyTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.Metho());
			Logic.NTable.NFlyweight.NStore.ProductList.Static.Instance.BuyTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.Cash());
			Logic.NTable.NFlyweight.NStore.ProductList.Static.Instance.BuyTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.GoldLeaf());
			Logic.NTable.NFlyweight.NStore.ProductList.Static.Instance.BuyTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.EventCoin());
			Logic.NTable.NFlyweight.NStore.ProductList.Static.Instance.BuyTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.Mureung());
			Logic.NTable.NFlyweight.NStore.ProductList.Static.Instance.BuyTypeRegister.Regist(new NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.GoldapplePiece());
		}
    }
}
