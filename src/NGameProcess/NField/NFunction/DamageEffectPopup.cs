namespace NGameProcess.NField.NFunction
{
	using Config = NBase.NFileCache.NFunction.Config;

	/// <summary>
	/// The damage effect popup of the options: one button per damage font effect; the one picked
	/// is kept in the "Option" table under "DamageEffectFont" when confirmed.
	/// </summary>
	public static class DamageEffectPopup
	{
		private const string Key = "DamageEffectFont";

		public static void Open()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.DamageEffectPopup)
				return;

			field.DamageEffectPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.DamageEffectPopup>.Load(LoadComplete);
		}

		private static void LoadComplete(NGameObject.NObject.NField.NControl.DamageEffectPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.DamageEffectPopup);

			NGameObject.NControl.DamageEffectPopup control = objectControl.Control;
			control.BtnClose.Handler = new NHandler.NControl.NDamageEffectPopup.Close();
			control.BtnOk.Handler = new NHandler.NControl.NDamageEffectPopup.Confirm();
			for (int i = 0; i < control.BtnEffects.Length; ++i)
			{
				control.BtnEffects[i].Handler = new NHandler.NControl.NDamageEffectPopup.DamageEffectButton();
				control.BtnEffects[i].SetReturnKey(i);
			}

			// A saved pick wins; without one the service default is shown.
			string saved = Config.GetCell(Config.SearchAndCreateTable("Option", "Root"), Key);
			objectControl.TempIndex = string.IsNullOrEmpty(saved) ? Logic.NConfig.Static.NService.Option.Default_DamageEffectFont : int.Parse(saved);
			UpdateUI(objectControl.TempIndex);
			control.Enable(true);
		}

		/// <summary>
		/// Only the button of the effect picked shows as on.
		/// </summary>
		public static void UpdateUI(int index)
		{
			NGameObject.NControl.DamageEffectPopup control = NGameObject.NObject.Static.Instance.Field.DamageEffectPopup.Control;
			for (int i = 0; i < control.BtnEffects.Length; ++i)
			{
				control.BtnEffects[i].SetState(i == index, true);
			}
		}

		public static void Save()
		{
			NBase.NFileCache.NFeature.Table table = Config.SearchAndCreateTable("Option", "Root");
			Config.SetCell(table, Key, new NBase.NFileCache.NFeature.Cell("Value", NGameObject.NObject.Static.Instance.Field.DamageEffectPopup.TempIndex.ToString()));
			NBase.NFileCache.NFunction.Saver.Save(true);
		}

		public static void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.DamageEffectPopup)
				return;

			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.DamageEffectPopup>.Unload(field.DamageEffectPopup);
			field.DamageEffectPopup = null;
		}
	}
}
