/*
 * Builds and tears down the character stat window and fills it from the logged-in user's battler
 * data. Open starts an asynchronous UI load and stores the handle in field.Stat. The load callback
 * wires the buttons and writes name, level, combat, HP/MP and the base attack/defense texts.
 * WriteOption then fills the first stat list item section by section, after which the callback
 * attaches a character model and starts a thumbnail texture load. Close destroys that model,
 * unloads the texture and the UI, and clears field.Stat so Open can run again.
 */
namespace NGameProcess.NField.NFunction {
	using NGameObject;
	using Swift;
	using Swift.Infra;
	using Swift.Infra.Basis;
	using Swift.Infra.NFlyweight;
	using UIBase;
	using UIBase.NComponent;
	using UnityEngine;
	using NGameObject.NControl.NStat;
	using NGameObject.NControl.NStat.NProperty;
	using NBase.NProcess;
	using ClientLogic.Table.NFlyweight.NLanguage;
	using Logic.NFeature;
	using Logic.NFeature.NProperty.NBattler;
	using BattlerUser = Logic.NFeature.NProperty.NBattler.User;
	using EBoolean = Logic.NTable.NSubFlyweight.Option.Type.EBoolean;
	using EInteger = Logic.NTable.NSubFlyweight.Option.Type.EInteger;
	using EPercent = Logic.NTable.NSubFlyweight.Option.Type.EPercent;
	using EPermill = Logic.NTable.NSubFlyweight.Option.Type.EPermill;

	public static class Stat {
		/// <summary>
		/// Opening twice does nothing: while field.Stat is set, the window counts as already open
		/// or loading.
		/// </summary>
		public static void Open() {
			NGameObject.NObject.Field field = global::NGameObject.NObject.Static.Instance.Field;
			if (null != field.Stat) {
				return;
			}

			// Runs before the load starts, so it happens ahead of every read of battler values in
			// the load callback.
			Logic.Static.Entity.User.Property.Battler.OnChanged();

			// LoadComplete asserts that it receives the object stored here, so this assignment has
			// to be in place by the time the callback runs.
			field.Stat = global::NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Stat>.Load(LoadComplete);
		}

		/// <summary>
		/// Expects the window stored by Open, since field.Stat is read directly. The model and
		/// texture are released before the UI object is unloaded, while field.Stat.Control can
		/// still be reached.
		/// </summary>
		public static void Close() {
			NGameObject.NObject.Field field = global::NGameObject.NObject.Static.Instance.Field;

			// The creature exists only once LoadComplete has attached the character model.
			if (null != field.Stat.Creature) {
				UnityEngine.Object.Destroy(field.Stat.Creature.GameObject);
			}

			// Releases the thumbnail requested by LoadComplete and clears the reference on the
			// control.
			CUITexture texture = field.Stat.Control.Texture;
			if (null != texture) {
				NBase.NObject.Resource.Texture resource = texture.Resource;
				NBase.NProcess.NPerform.Resource.Unload(texture.Resource);
				texture.Resource = null;
			}

			// Clearing field.Stat after unloading lets the guard in Open pass again.
			global::NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Stat>.Unload(field.Stat);
			field.Stat = null;
		}

