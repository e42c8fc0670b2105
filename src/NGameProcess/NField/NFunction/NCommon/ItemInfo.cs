/*
 * Builds a display-side item info object from an item's option data. Parse turns the equipped
 * item's dynamic options into an Option set by looking up each option index in the option table
 * and mapping its code to an enum. It uses the default flyweight's options as the additional set.
 * ParseDummy works from a table entry alone, using the equip's base options plus those for one
 * upgrade level. Both pass the two sets to WriteOption and then copy the entries named by the
 * parts' main options into NewMainOptionTree.
 */
using System;
using System.Collections.Generic;
using NGameObject;
using NGameObject.NObject.NField.NControl.NCommon;
using NBase.NObject;
using Logic.NFeature;
using Logic.NFeature.NProperty.NBattler;
using Option = Logic.NFeature.NProperty.NBattler.Option;
using Logic.NTable.NFlyweight.NItem;
using BinaryFlyweight = Logic.NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight;
using EBoolean = Logic.NTable.NSubFlyweight.Option.Type.EBoolean;
using EInteger = Logic.NTable.NSubFlyweight.Option.Type.EInteger;
using EPercent = Logic.NTable.NSubFlyweight.Option.Type.EPercent;
using EPermill = Logic.NTable.NSubFlyweight.Option.Type.EPermill;
using Swift.Infra;
using UnityEngine;
using FieldItemInfo = NGameObject.NObject.NField.NControl.NCommon.ItemInfo;

namespace NGameProcess.NField.NFunction.NCommon
{
	public static class ItemInfo
	{
		/// <summary>
		/// Writes entries into the passed info and returns that same instance. The loop bounds 84,
		/// 5, 72 and 111 are fixed slot counts for each option kind. Every integer, percent and
		/// permill slot gets a ValueData even when both values are zero. Each entry's key is the
		/// enum value's string form, so later Search calls by code string can find it.
		/// </summary>
		private static FieldItemInfo WriteOption(FieldItemInfo info, Option option, Option additional)
		{
			for (EInteger i = 0; (Int32)i < 84; ++i)
			{
				Int32 plus = option.GetInteger(i);
				Int32 plusAdditional = additional.GetInteger(i);

				String key = (String)EnumParser<EInteger>.ToString((Int32)i, i);

				var data = new ValueData(key, plus, plusAdditional, EValueDataType.Integer);
				info.Write(data, false);
			}

			for (EPercent i = 0; (Int32)i < 5; ++i)
			{
				Int32 plus = option.GetPercent(i).RawValue;
				Int32 plusAdditional = additional.GetPercent(i).RawValue;

				String key = (String)EnumParser<EPercent>.ToString((Int32)i, i);

				var data = new ValueData(key, plus, plusAdditional, EValueDataType.Percent);
				info.Write(data, false);
			}

			for (EPermill i = 0; (Int32)i < 72; ++i)
			{
				Int32 plus = option.GetPermill(i).RawValue;
				Int32 plusAdditional = additional.GetPermill(i).RawValue;

				String key = (String)EnumParser<EPermill>.ToString((Int32)i, i);

				var data = new ValueData(key, plus, plusAdditional, EValueDataType.Permill);
				info.Write(data, false);
			}

			// Only enabled booleans from option produce a DescriptionData; the booleans in
			// additional are never read.
			for (EBoolean i = 0; (Int32)i < 111; ++i)
			{
				Boolean enable = option.GetBoolean(i);
				if (enable == false) continue;

				String key = (String)EnumParser<EBoolean>.ToString((Int32)i, i);

				var data = new DescriptionData(key, EDescriptionDataType.NormalInfo);
				info.Write(data, false);
			}

			return info;
		}

