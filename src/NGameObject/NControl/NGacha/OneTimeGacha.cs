/*
 * Plays the single-draw reveal. Co locks keyboard input, builds a card hierarchy under a hidden
 * root, and starts four asynchronous texture loads. It then creates the text and effect clones and
 * waits each frame until all four load callbacks have run. Each callback stores its texture and
 * builds that layer's quad with Common.CreateMesh; the frame callback also shrinks the name text
 * to fit the frame. After that, Co positions the parts, sizes the effect cameras, steps through
 * the effects on timers, shows the card, enables the result buttons and unlocks input. LogicItem
 * must be set before Co starts, and Clear destroys what Co created.
 */
using System;
using Logic.NTable.NFlyweight.NItem;
using Logic.NFeature;
using NBase.NObject;
using UnityEngine;
using UIBase.NComponent;
using System.Collections.Generic;
using NBase.NProcess;
using NPerform = NBase.NProcess.NPerform;
using System.Collections;
using ClientLogic.Table.NFlyweight.NUI;
using ClientLogic.Table.NFlyweight.NItem;
using ClientLogic.Table.NFlyweight.NLanguage;

namespace NGameObject.NControl.NGacha
{
	public class OneTimeGacha : MonoBehaviour
	{
		/// <summary>
		/// CardRoot stays inactive until the reveal step, so the half-built card is not seen while
		/// textures load.
		/// </summary>
		private Common.Card		Card;
		private GameObject		CardRoot;

		public GameObject		BoxEffect1;
		public GameObject		BoxEffect2;
		public GameObject		FlashEffect;

		private GameObject		BoxEffect1Cloned;
		private GameObject		BoxEffect2Cloned;
		private GameObject		FlashEffectCloned;

        /// <summary>
        /// Scaled by the screen ratio and applied to UIForward2Camera before the first and second
        /// box effects.
        /// </summary>
        public float            Effect1CameraSize;
        public float            Effect2CameraSize;


		public Logic.NFeature.Item LogicItem;

		/// <summary>
		/// Each flag is set by its load callback; Co polls all four before continuing.
		/// </summary>
		private bool            isLoadCompleteFrame;
		private bool			isLoadCompleteGrade;
		private bool			isLoadCompleteIcon;
		private bool			isLoadCompleteUpgrade;

