namespace NGameProcess.NField.NFunction.NItemPopup.NUpdate
{
	using ValuationState = NGameObject.NControl.NItemPopup.NPopup.NVariable.Potential.ValuationState;
	using UpdatePotentialValuation = NGameObject.NControl.NItemPopup.NPopup.UpdateSet.PotentialValuation;

	/// <summary>
	/// Plays the reveal of an item's hidden stats on the item popup, as NStatic.NUpdater.Potential
	/// does on the single item info popup: BEGIN locks the input and starts the effect, UPDATE draws
	/// the popup again with the revealed stats once the effect ends, END unlocks and removes itself.
	/// </summary>
	public class PotentialValuation : NBase.ALogicObjectComponent2<UpdatePotentialValuation>
	{
		public override void Start()
		{
			this.LogicObject.PotentialData.data.EValuationState = ValuationState.BEGIN;
		}

		public override void Update()
		{
			if (null == this.LogicObject)
				return;

			NGameObject.NControl.NItemPopup.NPopup.NVariable.Potential potential = this.LogicObject.PotentialData;
			switch (potential.data.EValuationState)
			{
				case ValuationState.BEGIN:
					NBase.NProcess.NUpdater.Keyboard.Lock();
					NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Potential/MagnifierSuccess", true);
					NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(asset);

					potential.EffectValuation.gameObject.SetActive(true);
					potential.EffectValuation.Initialize();
					potential.InputBlock.SetActive(true);
					potential.data.EValuationState = ValuationState.UPDATE;
					break;

				case ValuationState.UPDATE:
					if (false == potential.EffectValuation.IsFinished)
						return;

					NItemPopup.ItemPopup.Refresh(NGameObject.NObject.Static.Instance.Field.ItemPopup);
					potential.data.EValuationState = ValuationState.END;
					break;

				case ValuationState.END:
					NBase.NProcess.NUpdater.Keyboard.Unlock();
					NUI.SystemMessage.Notify("Potential_Valuation_Complete");
					potential.EffectValuation.gameObject.SetActive(false);
					potential.InputBlock.SetActive(false);
					potential.data.EValuationState = ValuationState.NONE;
					this.Destroy(this.gameObject);
					break;
			}
		}
	}
}
