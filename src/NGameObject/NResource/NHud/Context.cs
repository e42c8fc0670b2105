/*
 * Load request data for a HUD element: source flyweight, field agent, name tag index, text,
 * vertical offset, active flag and icon index.
 */
namespace NGameObject.NResource.NHud
{
	public class Context : IContext
	{
		public Swift.Infra.NFlyweight.AFlyweight flyweight;

		public NObject.NField.Agent agent;

		public int nameTagIndex;

		public string text;

		public float offsetY;

		public bool isActive;

		public int iconIndex;
	}
}
