/// <summary>
/// String keys shared by the logic and the client: equip part codes (Parts.Code) and the option
/// keys of the config table, each spelled as the table spells it.
/// </summary>
public static class StringRef
{
	public const string DamageSkin = "DamageSkin";
	public const string Weapon = "Weapon";

	public const string Option_MyEffectView = "MyEffectView";
	public const string Option_MyServantView = "MyServantView";
	public const string Option_MyDamageFontView = "MyDamageFontView";
}