		/// <summary>
		/// Initialises the control, attaches the swap and close handlers and enables it. It then
		/// writes every value from the current user state in one pass.
		/// </summary>
		private static void LoadComplete(NGameObject.NObject.NField.NControl.Stat objectControl) {
			NGameObject.NObject.Field field = global::NGameObject.NObject.Static.Instance.Field;
			Trace.Assert(objectControl == field.Stat);

			field.Stat.Control.Init();

			field.Stat.Control.SwapButton.Handler = new NGameProcess.NField.NHandler.NControl.NStat.SwapButton();
			field.Stat.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NStat.CloseButton();

			field.Stat.Control.Enable(true);

			ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight jobFlyweight = Logic.Static.Entity.User.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
			string jobName = Language.Static.Instance.GetMessage(jobFlyweight.JobName.Value);
			field.Stat.Control.ClassName.SetText(jobName, false);

			string name = Logic.Static.Entity.User.Property.Player.CharName;
			// A player without a character name is shown as the job name followed by the handle in
			// parentheses; job X and handle Y give "X (Y)".
			if (name.Equals(string.Empty)) {
				name = jobName + " (" + Logic.Static.Entity.User.Handle + ")";
			}
			field.Stat.Control.NameDouble.SetText(name, false);
			field.Stat.Control.LevelDouble.SetText(Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value.ToString(), false);

			field.Stat.Control.Combat.SetText(NGameProcess.NStatic.NFunction.Combat.GetCombat().ToString(), false);

			// HP, MP
			{
				float health = Logic.Static.Entity.User.Property.Actor.Health64;
				float maxHealth = Logic.Static.Entity.User.Property.Battler.Result.MaxHealth64;
				// Ratio for the slider: 750 of 1000 HP gives 0.75. The division is in float, so a
				// zero maximum gives Infinity or NaN rather than an exception.
				float hpAmount = health / maxHealth;
				field.Stat.Control.HPSlider.SetValue(hpAmount);
				// Current and maximum are joined by the slash sign constant.
				field.Stat.Control.HP.SetText(health + ReferenceCollection.Value.SIGN_SLASH + maxHealth, false);

				float mana = Logic.Static.Entity.User.Property.Actor.Mana;
				float maxMana = Logic.Static.Entity.User.Property.Battler.Result.MaxMana;
				float mpAmount = mana / maxMana;
				field.Stat.Control.MPSlider.SetValue(mpAmount);
				field.Stat.Control.MP.SetText(mana + ReferenceCollection.Value.SIGN_SLASH + maxMana, false);
			}

			// Damage
			{
				Option option = Logic.Static.Entity.User.Property.Battler.Option;

				// Both damage figures share StatAttack as the base and differ only in which option
				// integer is added on top.
				int physicalDamageValue = Logic.Static.Entity.User.Property.Battler.Result.StatAttack + option.GetInteger(EInteger.Attack);
				field.Stat.Control.PhysicalDamage.SetText(physicalDamageValue.ToString(), false);

				int magicDamageValue = Logic.Static.Entity.User.Property.Battler.Result.StatAttack + option.GetInteger(EInteger.MagicAttack);
				field.Stat.Control.MagicDamage.SetText(magicDamageValue.ToString(), false);
			}

			// Defense
			{
				Option option = Logic.Static.Entity.User.Property.Battler.Option;
				// Same pattern, with StatDefense as the shared base for physical and magic
				// defense.
				int physicalDamageValue = Logic.Static.Entity.User.Property.Battler.Result.StatDefense + option.GetInteger(EInteger.Defense);
				field.Stat.Control.PhysicalDefense.SetText(physicalDamageValue.ToString(), false);

				int magicDamageValue = Logic.Static.Entity.User.Property.Battler.Result.StatDefense + option.GetInteger(EInteger.MagicDefense);
				field.Stat.Control.MagicDefense.SetText(magicDamageValue.ToString(), false);
			}

			// HP, MP Max Stat
			{
				field.Stat.Control.HPStat.SetText(Logic.Static.Entity.User.Property.Battler.Result.MaxHealth64.ToString(), false);
				field.Stat.Control.MPStat.SetText(Logic.Static.Entity.User.Property.Battler.Result.MaxMana.ToString(), false);
			}

			// Needs field.Stat.Control and its stat list; WriteOption asserts and returns
			// otherwise.
			WriteOption();

			// DrawCharacter
			{
				// Stored so that Close can destroy the attached model's GameObject.
				field.Stat.Creature = Common.AttachUserOnUI(field.PC.LogicAgent, false, field.Stat.Control.AttachPoint, field.Stat.Control.AttachBackground.gameObject);
			}

			// The handle is stored on the control before the callback fires. LoadCompleteTexture
			// reads the loaded texture back through it, and Close unloads it.
			field.Stat.Control.Texture.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(jobFlyweight.InventoryThumbnailTextureRef.Flyweight.AssetFlyweight, null, LoadCompleteTexture, null, 200);
		}

		/// <summary>
		/// Applies the loaded texture through control.Texture.Resource rather than the resource
		/// argument, so it relies on the handle stored by LoadComplete.
		/// </summary>
		private static void LoadCompleteTexture(NBase.NObject.Resource.Texture resource) {
			NGameObject.NObject.Field field = global::NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.Stat control = field.Stat.Control;

			control.Texture.SetTexture(control.Texture.Resource.Value, true);
		}

		/// <summary>
		/// The field finishes its generic UI setup first. Then the stat-specific fill runs, and
		/// fonts are applied last, to the already filled control.
		/// </summary>
		private static void LoadComplete(Object obj, NGameObject.NResource.IContext context) {
			NGameObject.NObject.Field field = global::NGameObject.NObject.Static.Instance.Field;
			field.LoadCompleteUI(obj, context);
			LoadComplete(field.Stat);
			NGameProcess.NField.NHandler.NControl.Common.SetFont(field.Stat.Control);
		}

