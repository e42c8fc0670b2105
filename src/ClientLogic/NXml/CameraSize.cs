namespace ClientLogic.NXml
{
	/// <summary>
	/// The range of the world cameras' orthographic size that the camera size option allows; the
	/// sizes the game is laid out for (240) lie inside it.
	/// </summary>
	public static class CameraSize
	{
		public const int Min = 180;
		public const int Max = 360;
	}
}
