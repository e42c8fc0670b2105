/*
 * Ends the weather effect. Each frame it compares the server tick with endTick, set by Initialize,
 * and calls CloseWeatherEffectPlay once that tick is reached.
 */
using UnityEngine;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NWeatherEffect
{
	public class Alam : MonoBehaviour
	{
		private ulong endTick;
		public Alam()
		{
		}

		public void Initialize(ulong endTick)
		{
			this.endTick = endTick;
		}

		private void Update()
		{
			ulong status = Logic.Static.Entity.ServerTick;
			if (endTick <= status)
			{
				WeatherEffect.CloseWeatherEffectPlay();
			}
		}
	}
}