		/// <summary>
		/// Formats a value computed by the caller, such as an option value plus stat bases or
		/// bonuses. It finds the option label whose code equals the enum name and passes the value
		/// to that label's number-format strategy.
		/// </summary>
		private static string GetConvertValue(EInteger type, int value) {
			Container<ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight> optionLabelTable = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
			ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight flyweight = optionLabelTable.SearchCode(type.ToString());

			var numberFormat = flyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
			return numberFormat.GetConvertValue(type, value);
		}

		/// <summary>
		/// Same label lookup, but here the strategy reads the value for this type from the option
		/// itself. The other overloads differ only in the enum type.
		/// </summary>
		private static string GetConvertValue(Option option, EInteger type) {
			Container<ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight> optionLabelTable = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
			ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight flyweight = optionLabelTable.SearchCode(type.ToString());

			var numberFormat = flyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
			return numberFormat.GetConvertValue(option, type);
		}

		private static string GetConvertValue(Option option, EPercent type) {
			Container<ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight> optionLabelTable = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
			ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight flyweight = optionLabelTable.SearchCode(type.ToString());

			var numberFormat = flyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
			return numberFormat.GetConvertValue(option, type);
		}

		private static string GetConvertValue(Option option, EPermill type) {
			Container<ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight> optionLabelTable = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
			ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight flyweight = optionLabelTable.SearchCode(type.ToString());

			var numberFormat = flyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
			return numberFormat.GetConvertValue(option, type);
		}

		private static string GetConvertValue(EPermill type, int value) {
			Container<ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight> optionLabelTable = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
			ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight flyweight = optionLabelTable.SearchCode(type.ToString());

			var numberFormat = flyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
			return numberFormat.GetConvertValue(type, value);
		}

		/// <summary>
		/// Attack, magic attack and critical probability add the battler's stat values to the
		/// option values. Damage increase and magic attack permill may gain conditional bonuses;
		/// every other field is formatted straight from the option.
		/// </summary>
		private static void WriteAttackTypeOption(BattlerUser battler, AttackType control) {
			Option option = battler.Option;

			int attack = option.GetInteger(EInteger.Attack) + battler.Result.StatAttack;

			int magicAttack = option.GetInteger(EInteger.MagicAttack) + battler.Result.StatAttack;

			int criticalIncreaseProbability = option.GetInteger(EInteger.CriticalIncreaseProbability) + battler.Result.StatCritical;

			var damageIncreasePermill = option.GetPermill(EPermill.DamageIncreasePermill);
			if (option.GetBoolean(EBoolean.CrossOverChain)) {
				int damageIncreasePermillPerHP = option.GetPermill(EPermill.CrossOverChainDamageIncPermill).RawValue;
				if (0 < damageIncreasePermillPerHP) {
					long maxHp = battler.Result.MaxHealth64;
					long currentHp = Logic.Static.Entity.User.Property.Actor.Health64;
					// Percentage of current HP: 800 of 1000 gives 80. The bonus is that percentage
					// times the per-HP raw value divided by Resolution, and the Permill
					// constructor receives that result divided by Resolution again.
					float percentage = (float)currentHp / (float)maxHp * 100.0f;
					float rate = (float)damageIncreasePermillPerHP / (float)Permill.Const.Resolution;
					float result = percentage * rate;
					Permill result2 = new Permill(result / (float)Permill.Const.Resolution);
					damageIncreasePermill += result2;
				}
			}

			var magicAttackPermill = option.GetPermill(EPermill.MagicAttackPermill);

			var dragonFuryCheckMPPercent = option.GetPercent(EPercent.DragonFuryCheckMPPercent);
			// A zero or negative threshold turns the DragonFury check off.
			if (0 < dragonFuryCheckMPPercent.Value) {
				long maxMana = battler.Result.MaxMana;
				long currentMana = Logic.Static.Entity.User.Property.Actor.Mana;
				float percentage = (float)currentMana / (float)maxMana * 100.0f;
				// The bonus is all or nothing. With a threshold of 50, 600 of 1000 mana (60) adds
				// DragonFuryMagicAttackPermill, while 400 of 1000 (40) adds nothing.
				if (percentage >= (float)dragonFuryCheckMPPercent.Value) {
					magicAttackPermill += option.GetPermill(EPermill.DragonFuryMagicAttackPermill);
				}
			}

			// Values adjusted above go through the raw-value overloads; the strategy reads the
			// rest from the option.
			control.Attack.SetText(GetConvertValue(EInteger.Attack, attack), false);
			control.AttackPermill.SetText(GetConvertValue(option, EPermill.AttackPermill), false);
			control.DamageIncreasePermill.SetText(GetConvertValue(EPermill.DamageIncreasePermill, damageIncreasePermill.RawValue), false);

			control.MagicAttack.SetText(GetConvertValue(EInteger.MagicAttack, magicAttack), false);
			control.MagicAttackPermill.SetText(GetConvertValue(EPermill.MagicAttackPermill, magicAttackPermill.RawValue), false);
			control.MagicDamageIncreasePermill.SetText(GetConvertValue(option, EPermill.MagicDamageIncreasePermill), false);

			control.BossAttackPermill.SetText(GetConvertValue(option, EPermill.BossAttackPermill), false);
			control.UserAttackPermill.SetText(GetConvertValue(option, EPermill.UserAttackPermill), false);

			control.CriticalIncreaseProbability.SetText(GetConvertValue(EInteger.CriticalIncreaseProbability, criticalIncreaseProbability), false);
			control.CriticalDamageIncreasePermill.SetText(GetConvertValue(option, EPermill.CriticalDamageIncreasePermill), false);
		}
	
