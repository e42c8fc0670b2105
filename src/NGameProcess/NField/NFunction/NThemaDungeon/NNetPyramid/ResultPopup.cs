/*
 * Shows the pyramid's end-of-run result. Open loads the popup into the field's
 * NetPyramidResultPopup slot and copies the run's figures and reward onto the popup object.
 * LoadComplete reads them back to fill the texts and the reward card, sets the time until which
 * the result is shown, and wires the return button. Close unloads the popup and empties the slot.
 */
namespace NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid
{
	/// <summary>
	/// The pyramid's result: wave, life, points and experience, then the reward card. A run that
	/// reached no reward shows the fail title. Field.NetPyramidResultPopup holds it.
	/// </summary>
	public static class ResultPopup
	{
		public static void Open(int wave, int life, int point, int totalExp, int rewardType, int rewardGoldLeaf, int rewardItemIndex, int rewardItemStackCount, int rewardItemPeriodIndex)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// A result that is already open keeps its figures; the values of a second call are
			// dropped.
			if (null != field.NetPyramidResultPopup)
				return;

			var popup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.ResultPopup>.Load(LoadComplete);
			field.NetPyramidResultPopup = popup;
			popup.wave = wave;
			popup.life = life;
			popup.point = point;
			popup.totalExp = totalExp;
			popup.rewardType = rewardType;
			popup.rewardGoldLeaf = rewardGoldLeaf;
			popup.rewardItemIndex = rewardItemIndex;
			popup.rewardItemStackCount = rewardItemStackCount;
			popup.rewardItemPeriodIndex = rewardItemPeriodIndex;
		}

		private static void LoadComplete(NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.ResultPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// The object being filled must be the one Open stored in the field.
			Swift.Infra.Trace.Assert(objectControl == field.NetPyramidResultPopup);

			var control = objectControl.Control;
			var rewardType = (Logic.NFeature.NProperty.ThemaDungeon.Reward.RewardType)objectControl.rewardType;
			// Reward types None and Empty both count as fail; any other type shows the clear
			// title.
			bool fail = Logic.NFeature.NProperty.ThemaDungeon.Reward.RewardType.None == rewardType
				|| Logic.NFeature.NProperty.ThemaDungeon.Reward.RewardType.Empty == rewardType;

			control.rewardType = rewardType;
			control.ResultObject.SetActive(true);
			control.ResultFailTitle.SetActive(fail);
			control.ResultClearTitle.SetActive(false == fail);
			control.TextWave.SetText(objectControl.wave.ToString());
			control.TextLife.SetText(objectControl.life.ToString());
			// Negative values are clamped to 0 before the cast, because a negative int cast to
			// ulong would wrap to a huge number.
			control.TextPoint.SetText(Common.FormatMoneyType((ulong)System.Math.Max(0, objectControl.point)));
			control.TextTotalExp.SetText(Common.FormatMoneyType((ulong)System.Math.Max(0, objectControl.totalExp)));
			control.RewardObject.SetActive(false);

			// The card shows the gold leaf, or the item with its grade and count.
			control.GoldLeafIcon.SetActive(Logic.NFeature.NProperty.ThemaDungeon.Reward.RewardType.GoldLeaf == rewardType);
			if (Logic.NFeature.NProperty.ThemaDungeon.Reward.RewardType.GoldLeaf == rewardType)
			{
				control.TextCount.SetText(Common.FormatMoneyType((ulong)System.Math.Max(0, objectControl.rewardGoldLeaf)));
			}
			else if (Logic.NFeature.NProperty.ThemaDungeon.Reward.RewardType.Item == rewardType)
			{
				var item = ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(objectControl.rewardItemIndex);
				// An item index missing from the table skips the icon, name and grade, but the
				// stack count is still set.
				if (null != item)
				{
					control.IconSprite.SetSpriteCustomSize(item.IconName, 2);
					control.ItemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(item.Language));
					// The grade sprite shows only for items whose equip data is present and
					// carries a grade.
					bool grade = false == item.Equip.Null && null != item.Equip.Grade;
					control.GradeSprite.gameObject.SetActive(grade);
					if (grade)
						control.GradeSprite.SetSprite(item.Equip.Grade.IconName.Value);
				}
				control.TextCount.SetText(objectControl.rewardItemStackCount.ToString());
			}

			// For example, a ResultShowSecond of 5 gives an end time five seconds after the
			// current server time.
			control.EndResultShowTime = Swift.Infra.Clock.Static.ServerTime.LocalTime().AddSeconds(control.ResultShowSecond);
			control.BtnReturn.Handler = new NHandler.NControl.NThemaDungeon.NNetPyramid.NResultPopup.Exit();
			control.Enable(true);
		}

		public static void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.NetPyramidResultPopup)
				return;

			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.ResultPopup>.Unload(field.NetPyramidResultPopup);
			field.NetPyramidResultPopup = null;
		}
	}
}
