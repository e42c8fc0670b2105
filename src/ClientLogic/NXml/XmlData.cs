namespace ClientLogic.NXml
{
	/// <summary>
	/// The client XML data sets, shared by every script. ReadXml fills them from the bundled
	/// resources; the character setting goes first because the animation frames look its groups up.
	/// </summary>
	public static class XmlData
	{
		public static NCharacter.CharacterSetting CharacterSetting = new NCharacter.CharacterSetting();
		public static NCharacter.Animation Animation = new NCharacter.Animation();
		public static PC PC = new PC();
		public static Camera Camera = new Camera();
		public static DummyAnimation DummyAnimation = new DummyAnimation();

		public static void ReadXml()
		{
			CharacterSetting.ReadXml();
			Animation.ReadXml();
			PC.ReadXml();
			Camera.ReadXml();
			DummyAnimation.ReadXml();
		}
	}
}