		/// <summary>
		/// Defense and magic defense add StatDefense to the option values. Under CrossOverChain,
		/// both damage-decrease permills gain the same bonus, which grows as HP is lost.
		/// </summary>
		private static void WriteDefenseTypeOption(BattlerUser battler, DefenseType control) {
			Option option = battler.Option;

			int defense = option.GetInteger(EInteger.Defense) + battler.Result.StatDefense;

			int magicDefense = option.GetInteger(EInteger.MagicDefense) + battler.Result.StatDefense;

			var damageDecreasePermill = option.GetPermill(EPermill.DamageDecreasePermill);
			var magicDamageDecreasePermill = option.GetPermill(EPermill.MagicDamageDecreasePermill);
			if (option.GetBoolean(EBoolean.CrossOverChain)) {
				int damageDecreasePermillPerHP = option.GetPermill(EPermill.CrossOverChainDamageDecPermill).RawValue;
				if (0 < damageDecreasePermillPerHP) {
					long maxHp = battler.Result.MaxHealth64;
					long currentHp = Logic.Static.Entity.User.Property.Actor.Health64;
					float percentage = UnityEngine.Mathf.Min(5f, 1f - ((float)currentHp / (float)maxHp));
					// The missing HP fraction is capped at 0.5 and turned into a whole percent: at
					// 300 of 1000 HP, 0.7 is missing, which is capped to 50.
					long powerPercentage = (long)(UnityEngine.Mathf.Min(0.5f, 1f - ((float)currentHp / (float)maxHp)) * 100);
					// Integer division floors to a step of 5: at 870 of 1000 HP, 13 percent is
					// missing, which becomes 10.
					powerPercentage = (powerPercentage / 5) * 5;
					float rate = (float)damageDecreasePermillPerHP / (float)Permill.Const.Resolution;
					// The stepped percent times the per-HP rate, doubled. As on the attack side,
					// it is divided by Resolution once more before it becomes a Permill.
					float result = (float)(powerPercentage * rate) * 2f;
					Permill result2 = new Permill(result / (float)Permill.Const.Resolution);
					damageDecreasePermill += result2;
					magicDamageDecreasePermill += result2;
				}
			}

			control.Defense.SetText(GetConvertValue(EInteger.Defense, defense), false);
			control.DefensePermill.SetText(GetConvertValue(option, EPermill.DefensePermill), false);
			control.DamageDecreasePermill.SetText(GetConvertValue(EPermill.DamageDecreasePermill, damageDecreasePermill.RawValue), false);
			
			control.MagicDefense.SetText(GetConvertValue(EInteger.MagicDefense, magicDefense), false);
			control.MagicDefensePermill.SetText(GetConvertValue(option, EPermill.MagicDefensePermill), false);
			control.MagicDamageDecreasePermill.SetText(GetConvertValue(EPermill.MagicDamageDecreasePermill, magicDamageDecreasePermill.RawValue), false);

			control.BossDefensePermill.SetText(GetConvertValue(option, EPermill.BossDefensePermill), false);
			control.UserDefensePermill.SetText(GetConvertValue(option, EPermill.UserDefensePermill), false);

			// Critical decrease probability gets no stat base and is read straight from the
			// option, unlike critical increase.
			control.CriticalDecreaseProbability.SetText(GetConvertValue(option, EInteger.CriticalDecreaseProbability), false);
			control.CriticalDamageDecreasePermill.SetText(GetConvertValue(option, EPermill.CriticalDamageDecreasePermill), false);
		}