		/// <summary>
		/// The count is passed straight to the constructor and plays no other part in building the
		/// options.
		/// </summary>
		public static FieldItemInfo Parse(Logic.NFeature.Item item, Int32 count)
		{
			var ret = new FieldItemInfo(item, count);

			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = item.Base.Flyweight;
			Option optionTree = new Option();
			optionTree.Init();
			// Each pair maps a table option index to a value, which is appended to the slot for
			// that code.
			foreach (KeyValuePair<Int16, Int32> pair in item.Equip.DynamicOptionTree) {
				Int16 optionIndex = pair.Key;
				Int32 optionValue = pair.Value;

				// A failed table lookup or enum parse for one entry is logged with its index and
				// skipped, so the other entries are still applied. A sort type other than Integer,
				// Percent or Permill is ignored without a log.
				try {
					Logic.NTable.NFlyweight.NItem.Option.Flyweight flyweightOption = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionIndex);
					if (flyweightOption.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer) {
						EInteger optionType = EnumParser<EInteger>.FromString(flyweightOption.Code.Value);

						optionTree.AppendInteger(optionType, optionValue);
						
					} else if (flyweightOption.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Percent) {
						EPercent optionType = EnumParser<EPercent>.FromString(flyweightOption.Code.Value);

						optionTree.AppendPercent(optionType, optionValue);
						
					} else if (flyweightOption.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Permill) {
						EPermill optionType = EnumParser<EPermill>.FromString(flyweightOption.Code.Value);

						optionTree.AppendPermill(optionType, optionValue);
						
					}

				}
				catch (Exception exception) {
					Trace.Breadcrumb("optionIndex : " + optionIndex);
					Trace.Exception(exception);
				}
				
			}

			Option optionAdditional = new Option();
			optionAdditional.Init();

			// With no default flyweight, the additional set stays as Init left it.
			if (item.Equip.DefaultFlyweight != null) {
				optionAdditional.Append(item.Equip.DefaultFlyweight.Option);
			}

			WriteOption(ret, optionTree, optionAdditional);

			var parts = flyweight.Equip.Parts.pair as ClientLogic.Table.NFlyweight.NItem.Parts.Flyweight;
			foreach (ClientLogic.Table.NFlyweight.NItem.Parts.MainOption mainOption in parts.MainOptions) {
				IData findData;
				// Search finds only entries that WriteOption wrote, so a boolean code matches only
				// when it was enabled. Unlike ParseDummy, Parse adds a match whatever its type or
				// value.
				bool found = ret.Search(mainOption.Code.Value, out findData);

				if (found == false) {
					continue;
				}
				else
				{
					ret.NewMainOptionTree.Add(mainOption.Code.Value, findData);
				}
			}

			return ret;
		}

		/// <summary>
		/// The count is fixed at 0. An upgradeLevel of 0 adds no upgrade options.
		/// </summary>
		public static FieldItemInfo ParseDummy(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, Int32 upgradeLevel = 0)
		{
			var ret = new FieldItemInfo(flyweight, 0);

			Option optionTree = new Option();
			optionTree.Init();
			optionTree.Append(flyweight.Equip.Option);

			Option optionAdditional = new Option();
			optionAdditional.Init();

			if (upgradeLevel != 0 && flyweight.Equip.Upgrade.UpgradeRef != null) {
				BinaryFlyweight upgradeInfo;
				// If the level has no entry in DefaultTree, the additional set stays empty.
				bool found = flyweight.Equip.Upgrade.UpgradeRef.DefaultTree.TryGetValue(upgradeLevel, out upgradeInfo);
				if (found) {
					optionAdditional.Append(upgradeInfo.Option);
				}
			}

			WriteOption(ret, optionTree, optionAdditional);

			var parts = flyweight.Equip.Parts.pair as ClientLogic.Table.NFlyweight.NItem.Parts.Flyweight;
			foreach (ClientLogic.Table.NFlyweight.NItem.Parts.MainOption mainOption in parts.MainOptions) {
				IData findData;
				bool found = ret.Search(mainOption.Code.Value, out findData);

				if (found == false) {
					continue;
				}
				else
				{
					// Description entries and value entries with a CombineValue of 0 are left out
					// of the main option tree, so a slot that is zero in both sets does not show
					// up as a main option.
					if (findData.Type == EDataType.Description) {
						continue;
					}
					var optionData = findData as ValueData;
					if (optionData.CombineValue == 0) {
						continue;
					}
					ret.NewMainOptionTree.Add(mainOption.Code.Value, findData);
				}
			}

			return ret;
		}
	}
}
