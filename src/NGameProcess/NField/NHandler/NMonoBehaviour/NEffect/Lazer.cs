namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
	/// <summary>
	/// A laser bullet: the chain component, which times a laser visual with its laser updater.
	/// </summary>
	public class Lazer : Chain
	{
	}
}
