/*
 * Plays a frame-synced reveal effect for a jewel transform result. Other code sets
 * isPopupLoadComplete. The next Update consumes that flag, starts the bloom animation, looks up a
 * UITexture on each of the three material sprites and plays the sound at SoundPath. After that,
 * the bloom animation's current frame index picks a step on each Update. Frames 1 to 8 move three
 * material objects toward the origin while raising their alpha, frames 9 to 11 swap them for a
 * fading white backdrop and show the result panel, and frame 17 hides the effect.
 */
using NBase.NObject.NFlyweight;
using UIBase;
using UIBase.NComponent;
using UIBase.NObject;
using UnityEngine;

namespace NGameObject.NControl
{
    public class JewelTransformResultPopup : IControl
	{
		/// <summary>
		/// World-position offsets for the three material objects: object 1 sits on +Y, object 2 on
		/// -X and object 3 on +X, all at the same distance from the origin. position7 also gives
		/// the alpha at frame 1.
		/// </summary>
		[HideInInspector]
		private const float position1 = 0.6f;
		[HideInInspector]
		private const float position2 = 0.62f;
		[HideInInspector]
		private const float position3 = 0.64f;
		[HideInInspector]
		private const float position4 = 0.66f;
		[HideInInspector]
		private const float position5 = 0.66f;
		[HideInInspector]
		private const float position6 = 0.6f;
		[HideInInspector]
		private const float position7 = 0.1f;
		[HideInInspector]
		private const float position8 = 0.0f;

		public GameObject JewelTransformResultPopupVisible;
		public CUISprite JewelTransformResultItemSprite;
		public CUIText JewelTransformResultItemLabel;
		public CUIText JewelTransformResultOptionLabel;
		public CUIButton JewelTransformResultButton;
		public CUIButton JewelTransformResultXButton;

		public GameObject EffectVisible;

		public string EffectBloomName;
		public CUIPackedSprite EffectBloomAnim;

		public string EffectBlingName;
		public CUIPackedSprite EffectBlingAnim;

		public GameObject EffectMaterial1Object;
		public GameObject EffectMaterial2Object;
		public GameObject EffectMaterial3Object;

		public CUISprite EffectMaterial1Sprite;
		public CUISprite EffectMaterial2Sprite;
		public CUISprite EffectMaterial3Sprite;

		public GameObject EffectWhiteBackObject;
		public UISprite EffectWhiteBackSprite;
		public GameObject EffectWidget;
		public GameObject EffectWidgetBling;

		public string SoundPath;

		/// <summary>
		/// Update fills these in when it consumes isPopupLoadComplete. The frame switch writes
		/// their color, so they stay null until the load flag has been handled.
		/// </summary>
		[HideInInspector]
		public UITexture EffectMaterial1UITexture;
		[HideInInspector]
		public UITexture EffectMaterial2UITexture;
		[HideInInspector]
		public UITexture EffectMaterial3UITexture;

		/// <summary>
		/// Set from outside to start the effect. Update clears it on first read, so each set runs
		/// the animation start, texture lookup and sound once.
		/// </summary>
		[HideInInspector]
		public bool isPopupLoadComplete;

		/// <summary>
		/// Holds the last frame index seen while the bloom animation was playing. When playback
		/// stops, a value above 0 tells Update that the effect ran and must be torn down.
		/// </summary>
		[HideInInspector]
		private int SaveCurrentFrameIndex;
		
		/// <summary>
		/// Registers the X button, not the main result button, through StackBackButton.Push.
		/// </summary>
		public override void SetBackButton()
		{
			StackBackButton.Push(JewelTransformResultXButton);
		}

		public override void SetTutorial()
		{

		}

