/*
 * Load request data for a guild mark over a field agent: the icon position, the mark flyweight to
 * use and whether the mark is active.
 */
using NGameObject.NObject.NField;
using UnityEngine;
namespace NGameObject.NResource.NHud
{
	public class GuildMarkContext : IContext
	{
		public NGameObject.NObject.NField.Agent agent;
		public Vector3 iconPosition;
		public ClientLogic.Table.NFlyweight.NGuild.Mark.BinaryFlyweight flyweight;
		public bool isActive;
	}
}
