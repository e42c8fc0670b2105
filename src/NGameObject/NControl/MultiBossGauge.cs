/*
 * Holds a slider, its background and foreground sprites and a portrait for a multi-boss gauge; it
 * registers no back button.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
	public class MultiBossGauge : IControl
	{
		public CUISlider		Slider;
		public CUISprite		SliderBackground;
		public CUISprite		SliderForeground;
		public CUISprite		Portrait;
		
		public override void SetBackButton()
		{
		}
	}
}
