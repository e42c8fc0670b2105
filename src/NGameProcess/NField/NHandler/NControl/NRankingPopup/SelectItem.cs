/*
 * Toggles the highlight on the ranking row that was pressed. The loop first clears the highlight
 * on every row in the PC list.
 */
namespace NGameProcess.NField.NHandler.NControl.NRankingPopup
{
	public class SelectItem : NBase.NObject.IHandler
	{
		public SelectItem()
		{
		}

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
			NGameObject.NControl.RankingPopup control = NGameObject.NObject.Static.Instance.Field.RankingPopup.Control;
			NGameObject.NControl.NRankingPopup.Total total = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NRankingPopup.Total;
			foreach (UIBase.NComponent.NList.ListItem current in control.ranking.PCList.ListItem)
			{
				NGameObject.NControl.NRankingPopup.Total total2 = (NGameObject.NControl.NRankingPopup.Total)(object)current.Item;
				if (total2.OnSelectSprite.isActiveAndEnabled)
				{
					total2.OnSelectSprite.Disable();
				}
			}
			// The pressed row comes from the shared UI temp key and is checked after the loop has
			// cleared the rows.
			if (total.OnSelectSprite.isActiveAndEnabled)
			{
				total.OnSelectSprite.Disable();
				return;
			}
			total.OnSelectSprite.Enable();
		}
	}
}
