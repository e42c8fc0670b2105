namespace NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.NEvent
{
	/// <summary>
	/// Events-menu strategy for the ring upgrade event: the ring's current and next level, the
	/// event period and the upgrade button, which is usable once the login gauge is full.
	/// </summary>
	public class Ring : IStrategy
	{
		public Ring()
		{
		}

		public int EType
		{
			get
			{
				return (int)NGameObject.NControl.CombinedDutyPopup.EEventType.Ring;
			}
		}

		public string TitleLanguageCode
		{
			get
			{
				return "절대반지 이벤트";
			}
		}

		/// <summary>
		/// Wires the buttons; the view and its detail panel start hidden.
		/// </summary>
		public void Initialize()
		{
			NGameObject.NControl.NCombinedDuty.NEvent.Ring ring = GetControl();
			ring.gameObject.SetActive(false);
			ring.DescDetailView.SetActive(false);
			ring.DescDetailViewButton.Handler = new NGameProcess.NField.NHandler.NControl.NCombinedDuty.NEvent.Ring.DetailView();
			ring.UpgradeButton.Handler = new NGameProcess.NField.NHandler.NControl.NCombinedDuty.NEvent.Ring.Upgrade();
		}

		public void Release()
		{
		}

		public void Show()
		{
			GetControl().gameObject.SetActive(true);
			SetRingDesc();
		}

		public void Hide()
		{
			NGameObject.NControl.NCombinedDuty.NEvent.Ring ring = GetControl();
			ring.DescDetailView.SetActive(false);
			ring.gameObject.SetActive(false);
		}

		/// <summary>
		/// The reward mark is lit while an upgrade is waiting.
		/// </summary>
		public bool CheckReward()
		{
			return RingEvent.GetRingEventState() == RingEvent.RingEventState.PossibleUpgrade;
		}

		/// <summary>
		/// Hidden when no ring event is active for this field.
		/// </summary>
		public bool HideMenu()
		{
			return null == NGameObject.NObject.Static.Instance.Field.DutyRing.ActiveRing;
		}

		private static NGameObject.NControl.NCombinedDuty.NEvent.Ring GetControl()
		{
			return NGameObject.NObject.Static.Instance.Field.CombinedDutyPopup.Control.Event.Ring;
		}

		// The popup may be closed when the server answers.
		private static bool IsOpen()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			return null != field && null != field.CombinedDutyPopup && null != field.CombinedDutyPopup.Control;
		}

		/// <summary>
		/// Plays the upgrade effects on the ring icons after an upgrade answer.
		/// </summary>
		public static void PlayUpgradeEffect()
		{
			if (false == IsOpen())
				return;

			NGameObject.NControl.NCombinedDuty.NEvent.Ring ring = GetControl();
			ring.CurrentEffectUpSprite.SetActive(true);
			ring.NextEffectUpSprite.SetActive(true);
			ring.CurrentItemEffect.PlayAnim("DutyChange_Eff");
			ring.NextItemRewardEffect.PlayAnim("DutyChange_Eff");
			ring.ArrowEffect.PlayAnim("DutyChange_Eff");
		}

		/// <summary>
		/// Fills the view from the active ring event: period, play day, ring levels and icons; at
		/// the last level only the final ring is shown.
		/// </summary>
		public static void SetRingDesc()
		{
			if (false == IsOpen())
				return;

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Logic.NTable.NFlyweight.NDuty.Ring.Flyweight flyweight = field.DutyRing.ActiveRing;
			if (null == flyweight)
				return;

			NGameObject.NControl.NCombinedDuty.NEvent.Ring ring = GetControl();
			ring.Flyweight = flyweight;

			ClientLogic.Table.NFlyweight.NLanguage.Language.Static language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
			ring.EventPeriod.SetText(string.Format("{0:yyyy.MM.dd HH:mm} ~ {1:yyyy.MM.dd HH:mm}", flyweight.StartTime.Value, flyweight.EndTime.Value), false);
			ring.EventPlayCount.SetText(RingEvent.GetRingEventPeriod().ToString(), false);
			ring.RingEventDesc.SetText(language.GetMessage(flyweight.MailMemo.Value), false);
			ring.Postage.SetSprite(flyweight.PostageImg.Value);
			ring.Gague.SetSprite(flyweight.GagueImg.Value);

			int level = RingEvent.GetEventItemLevel();
			string iconName = string.Empty;
			if (null != flyweight.Item)
			{
				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = flyweight.Item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				if (null != item)
					iconName = item.IconName;
			}

			bool end = RingEvent.IsMaxUpgrade();
			ring.CurrentEventItem.SetActive(!end);
			ring.NextEventItem.SetActive(!end);
			ring.LevelUpArrow.SetActive(!end);
			ring.EndEventItem.SetActive(end);
			if (end)
			{
				ring.EndUpgradeRingLevel.SetText("+" + level, false);
				ring.EndUpgradeItemIconSprite.SetSpriteCustomSize(iconName, 2);
			}
			else
			{
				ring.CurrentRingLevel.SetText("+" + level, false);
				ring.NextRingLevel.SetText("+" + (level + 1), false);
				ring.CurrentItemIconSprite.SetSpriteCustomSize(iconName, 2);
				ring.NextItemIconSprite.SetSpriteCustomSize(iconName, 2);
			}

			ring.UpgradeButton.SetState(RingEvent.GetRingEventState() == RingEvent.RingEventState.PossibleUpgrade, true);
		}
	}
}