		public IEnumerator Co()
		{
			// Input stays locked until the final reveal step at the end of this coroutine.
			NBase.NProcess.NUpdater.Keyboard.Lock();

			NGameObject.NObject.Field Scene = NGameObject.NObject.Static.Instance.Field;
			GachaResultPopup Control	= Scene.GachaResultPopup.Control;

            // The buttons and under frame stay hidden or disabled until the card is shown.
            Control.ButtonConfirm.Disable();
            Control.ButtonRetry.Disable();
			Control.UnderFrame.SetActive( false );

			CardRoot				= new GameObject();
			CardRoot.transform.parent = NGameObject.NObject.Static.Instance.Field.Window.Form.GameEntity.GameObject.transform;
            CardRoot.name = "GachaCardRoot";
			CardRoot.SetActive( false );

            Card = new Common.Card();
            Card.gameObject = new GameObject();
			Card.gameObject.transform.parent = CardRoot.transform;
			Card.gameObject.name = "CardFrame";
			Card.gameObject.transform.localPosition = Vector3.zero;

			// FrameBackward is not created, so Card.OnDestroy skips it.
			Card.FrameForward		= new Common.Card.Context();
            Card.Icon = new Common.Card.Context();
			Card.Upgrade			= new Common.Card.Context();
			Card.Grade				= new Common.Card.Context();

			// Each layer gets its own child object, because CreateMesh adds components to it and
			// sets its position.
			Card.FrameForward.gamebject = new GameObject();
			Card.FrameForward.gamebject.name = "Frame";
			Card.FrameForward.gamebject.transform.parent = Card.gameObject.transform;

            Card.Icon.gamebject = new GameObject();
            Card.Icon.gamebject.name = "Icon";
            Card.Icon.gamebject.transform.parent = Card.gameObject.transform;

			Card.Grade.gamebject = new GameObject();
			Card.Grade.gamebject.name = "Grade";
			Card.Grade.gamebject.transform.parent = Card.gameObject.transform;

			Card.Upgrade.gamebject = new GameObject();
			Card.Upgrade.gamebject.name = "Upgrade";
			Card.Upgrade.gamebject.transform.parent = Card.gameObject.transform;

			// The client-side item data is reached through the pair of the logic flyweight with an
			// as cast; the rest of Co uses it without a null check.
			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = LogicItem.Base.Flyweight;
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientItemFlyweight = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			string framePath = "DynamicTexture/Gacha/V2/ui_item_card_bg_b";
			string starPath = "DynamicTexture/Gacha/V2/inven_item_star";
			string gradePath = clientItemFlyweight.Equip.Grade.GachaIconName02.Value;
            

			#region 이미지 불러오기
			
			//Frame
			NBase.NObject.NFlyweight.Asset frameAssetFlyweight				= NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert( framePath, false );
			// The matching callback receives the loaded texture and builds that layer's quad.
			NBase.NObject.Resource.Texture frameTexture						= NPerform.Resource.AsyncLoadTexture( frameAssetFlyweight, null, LoadCompleteCardFrame, null, 200 );

			//Icon
			ClientLogic.Table.NFlyweight.NUI.Icon.BinaryFlyweight iconFlyweight = ClientLogic.Table.NFlyweight.NUI.Icon.Static.Instance.BinaryContainer.SearchCode( clientItemFlyweight.IconName );
			NBase.NObject.NFlyweight.Asset IconAssetFlyweight				= NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert( iconFlyweight.Path, false );
			NBase.NObject.Resource.Texture iconTexture						= NPerform.Resource.AsyncLoadTexture( IconAssetFlyweight, null, LoadCompleteIcon, null, 200 );

			//Grade
			NBase.NObject.NFlyweight.Asset gradeIconAssetFly				= NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert( gradePath, false );
			NBase.NObject.Resource.Texture gradeTexture						= NPerform.Resource.AsyncLoadTexture( gradeIconAssetFly, null, LoadCompleteGrade, null, 200 );

			//Upgrade (Star)
			ClientLogic.Table.NFlyweight.NUI.Icon.BinaryFlyweight upgradeIconFlyweight = ClientLogic.Table.NFlyweight.NUI.Icon.Static.Instance.BinaryContainer.SearchCode( clientItemFlyweight.Equip.Grade.IconName.Value );
			NBase.NObject.NFlyweight.Asset upgradeIconAssetFly				= NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert( starPath, false );
			NBase.NObject.Resource.Texture upgradetexture					= NPerform.Resource.AsyncLoadTexture( upgradeIconAssetFly, null, LoadCompleteUpgrade, null, 200 );

			#endregion

            // This covers the four layer objects that exist now; text objects created later get
            // the same layer inside Common.CreateText.
            NGameObject.NObject.NField.Layer.ChangeLayersRecursively( CardRoot.transform, NGameObject.NObject.NField.Layer.UI_Forward_1 );

			//NAME
			string itemName = Language.Static.Instance.GetMessage( clientItemFlyweight.Language );

            Card.nameTextObject = new GameObject();
			Card.nameTextObject.name = "Name";
			Card.nameTextObject.transform.parent = Card.gameObject.transform;
			// LoadCompleteCardFrame reads this object's renderer, so the name text must exist by
			// the time the frame load completes.
			Common.CreateText( itemName, Card.nameTextObject, 255, 255, 255, 50 );

			//TYPE
			string partsName = Language.Static.Instance.GetMessage( clientItemFlyweight.Equip.Parts.Language.Value );
			// The localized template is filled with the part name through string.Format.
			string descItemType = Language.Static.Instance.GetMessage( "GachaResultPopup_Item_Type" );
			descItemType = string.Format( descItemType, partsName );

			Card.typeTextObject = new GameObject();
			Card.typeTextObject.name = "Type";
			Card.typeTextObject.transform.parent = Card.gameObject.transform;
			Common.CreateText( descItemType, Card.typeTextObject, 73, 48, 20, 40 );

			//LEVEL
			string descItemLevel = Language.Static.Instance.GetMessage( "GachaResultPopup_Item_Level" );
			descItemLevel = string.Format( descItemLevel, itemFlyweight.Equip.Level );

			Card.levelTextObject = new GameObject();
			Card.levelTextObject.name = "Level";
			Card.levelTextObject.transform.parent = Card.gameObject.transform;
			Common.CreateText( descItemLevel, Card.levelTextObject, 255, 36, 0, 40 );

			//강화수치
			Card.upgradeTextObject = new GameObject();
			Card.upgradeTextObject.name = "UpgradeText";
			Card.upgradeTextObject.transform.parent = Card.gameObject.transform;
			// The upgrade count is shown as plain digits, and the same count is stored for the
			// hide check after loading.
			Common.CreateText( this.LogicItem.Equip.Count.ToString(), Card.upgradeTextObject, 224, 53, 25, 40 );
			Card.upgradeCount = this.LogicItem.Equip.Count;

			//이펙트 관련
			BoxEffect1Cloned	= Instantiate(BoxEffect1) as GameObject;
			BoxEffect1Cloned.SetActive( false );
			BoxEffect1Cloned.transform.parent = NGameObject.NObject.Static.Instance.Field.Window.Form.GameEntity.GameObject.transform;
			NGameObject.NObject.NField.Layer.ChangeLayersRecursively( BoxEffect1Cloned.transform, NGameObject.NObject.NField.Layer.UI_Forward_2 );

			BoxEffect2Cloned	= Instantiate(BoxEffect2) as GameObject;
			BoxEffect2Cloned.SetActive( false );
			BoxEffect2Cloned.transform.parent = NGameObject.NObject.Static.Instance.Field.Window.Form.GameEntity.GameObject.transform;
			NGameObject.NObject.NField.Layer.ChangeLayersRecursively( BoxEffect2Cloned.transform, NGameObject.NObject.NField.Layer.UI_Forward_2 );

			FlashEffectCloned	= Instantiate(FlashEffect) as GameObject;
			FlashEffectCloned.SetActive( false );
			FlashEffectCloned.transform.parent = NGameObject.NObject.Static.Instance.Field.Window.Form.GameEntity.GameObject.transform;
			NGameObject.NObject.NField.Layer.ChangeLayersRecursively( FlashEffectCloned.transform, NGameObject.NObject.NField.Layer.UI_Forward_2 );


			// There is no timeout: the loop ends only after all four callbacks have run.
			while (!isLoadCompleteFrame || !isLoadCompleteGrade || !isLoadCompleteIcon || !isLoadCompleteUpgrade )
			{
				yield return null;
			}


			BoxEffect1Cloned.SetActive(true);
			BoxEffect2Cloned.SetActive(false);
			FlashEffectCloned.SetActive(false);

			// 사이즈 변경
			float ratio		= UnityEngine.Screen.height / (UnityEngine.Screen.width / 16f) / 9f;
            float size      = Scene.Camera.GameCamera.orthographicSize;
			Scene.Camera.UIForward2Camera.orthographicSize	= ratio * Effect1CameraSize;
			Scene.Camera.UIForward1Camera.orthographicSize	= ratio * 360;

            Gacha GachaControl = Scene.Gacha.Control;

            // CreateMesh centred the icon at scale 1, so the offset is recomputed for the 1.5x
            // scale. A 128x128 icon gets x = -96 and y = 52 + 96 = 148, which centres the enlarged
            // quad 52 units above the card centre.
            float x = -(this.Card.Icon.texture.Value.width * 1.5f / 2.0f);
            float y = 52.0f + ( this.Card.Icon.texture.Value.height * 1.5f / 2.0f);

            Card.Icon.gamebject.transform.localPosition = new Vector3(x, y, -1);
            Card.Icon.gamebject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

			// Grade
			Card.Grade.gamebject.transform.localPosition		= new Vector3(-43f, 96f, -1f);

			// Upgrade
			Card.Upgrade.gamebject.transform.localPosition		= new Vector3(23.7f, 101.6f, -2f);

			Card.nameTextObject.transform.localPosition			= new Vector3(0f, -22.1f, -1f);
			Card.typeTextObject.transform.localPosition			= new Vector3(0f, -68.51f, -1f);
			Card.levelTextObject.transform.localPosition		= new Vector3(0f, -93.28f, -1f);


			Card.upgradeTextObject.transform.localPosition		= new Vector3(37.3f, 86.7f, -3f);
			
			// With no upgrades, both the star and its number are hidden.
			if( Card.upgradeCount == 0 ) 
			{
				Card.Upgrade.gamebject.SetActive(false);
				Card.upgradeTextObject.SetActive(false);
			}
			
			// Box effect 1 starts once loading ends, the flash 0.8 s later, and box effect 2
			// together with the card 1 s after that.
			yield return new WaitForSeconds( 0.8f );
			FlashEffectCloned.SetActive(true);

			yield return new WaitForSeconds( 1f );

			size							= Scene.Camera.GameCamera.orthographicSize;
			// The effect camera is resized for the second box effect before that effect is
			// activated.
			Scene.Camera.UIForward2Camera.orthographicSize	= ratio * Effect2CameraSize;
			BoxEffect2Cloned.SetActive(true);

			CardRoot.SetActive( true );

			// On a free draw only Confirm is enabled and it is moved to x = 0, while Retry stays
			// disabled; otherwise both buttons are enabled.
			if( GachaControl.currentGachaShopFly.Free.Value )
            {
                Scene.GachaResultPopup.Control.ButtonConfirm.Enable();

				Vector3 localposition = Scene.GachaResultPopup.Control.ButtonConfirm.transform.localPosition;
				localposition.x = 0;
				Scene.GachaResultPopup.Control.ButtonConfirm.transform.localPosition = localposition;
            }
            else
            {
                Scene.GachaResultPopup.Control.ButtonConfirm.Enable();
                Scene.GachaResultPopup.Control.ButtonRetry.Enable();
            }

			Scene.GachaResultPopup.Control.UnderFrame.SetActive( true );
			NBase.NProcess.NUpdater.Keyboard.Unlock();

			yield break;
		}

