namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
	/// <summary>
	/// A shot bullet: the tween bullet, which flies it on the curve type of its visual (a straight
	/// flight for the Linear type).
	/// </summary>
	public class Bullet : TweenBullet
	{
	}
}