		private static void WriteSuccessFailOption(BattlerUser battler, SuccessFail control) {
			Option option = battler.Option;

			control.AccuracyProbability.SetText(GetConvertValue(option, EInteger.AccuracyProbability), false);
			control.DodgeProbablity.SetText(GetConvertValue(option, EInteger.DodgeProbability), false);
			control.PenetrateProbablity.SetText(GetConvertValue(option, EInteger.PenetrateProbability), false);
			control.BlockProbability.SetText(GetConvertValue(option, EInteger.BlockProbability), false);
		}

		private static void WriteResourceTypeOption(BattlerUser battler, ResourceType control) {
			Option option = battler.Option;

			control.RecoveryHealth.SetText(GetConvertValue(option, EInteger.RecoveryHealth), false);
			control.RecoveryMana.SetText(GetConvertValue(option, EInteger.RecoveryMana), false);
		}

		private static void WriteEtcTypeOption(BattlerUser battler, EtcType control) {
			Option option = battler.Option;

			// Speed is the base speed halved with integer division (101 becomes 50), plus the
			// speed permill raw value divided by 1000 and rounded to one decimal.
			int basicSpeedValue = Logic.Static.Entity.User.Property.Player.Job.Actor.Speed.Value;
			int basicSpeedPermillValue = option.GetPermill(EPermill.SpeedPermill).RawValue;
			float speedPermill = (float)basicSpeedPermillValue / 1000f;
			// Example: base 100 and raw 120 give 50 + 0.1, shown as "50.1%".
			double resultDoubleValue = basicSpeedValue / 2 + System.Math.Round((double)speedPermill, 1);

			int basicJumpHeightValue = Logic.Static.Entity.User.Property.Player.Job.Actor.JumpHeight.Value;
			int basicJumpHeightPermillValue = option.GetPermill(EPermill.JumpHeightPermill).RawValue;
			float jumpPermill = (float)basicJumpHeightPermillValue / 1000f;
			// Jump height uses the full base value without halving, plus the same rounded permill
			// term.
			double resultJumpHeight = (float)basicJumpHeightValue + System.Math.Round((double)jumpPermill, 1);

			control.Speed.SetText(resultDoubleValue + "%", false);
			control.JumpHeight.SetText(resultJumpHeight + "%", false);
			control.Stance.SetText(GetConvertValue(option, EInteger.Stance), false);
		}

		private static void WriteGainTypeOption(BattlerUser battler, GainType control) {
			Option option = battler.Option;

			control.Experience.SetText(GetConvertValue(option, EInteger.Experience), false);
			control.DropItemProbability.SetText(GetConvertValue(option, EInteger.DropItemProbability), false);
			control.DropMoney.SetText(GetConvertValue(option, EInteger.DropMoney), false);
		}

		private static void WriteStarForceOption(BattlerUser battler, Starforce control) {
			// Reads the starforce count from the static battler rather than from the battler
			// argument.
			control.StarforceCount.SetText(Logic.Static.Entity.User.Property.Battler.Result.StarforceCount.ToString(), false);
		}

		/// <summary>
		/// Writes each stat section of the first list item; each Write*Option method takes the
		/// battler and the matching sub-control.
		/// </summary>
		private static void WriteOption() {
			NGameObject.NObject.Field field = global::NGameObject.NObject.Static.Instance.Field;
			// A missing field, window, control or list is reported by assertion, and the write is
			// skipped rather than thrown.
			if (null == field || null == field.Stat || null == field.Stat.Control || null == field.Stat.Control.StatList) {
				Trace.Assert(false);
				return;
			}

			if (field.Stat.Control.StatList.ListItem.Count == 0) {
				Trace.Assert(false);
				return;
			}

			// Only the first list item is filled; every section below is read from it.
			var tempFlyweight = field.Stat.Control.StatList.ListItem[0].Item;
			StatListItem statlistItem = tempFlyweight as StatListItem;

			BattlerUser battler = Logic.Static.Entity.User.Property.Battler as BattlerUser;

			WriteAttackTypeOption(battler, statlistItem.AttackType);
			WriteDefenseTypeOption(battler, statlistItem.DefenseType);
			WriteSuccessFailOption(battler, statlistItem.SuccessFail);
			WriteResourceTypeOption(battler, statlistItem.ResourceType);
			WriteEtcTypeOption(battler, statlistItem.EtcType);
			WriteGainTypeOption(battler, statlistItem.GainType);
			WriteStarForceOption(battler, statlistItem.Starforce);
		}
	}
}