		/// <summary>
		/// Builds the frame quad, then lowers the name's font size one step at a time until its
		/// rendered width is under the frame width minus 10. Example: a 300-pixel frame gives a
		/// limit of 290. The root is activated briefly so the renderer reports real bounds, and its
		/// previous state is restored afterwards.
		/// </summary>
		private void LoadCompleteCardFrame( NBase.NObject.Resource.Texture resource )
		{
			isLoadCompleteFrame = true;
			Card.FrameForward.texture = resource;
			Common.CreateMesh( this.Card.FrameForward, 1f );

			//사이즈조절
			bool wasRootActive = CardRoot.activeSelf;
			CardRoot.SetActive( true );
			MeshRenderer frameMesh = Card.nameTextObject.GetComponent<MeshRenderer>();
			float nameWidth = frameMesh.bounds.size.x;
			int frameWidth = Card.FrameForward.texture.Value.width - 10;

			while ( nameWidth >= frameWidth )
			{
				TextMesh textMesh = Card.nameTextObject.GetComponent<TextMesh>() ;
				textMesh.fontSize -= 1;

				nameWidth = frameMesh.bounds.size.x;
			}
			CardRoot.SetActive( wasRootActive );
		}

		/// <summary>
		/// Stores the icon texture and builds its quad; Co later rescales and repositions it.
		/// </summary>
		private void LoadCompleteIcon( NBase.NObject.Resource.Texture resource )
		{
			isLoadCompleteIcon = true;
			Card.Icon.texture = resource;
			Common.CreateMesh( this.Card.Icon, 1f );
		}

