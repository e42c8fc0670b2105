namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// The player's combo count on the main interface, and the boost screen shown at the highest
	/// combo level. The count comes from the server (User.Combo.ComboCount).
	/// </summary>
	public static class Combo
	{
		// The count the interface shows; the next Update draws a different one.
		private static int shownCount = 0;

		/// <summary>
		/// Draws the count; zero hides the combo and the boost.
		/// </summary>
		public static void UpdateCombo(int count)
		{
			shownCount = count;
			Logic.Static.Entity.User.Combo.Accum = 0f;

			NGameObject.NControl.NMainInterface.Combo combo = GetCombo();
			if (null == combo)
				return;

			if (0 >= count)
			{
				combo.Clear();
				HideBoost();
				return;
			}
			combo.SetCombo(count);
		}

		/// <summary>
		/// Every frame: a count the server changed is drawn.
		/// </summary>
		public static void Update()
		{
			int count = Logic.Static.Entity.User.Combo.ComboCount;
			if (count != shownCount)
				UpdateCombo(count);
		}

		/// <summary>
		/// The field closes: the combo and its boost go.
		/// </summary>
		public static void Close()
		{
			shownCount = 0;
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.MainInterface && null != field.MainInterface.Control && null != field.MainInterface.Control.Combo)
				field.MainInterface.Control.Combo.Clear();
			HideBoost();
		}

		public static void ShowBoost()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.AranBoostManager || null != field.AranBoostManager.AranBoost)
				return;

			field.AranBoostManager.AranBoost = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AranBoost>.Load(LoadCompleteBoost);
		}

		private static void LoadCompleteBoost(NGameObject.NObject.NField.NControl.AranBoost objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.AranBoostManager.AranBoost);

			// The boost covers the screen without dimming it.
			objectControl.Control.Enable(false);
		}

		public static void HideBoost()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field && null != field.AranBoostManager)
				field.AranBoostManager.Close();
		}

		// The combo display of the main interface, made from its prefab the first time.
		private static NGameObject.NControl.NMainInterface.Combo GetCombo()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.MainInterface || null == field.MainInterface.Control)
				return null;

			NGameObject.NControl.MainInterface control = field.MainInterface.Control;
			if (null == control.Combo && null != control.ComboPrefab && null != control.ComboDummy)
			{
				var instance = UnityEngine.Object.Instantiate(control.ComboPrefab, control.ComboDummy.transform) as UnityEngine.GameObject;
				control.Combo = instance.GetComponent<NGameObject.NControl.NMainInterface.Combo>();
			}
			return control.Combo;
		}
	}
}
