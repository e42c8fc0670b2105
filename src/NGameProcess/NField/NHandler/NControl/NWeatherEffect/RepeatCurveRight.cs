/*
 * Restarts a weather particle's right-curving animation each time OnFinished runs. The effect's
 * direction picks the clip and which local offset is added to the child sprite. The clip is then
 * rewound and played again. On the UIMain layer the crystal shop preview effect is used and the
 * sprite is placed within the preview panel; on other layers the field weather effect is used. If
 * no child sprite exists or the direction is not one of the four listed, it returns and the clip
 * is not restarted.
 */
using UnityEngine;
using Logic.NTable.NFlyweight.NItem;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl.NWeatherEffect
{
	public class RepeatCurveRight : MonoBehaviour
	{
		public RepeatCurveRight()
		{
		}

		public void OnFinished()
		{
			Field field = Static.Instance.Field;
			WeatherEffect weatherEffect = null;
			bool isMobile = false;
			var width = 0.0f;
			var height = 0.0f;
			// Objects on UIMain belong to the shop preview; all other layers belong to the field
			// effect.
			if (gameObject.layer != Layer.UIMain)
			{
				weatherEffect = field.WeatherEffect.Control;
			}
			else
			{
				weatherEffect = field.WeatherEffectCristalShopPreview.Control;
				isMobile = true;
				// The view size of the panel above the preview attach point bounds the placement
				// step.
				var panel = NGUITools.FindInParents<UIPanel>(field.CristalShop.Control.Cart.Preview.WeatherEffect.AttachPoint);
				width = panel.GetViewSize().x;
				height = panel.GetViewSize().y;
			}

			float X = transform.localPosition.x;
			float Y = transform.localPosition.y;
			EzPackedSprite weatherSubObject = GetComponentInChildren<EzPackedSprite>();
			if (null == weatherSubObject)
			{
				return;
			}

			string animClip = string.Empty;
			switch (weatherEffect.ItemFlyweight.WeatherEffect.Direction)
			{
				// Vertical directions shift the sprite's y by Y, and horizontal ones shift its x
				// by X.
				case Item.BinaryWeatherEffect.EDirection.Top:
					weatherSubObject.transform.localPosition = new Vector3(weatherSubObject.transform.localPosition.x, weatherSubObject.transform.localPosition.y + Y, weatherSubObject.transform.localPosition.z);
					animClip = "CurveRight";
					break;
				case Item.BinaryWeatherEffect.EDirection.Bottom:
					weatherSubObject.transform.localPosition = new Vector3(weatherSubObject.transform.localPosition.x, weatherSubObject.transform.localPosition.y + Y, weatherSubObject.transform.localPosition.z);
					animClip = "CurveRightBottom";
					break;
				case Item.BinaryWeatherEffect.EDirection.Left:
					weatherSubObject.transform.localPosition = new Vector3(weatherSubObject.transform.localPosition.x + X, weatherSubObject.transform.localPosition.y, weatherSubObject.transform.localPosition.z);
					animClip = "CurveRightLeft";
					break;
				case Item.BinaryWeatherEffect.EDirection.Right:
					weatherSubObject.transform.localPosition = new Vector3(weatherSubObject.transform.localPosition.x + X, weatherSubObject.transform.localPosition.y, weatherSubObject.transform.localPosition.z);
					animClip = "CurveRightRight";
					break;
				default:
					return;
			}

			if (isMobile)
			{
				var pos = weatherSubObject.transform.localPosition;
				// x is wrapped into half the panel width and y is pinned to half the panel height,
				// made positive. For example, width 600 with x 350 gives x 50, and height 200
				// gives y 100.
				var posX = pos.x % (width / 2.0f);
				var posY = height / 2.0f;
				if(posY < 0)
				{
					posY *= -1;
				}
				weatherSubObject.transform.localPosition = new Vector3(posX, posY, 0.0f);
			}

			var weatherAnim = GetComponent<Animation>();
			// The clip is rewound first so that Play runs it again from time zero.
			weatherAnim.Rewind();
			weatherAnim.Play(animClip);
		}
	}
}
