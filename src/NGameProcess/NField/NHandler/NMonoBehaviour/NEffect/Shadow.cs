namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
	/// <summary>
	/// The shadow visual of a buff: shown like the buff's other visuals while the buff lasts.
	/// </summary>
	public class Shadow : Buff
	{
	}
}
