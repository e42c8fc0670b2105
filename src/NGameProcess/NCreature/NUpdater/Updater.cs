/*
 * Declares a per-creature update entry point taking a creature and whether its node changed.
 */
using UnityEngine;

namespace NGameProcess.NCreature.NUpdater
{
	public class Updater
	{
		public Updater() {}

		public void Update(NGameObject.NObject.Creature creature, bool nodeChanged)
		{
		}
	}
}
