/*
 * Keeps crystal shop preview weather particles within the preview area. When this object is named
 * WeatherEffectHelper, a collider named Collider leaves its trigger, and the preview effect is not
 * in its warp status, it shifts the child sprite toward the opposite side. The shift is the
 * rendered box collider's size minus 20. If the crystal shop or the store is not null, it then
 * wraps x into half that preview panel's width and pins y to half its height. Finally it clears
 * the parent animation's offset and replays its clip. A missing box collider, parent Animation or
 * child sprite stops the handling early.
 */
using UnityEngine;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NWeatherEffect
{
	public class WeatherCristalShopPreviewCollider : MonoBehaviour
	{
		public WeatherCristalShopPreviewCollider()
		{
		}

		private void OnTriggerExit(Collider other)
		{
			// Only the helper object reacting to the collider named Collider does any work.
			if(name == "WeatherEffectHelper" && other.name == "Collider")
			{
				var field = Static.Instance.Field;
				if(field.WeatherEffectCristalShopPreview.Control.Status == global::NGameObject.NControl.WeatherEffect.status.warp)
				{
					return;
				}
				var renderedCollider = field.WeatherEffectCristalShopPreview.Control.ColliderRoot.GetComponentInChildren<BoxCollider>();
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
				var objectX = transform.localPosition.x + parent.transform.localPosition.x;
				var objectY = transform.localPosition.y + parent.transform.localPosition.y;
			    // The bounds are the screen size modulo half the exiting collider's size, with min
			    // at the origin. For example, Screen.width 1280 and a bounds width of 1000 give
			    // max.x 280.
			    var width = Screen.width % (other.bounds.size.x / 2.0f);
			    var height = Screen.height % (other.bounds.size.y / 2.0f);
			    var min = new Vector3(0,0);
			    var max = new Vector3(width, height);
				// size.y feeds collWidth for vertical shifts and size.x feeds collHeight for
				// horizontal ones; for example, a size of 220 gives a shift of 200.
				var collWidth = renderedCollider.size.y - 20;
				var collHeight = renderedCollider.size.x - 20;
				if (objectX > max.x)
			    {
					// Past the right bound the sprite moves left by collHeight; the next branch
					// moves it right by the same amount.
					weatherSubObject.transform.localPosition = new Vector3(transform.localPosition.x + parent.transform.localPosition.x + -collHeight, transform.localPosition.y + parentY, transform.localPosition.z);
				}
				if (objectX < min.x)
			    {
					weatherSubObject.transform.localPosition = new Vector3(transform.localPosition.x + parent.transform.localPosition.x + collHeight, transform.localPosition.y + parentY, transform.localPosition.z);
				}
				if (objectY > max.y)
			    {
					// Past the top bound the sprite moves down by collWidth; the next branch moves
					// it up by the same amount.
					weatherSubObject.transform.localPosition = new Vector3(transform.localPosition.x + parentX, transform.localPosition.y + parent.transform.localPosition.y + -collWidth, transform.localPosition.z);
				}
				if (objectY < min.y)
			    {
					weatherSubObject.transform.localPosition = new Vector3(transform.localPosition.x + parentX, transform.localPosition.y + parent.transform.localPosition.y + collWidth, transform.localPosition.z);
				}
				// If both the crystal shop and the store are loaded, the store's panel is applied
				// last and its placement is the one kept.
				if (field.CristalShop != null)
				{
					var panel = NGUITools.FindInParents<UIPanel>(field.CristalShop.Control.Cart.Preview.WeatherEffect.AttachPoint);
					var pos = weatherSubObject.transform.localPosition;
					var posX = pos.x % (panel.GetViewSize().x / 2.0f);
					var posY = panel.GetViewSize().y / 2.0f;
					if (posY < 0)
					{
						posY *= -1;
					}
					weatherSubObject.transform.localPosition = new Vector3(posX, posY, 0.0f);
				}

				if (field.Store != null)
				{
					var store = field.Store.Control;
					// The store's preview catalog is cast to Preview to reach the view box that
					// holds this effect's attach point.
					var itemCatalog = store.Catalog.GetCatalog(global::NGameObject.NControl.NStore.Catalog.CatalogType.Preview);
					var preview = (itemCatalog as NGameObject.NControl.NStore.NCatalog.Preview);
					var viewBox = preview.ViewBox;
					var panel = NGUITools.FindInParents<UIPanel>(viewBox.WeatherEffect.AttachPoint);
					var pos = weatherSubObject.transform.localPosition;
					var posX = pos.x % (panel.GetViewSize().x / 2.0f);
					var posY = panel.GetViewSize().y / 2.0f;
					if (posY < 0)
					{
						posY *= -1;
					}
					weatherSubObject.transform.localPosition = new Vector3(posX, posY, 0.0f);
				}
				// The parent is reset and replayed on every path past the early returns, not only
				// when an edge check fires.
				parent.transform.localPosition = new Vector3(0.0f, 0.0f, parent.transform.localPosition.z);
				parent.Rewind();
				parent.Play(parent.clip.name);
			}
		}
	}
}
