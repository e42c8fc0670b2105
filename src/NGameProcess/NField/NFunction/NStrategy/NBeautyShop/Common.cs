/*
 * Shared helpers for the beauty-shop part strategies: building a preview look from the current
 * user, drawing a head model into a list item, and deciding how an entry is paid for. For each
 * list entry, a strategy calls CreateBaseDrawData, swaps its own part into the result, then passes
 * it to CreateHead.
 */
using Swift.Infra.NFlyweight;
using NGameProcess.NStatic;
using NGameObject.NObject.NStatic;
using NGameObject.NObject;

namespace NGameProcess.NField.NFunction.NStrategy.NBeautyShop
{
	public static class Common
	{
		/// <summary>
		/// Starts from the user's full current appearance, then removes the accessory, vehicle,
		/// title, chair and effect slots listed below from DicSuit.
		/// </summary>
		public static CharacterDrawData CreateBaseDrawData()
		{
			CharacterDrawData drawData = new CharacterDrawData();

			//커스터마이즈 목록 적용
			NGameProcess.NStatic.NFunction.CharacterDrawData.Update( drawData, Logic.Static.Entity.User );

			//해당 뷰티샵에선 모자/반지/귀걸이/안경 등은 보이지 않아야 함
			var removeFlyweights = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NItem.Parts.Flyweight>();

			foreach( var keyValue in drawData.DicSuit )
			{
				var binaryFlyweights = keyValue.Value;
				var partsCode = keyValue.Key.Code.Value;

				// The condition holds only when the code matches none of the listed strings; such
				// entries are kept, and every listed one is queued for removal.
				if(
					"Cap" != partsCode && 			//모자
					"Cap_Cash" != partsCode && 		//모자
					"EarAcc" != partsCode && 		//귀걸이
					"Medal" != partsCode && 		//목걸이
					"Vehicle" != partsCode && 		//탈것
					"Forehead" != partsCode && 		//이마
					"EyeAcc" != partsCode && 		//안경
					"Cap_Cash" != partsCode && 		//모자
					"EarAcc_Cash" != partsCode && 	//귀걸이
					"Forehead_Cash" != partsCode && //이마
					"EyeAcc_Cash" != partsCode && 	//안경
					"Title" != partsCode && 		//칭호
					"Chair" != partsCode && 		//의자
					"Effect" != partsCode && 		//이펙트
					"Ring" != partsCode && 			//반지
					"Ring_Cash" != partsCode && 	//반지
					"Pendant" != partsCode			//목걸이
				)
				{
					continue;
				}

				removeFlyweights.Add( keyValue.Key );
			}
		
			// Removal runs in a second loop so DicSuit is not changed while it is being
			// enumerated.
			foreach( var flyweight in removeFlyweights )
			{
				drawData.DicSuit.Remove( flyweight );
			}
			return drawData;
		}

		/// <summary>
		/// Adds a UI creature on the UIMain layer under the attach object, then sizes and places it
		/// from the camera settings.
		/// </summary>
		public static Creature CreateHead( CharacterDrawData drawData, UnityEngine.GameObject attachObject, UISprite attachPoint )
		{
			int uiCameraLayer = UnityEngine.LayerMask.NameToLayer( "UIMain" );
			Creature chracter = NGameProcess.NCreature.Character.AddUICreatureComponent( attachObject, false, uiCameraLayer, attachPoint, drawData, true );

			if( UIBase.UIMain.Instance.CameraManager.UiPixelResizeCtrl )
			{
				float baseScale = UIBase.UIMain.Instance.CameraManager.MainCamera.orthographicSize;

				// UiRatio is truncated to a whole number and rounded up when its fraction is at
				// least 0.85. For example, 1.9 gives 1 with remnant 0.9, and then 2.
				float baseUiRatio = (int)( UIBase.UIMain.Instance.CameraManager.UiRatio / 1.0f );
	            float remnant = UIBase.UIMain.Instance.CameraManager.UiRatio % 1.0f;
	            if( 0.85 <= remnant )
	            { 
					++baseUiRatio;
	            }

				chracter.GameObject.transform.localScale = new UnityEngine.Vector3( 2.0f, 2.0f, 1.0f );
				// Scaling only applies when UiRatio is within 0.15 of a whole number; otherwise x
				// and y stay 2. With orthographicSize 1 and UiRatio 2.1, the else branch gives 2 /
				// 2 * 1 = 1.
				if( 0.0f > baseScale )
				{
					if( 0.15 >= remnant || 0.85 <= remnant )
					{ 
						chracter.GameObject.transform.localScale *= baseUiRatio;
		                chracter.GameObject.transform.localScale *= baseScale;
					}
				}
				else
				{
					if( 0.15 >= remnant || 0.85 <= remnant )
					{ 
						chracter.GameObject.transform.localScale /= baseUiRatio;
		                chracter.GameObject.transform.localScale *= baseScale;
					}
				}
				// z is reset to 1 after the multiplications.
				chracter.GameObject.transform.localScale = new UnityEngine.Vector3( chracter.GameObject.transform.localScale.x, chracter.GameObject.transform.localScale.y, 1.0f );
				
				chracter.GameObject.transform.localPosition = new UnityEngine.Vector3( 10.0f ,-45.0f, -500.0f );
			}
			else
			{
				chracter.GameObject.transform.localScale = new UnityEngine.Vector3( 1.5f, 1.5f, 1.0f );
				chracter.GameObject.transform.localPosition = new UnityEngine.Vector3( 0.0f, -30.0f, -500.0f );
			}
			
			//사용하지 않는 정보는 정리한다.
			foreach( var keyValue in ClientLogic.NXml.XmlData.CharacterSetting.NodeTree )
			{
				// Nodes whose parent is the head node keep their resources; the resources of every
				// other setting node are cleared.
				if( keyValue.Value.Parent == ClientLogic.NXml.XmlData.CharacterSetting.Head )
				{
					continue;
				}

				chracter.ClearResource( keyValue.Value );
			}

			return chracter;
		}

		/// <summary>
		/// A coupon wins when the entry names a coupon item and the user's bag holds at least one
		/// of it. Otherwise the UseCommonCost flag picks the shared crystal price, and the fallback
		/// is the per-item crystal cost.
		/// </summary>
		public static ESpendType GetSpendType( Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight flyweight )
		{
			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item = flyweight.Coupon;
			if( null != item )
			{
				Logic.NFeature.NProperty.Bag.Sort sort;
				bool contains = Logic.Static.Entity.User.Bag.SortTree.TryGetValue( item, out sort );
				if( contains
					&& 0 < sort.StackCount
				)
				{
					return ESpendType.Coupon;
				}
			}

			if( flyweight.UseCommonCost.Value )
			{
				return ESpendType.CommonCrystal;
			}
			return ESpendType.IndividualCrystal;
		}

		public enum ESpendType
		{
			Coupon,
			CommonCrystal,
			IndividualCrystal,
		}
	}
}
