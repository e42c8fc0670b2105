/*
 * Wraps field weather particles around the visible screen. When this object is named
 * WeatherEffectHelper and a collider named Collider leaves its trigger, and the field weather
 * effect is not in its warp status, it compares the object's position with the screen corners in
 * world space. It then moves the child sprite to the opposite edge, clears the parent animation's
 * offset and replays its clip. Missing box collider, parent Animation or child sprite stops the
 * handling.
 */
using UnityEngine;

using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NWeatherEffect
{
	public class WeatherCollider : MonoBehaviour
	{
		public WeatherCollider()
		{
		}

		private void OnTriggerExit(Collider other)
		{
			// Only the helper object reacting to the collider named Collider does any work.
			if(name == "WeatherEffectHelper" && other.name == "Collider")
			{
				var field = Static.Instance.Field;
				if(field.WeatherEffect.Control.Status == global::NGameObject.NControl.WeatherEffect.status.warp)
				{
					return;
				}
				var renderedCollider = field.WeatherEffect.Control.ColliderRoot.GetComponentInChildren<BoxCollider>();
				if(null == renderedCollider)
				{
					return;
				}

				var parent = GetComponentInParent<Animation>();
				if(null == parent)
				{
					return;
				}

				var weatherSubObject = GetComponentInChildren<EzPackedSprite>();
				if(null == weatherSubObject)
				{
					return;
				}

			    var parentX = parent.transform.localPosition.x;
				var parentY = parent.transform.localPosition.y;
			    // The object's position is its local position plus the animated parent's offset.
			    // For example, 50 + 600 = 650, which exceeds a max.x of 640, so the sprite goes to
			    // min.x.
			    var objectX = transform.localPosition.x + parent.transform.localPosition.x;
			    var objectY = transform.localPosition.y + parent.transform.localPosition.y;
			    var cam = Static.Instance.Field.Camera.GameCamera;
			    // Passing the screen corners (0,0) and (width,height) through the game camera
			    // gives the visible world bounds.
			    var min = cam.ScreenToWorldPoint(new Vector3(0, 0));
			    var max = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
				var collWidth = renderedCollider.size.y - 20;
				var collHeight = renderedCollider.size.x - 20;

				// The four edge checks are independent, so an x check and a y check can both act
				// in one call.
				if (objectX > max.x)
			    {
					weatherSubObject.transform.localPosition = new Vector3(min.x, transform.localPosition.y + parentY, transform.localPosition.z);
					// Zeroing the parent offset and rewinding starts the path again from the new
					// edge.
					parent.transform.localPosition = new Vector3(0.0f, 0.0f, parent.transform.localPosition.z);
					parent.Rewind();
					parent.Play(parent.clip.name);
				}
				if (objectX < min.x)
			    {
					weatherSubObject.transform.localPosition = new Vector3(max.x, transform.localPosition.y + parentY, transform.localPosition.z);
					parent.transform.localPosition = new Vector3(0.0f, 0.0f, parent.transform.localPosition.z);
					parent.Rewind();
					parent.Play(parent.clip.name);
				}
				if (objectY > max.y)
			    {
					weatherSubObject.transform.localPosition = new Vector3(transform.localPosition.x + parentX, min.y, transform.localPosition.z);
					parent.transform.localPosition = new Vector3(0.0f, 0.0f, parent.transform.localPosition.z);
					parent.Rewind();
					parent.Play(parent.clip.name);
				}
				if (objectY < min.y)
			    {
					weatherSubObject.transform.localPosition = new Vector3(transform.localPosition.x + parentX, max.y, transform.localPosition.z);
					parent.transform.localPosition = new Vector3(0.0f, 0.0f, parent.transform.localPosition.z);
					parent.Rewind();
					parent.Play(parent.clip.name);
				}
			}
		}
	}
}