		/// <summary>
		/// The animation check runs before the load flag. On the Update that consumes
		/// isPopupLoadComplete, the newly started animation is only inspected from the next Update
		/// on.
		/// </summary>
		public void Update()
		{
			if (null != EffectBloomAnim)
			{
				bool is_play = EffectBloomAnim.Sprite.IsAnimating();

				if (is_play == true)
				{
					int idx = EffectBloomAnim.Sprite.GetCurAnim().GetCurrentFrameIndex();
					//보호코드용으로 Save 변수에 캐쉬
					SaveCurrentFrameIndex = idx;
					
					// Only the exact frame reached on this Update is applied, so a frame skipped
					// between two Updates never has its step run. The teardown at frame 17 and in
					// the stopped branch hides every effect object no matter which steps ran.
					switch (idx)
					{
						case 0:

							break;

						case 1:

							// At frame 1 the objects sit 0.6 from the origin at alpha 0.1. Frame 3
							// gives 0.64 and alpha 0.4, frame 7 pulls them in to 0.1 at full
							// alpha, and frame 8 puts all three at the origin.
							EffectMaterial1Object.transform.position = new Vector3(0, position1, 0);
							EffectMaterial2Object.transform.position = new Vector3(-position1, 0, 0);
							EffectMaterial3Object.transform.position = new Vector3(position1, 0, 0);

							EffectMaterial1UITexture.color = new Color(1, 1, 1, position7);
							EffectMaterial2UITexture.color = new Color(1, 1, 1, position7);
							EffectMaterial3UITexture.color = new Color(1, 1, 1, position7);

							break;

						case 2:

							EffectMaterial1Object.transform.position = new Vector3(0, position2, 0);
							EffectMaterial2Object.transform.position = new Vector3(-position2, 0, 0);
							EffectMaterial3Object.transform.position = new Vector3(position2, 0, 0);

							EffectMaterial1UITexture.color = new Color(1, 1, 1, 0.2f);
							EffectMaterial2UITexture.color = new Color(1, 1, 1, 0.2f);
							EffectMaterial3UITexture.color = new Color(1, 1, 1, 0.2f);

							break;

						case 3:

							EffectMaterial1Object.transform.position = new Vector3(0, position3, 0);
							EffectMaterial2Object.transform.position = new Vector3(-position3, 0, 0);
							EffectMaterial3Object.transform.position = new Vector3(position3, 0, 0);

							EffectMaterial1UITexture.color = new Color(1, 1, 1, 0.4f);
							EffectMaterial2UITexture.color = new Color(1, 1, 1, 0.4f);
							EffectMaterial3UITexture.color = new Color(1, 1, 1, 0.4f);

							break;

						case 4:

							EffectMaterial1Object.transform.position = new Vector3(0, position5, 0);
							EffectMaterial2Object.transform.position = new Vector3(-position5, 0, 0);
							EffectMaterial3Object.transform.position = new Vector3(position5, 0, 0);

							EffectMaterial1UITexture.color = new Color(1, 1, 1, 0.6f);
							EffectMaterial2UITexture.color = new Color(1, 1, 1, 0.6f);
							EffectMaterial3UITexture.color = new Color(1, 1, 1, 0.6f);

							break;

						case 5:

							EffectMaterial1Object.transform.position = new Vector3(0, position5, 0);
							EffectMaterial2Object.transform.position = new Vector3(-position5, 0, 0);
							EffectMaterial3Object.transform.position = new Vector3(position5, 0, 0);

							EffectMaterial1UITexture.color = new Color(1, 1, 1, 0.8f);
							EffectMaterial2UITexture.color = new Color(1, 1, 1, 0.8f);
							EffectMaterial3UITexture.color = new Color(1, 1, 1, 0.8f);

							break;

						case 6:

							EffectMaterial1Object.transform.position = new Vector3(0, position1, 0);
							EffectMaterial2Object.transform.position = new Vector3(-position1, 0, 0);
							EffectMaterial3Object.transform.position = new Vector3(position1, 0, 0);

							EffectMaterial1UITexture.color = new Color(1, 1, 1, 0.9f);
							EffectMaterial2UITexture.color = new Color(1, 1, 1, 0.9f);
							EffectMaterial3UITexture.color = new Color(1, 1, 1, 0.9f);
							
							break;

						case 7:

							EffectMaterial1Object.transform.position = new Vector3(0, position7, 0);
							EffectMaterial2Object.transform.position = new Vector3(-position7, 0, 0);
							EffectMaterial3Object.transform.position = new Vector3(position7, 0, 0);

							EffectMaterial1UITexture.color = new Color(1, 1, 1, 1.0f);
							EffectMaterial2UITexture.color = new Color(1, 1, 1, 1.0f);
							EffectMaterial3UITexture.color = new Color(1, 1, 1, 1.0f);

							break;

						case 8:

							// Alpha is not written here, so the objects keep the full alpha set at
							// frame 7.
							EffectMaterial1Object.transform.position = new Vector3(0, position8, 0);
							EffectMaterial2Object.transform.position = new Vector3(-position8, 0, 0);
							EffectMaterial3Object.transform.position = new Vector3(position8, 0, 0);

							break;

						case 9:
							
							// The materials give way to the white backdrop at alpha 0.7, which
							// frame 10 lowers to 0.3 and frame 11 hides. The result panel is shown
							// here for the first time.
							EffectMaterial1Object.SetActive(false);
							EffectMaterial2Object.SetActive(false);
							EffectMaterial3Object.SetActive(false);

							EffectWhiteBackObject.SetActive(true);
							EffectWhiteBackSprite.color = new Color(1, 1, 1, 0.7f);

							if(!JewelTransformResultPopupVisible.activeSelf)
							{
								JewelTransformResultPopupVisible.SetActive(true);
							}
							break;

						case 10:
							
							EffectWhiteBackSprite.color = new Color(1, 1, 1, 0.3f);
							
							break;

						case 11:
							
							EffectWhiteBackObject.SetActive(false);
							
							break;

						case 12:

							break;

						case 13:

							break;

						case 14:

							break;

						case 15:

							break;

						case 16:

							break;

						case 17:

							// Final frame: hides the effect root and the bloom object, then
							// repeats the hides of frames 9 and 11, so the end state is the same
							// even if those frames were never seen.
							EffectVisible.SetActive(false);
							EffectBloomAnim.gameObject.SetActive(false);

							//보호코드를위해 추가
							EffectWhiteBackObject.SetActive(false);

							EffectMaterial1Object.SetActive(false);
							EffectMaterial2Object.SetActive(false);
							EffectMaterial3Object.SetActive(false);

							if (!JewelTransformResultPopupVisible.activeSelf)
							{
								JewelTransformResultPopupVisible.SetActive(true);
							}
							break;
					}
				}
				else 
				{
					// Reached when the animation is not playing. A saved index of 0, as before the
					// first playback, skips the teardown so the effect is not hidden before it
					// starts. The index is not reset here, so once a frame above 0 was recorded,
					// this teardown runs on every later Update.
					if (SaveCurrentFrameIndex > 0) 
					{
						EffectVisible.SetActive(false);
						EffectBloomAnim.gameObject.SetActive(false);

						//보호코드를위해 추가
						EffectWhiteBackObject.SetActive(false);

						EffectMaterial1Object.SetActive(false);
						EffectMaterial2Object.SetActive(false);
						EffectMaterial3Object.SetActive(false);

						if (!JewelTransformResultPopupVisible.activeSelf)
						{
							JewelTransformResultPopupVisible.SetActive(true);
						}
					}
				}
			}

			if(isPopupLoadComplete)
			{
				isPopupLoadComplete = false;

				// The bloom object is activated before PlayAnim. The textures are fetched here
				// because the frame switch writes their colors from the next Update on.
				EffectBloomAnim.gameObject.SetActive(true);
				EffectBloomAnim.PlayAnim(EffectBloomName);

				EffectMaterial1UITexture = EffectMaterial1Sprite.Sprite.gameObject.GetComponent<UITexture>();
				EffectMaterial2UITexture = EffectMaterial2Sprite.Sprite.gameObject.GetComponent<UITexture>();
				EffectMaterial3UITexture = EffectMaterial3Sprite.Sprite.gameObject.GetComponent<UITexture>();

				// Inserts the sound asset by path into the shared AssetContainer and plays the
				// returned asset as a UI effect.
				Asset changeAsset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(SoundPath);
				NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(changeAsset);
			}
		}
	}
}