		/// <summary>
		/// Stores the grade texture and builds its quad; Co later moves it to a fixed spot.
		/// </summary>
		private void LoadCompleteGrade( NBase.NObject.Resource.Texture resource )
		{
			isLoadCompleteGrade = true;
			Card.Grade.texture = resource;
			Common.CreateMesh( this.Card.Grade, 1f );
		}

		/// <summary>
		/// Stores the star texture and builds its quad; Co hides it when the upgrade count is zero.
		/// </summary>
		private void LoadCompleteUpgrade( NBase.NObject.Resource.Texture resource )
		{
			isLoadCompleteUpgrade = true;
			Card.Upgrade.texture = resource;
			Common.CreateMesh( this.Card.Upgrade, 1f );
		}

        /// <summary>
        /// Card.OnDestroy frees the layer meshes, materials and textures. Destroying CardRoot
        /// removes Card.gameObject and the text objects beneath it, and the three effect clones are
        /// destroyed separately.
        /// </summary>
        public void Clear()
        {
            if ( this.Card != null )
                this.Card.OnDestroy();

            if ( null != CardRoot )
            {
                UnityEngine.Object.Destroy( CardRoot );
                CardRoot = null;
            }

			UnityEngine.Object.Destroy( BoxEffect1Cloned );
			BoxEffect1Cloned = null;

			UnityEngine.Object.Destroy( BoxEffect2Cloned );
			BoxEffect2Cloned = null;

			UnityEngine.Object.Destroy( FlashEffectCloned );
			FlashEffectCloned = null;
        }
	}
}
