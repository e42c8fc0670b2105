/*
 * Fades every sprite of a damage font from alpha 1 toward 0 between the XML start and end times,
 * both measured from the display start time.
 */
using UnityEngine;
using NDamage.NXml.NAnimation;
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NDamageFont.NObjectProperty
{
	public class ChangeAlpha : IAction
	{
		private float _startTime;
		private float _duration;
		private readonly List<FontSprite> _listSpriteInfo = new List<FontSprite>();

		public ChangeAlpha(ref List<FontSprite> list, float standardTime, Alpha xmlData)
		{
			// Keeps the caller's list itself, so the action changes the very sprites the font
			// holds.
			_listSpriteInfo = list;

			_startTime = standardTime + xmlData.StartTime;
			_duration = xmlData.EndTime - xmlData.StartTime;
		}

		/// <summary>
		/// Restores full alpha so pooled sprites start opaque when reused.
		/// </summary>
		public void Destroy()
		{
			foreach (var fontSprite in _listSpriteInfo)
			{
				var amount = fontSprite.PackedSprite.color;
				amount.a = 1.0f;
				fontSprite.PackedSprite.SetColor(amount);
			}
		}

		public void Update()
		{
			// Before the start time the sprites' alpha is left as it is.
			if ((Time.time - _startTime) < 0) return;

			// E.g. StartTime 0.3 and EndTime 0.8 give a duration of 0.5; at 0.55 s after display
			// the ratio is 0.5, so alpha is 0.5.
			var ratio = (Time.time - _startTime) / _duration;

			var value = 1.0f - ratio;

			foreach (var fontSprite in _listSpriteInfo)
			{
				var amount = fontSprite.PackedSprite.color;
				amount.a = value;
				fontSprite.PackedSprite.SetColor(amount);
			}
		}
	}
}
