using NBase.NFileCache.NFeature;
using NBase.NFileCache.NFunction;

namespace NGameProcess.NLogo.NFunction
{
	/// <summary>
	/// Functions for the saved options.
	/// </summary>
	public static class Option
	{
		#region Method

		/// <summary>
		/// Gives every option cell without a saved value the service default, once per process,
		/// so the readers of the "Option" table can parse each cell. Saved values are kept.
		/// </summary>
		public static void OptionApply()
		{
			if (true == NGameObject.NObject.NStatic.Static.Instance.OptionApply)
			{
				return;
			}

			var option = Logic.NConfig.Static.NService.Option;
			Table table = Config.SearchAndCreateTable("Option", "Root");

			Apply(table, "Default_Option_0", option.Default_Option_0);
			Apply(table, "Default_Option_1", option.Default_Option_1);
			Apply(table, "Default_Option_2", option.Default_Option_2);
			Apply(table, "Default_Option_3", option.Default_Option_3);
			Apply(table, "Default_Option_4", option.Default_Option_4);
			Apply(table, "Default_Option_5", option.Default_Option_5);
			Apply(table, "BigDummyQuality", option.Default_BigDummyQuality);
			Apply(table, "MyEffectQuality", option.Default_MyEffectQuality);
			Apply(table, "OthersEffectQuality", option.Default_OthersEffectQuality);
			Apply(table, "Framerate", option.Default_Framerate);
			Apply(table, "TextureQualityUser", option.Default_TextureQuality);
			Saver.Save(true);

			NGameObject.NObject.NStatic.Static.Instance.OptionApply = true;
		}

		private static void Apply(Table table, string key, int value)
		{
			if (string.IsNullOrEmpty(Config.GetCell(table, key)))
			{
				Config.SetCell(table, key, new Cell("Value", value.ToString()));
			}
		}
		#endregion
	}
}
