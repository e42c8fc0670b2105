/*
 * Holds an effect's sound path, its name and the sprite animation that plays it.
 */
using UnityEngine;

using UBNC = UIBase.NComponent;

namespace NGameObject.NControl.NEliteEffect
{
	public class EffectData : MonoBehaviour
	{
		public string SoundPath;
		public string EffectName;
		public UBNC.CUIPackedSprite EffectAnim;
	}
}
