/*
 * Plays a frame-driven effect for a jewel combine result, then reveals the result panel. Setting
 * isPopupLoadComplete starts it: the next Update plays the bloom animation, looks up UITextures on
 * the three effect sprites and plays SoundPath. While the bloom plays, bloom frames 1 to 8 place
 * the base above and the materials to either side and fade them in. Frames 9 to 11 flash a white
 * backdrop and show the result panel. Frame 17, or the bloom stopping after a frame above 0, hides
 * the effect objects.
 */
using NBase.NObject.NFlyweight;
using NGameProcess;
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
	public class JewelCombineResultPopup : IControl
	{
		public GameObject JewelCombineResultPopupVisible;
		public CUIText JewelCombineResultTitleBaseLabel;
		public CUIText JewelCombineResultTitleShadowLabel;

		public GameObject ResultFailMessageLabel;

		public CUISprite JewelCombineResultItemSprite;
		public CUIText JewelCombineResultItemLabel;
		public CUIText JewelCombineResultOptionLabel;
		public CUIButton JewelCombineResultButton;
		public CUIButton JewelCombineResultXButton;


		// ======================================================================
		// Effect
		public GameObject EffectVisible;

		public string EffectBloomName;
		public CUIPackedSprite EffectBloomAnim;
		public string EffectBlingName;
		public CUIPackedSprite EffectBlingAnim;

		public GameObject EffectBaseObject;
		public GameObject EffectMaterial1Object;
		public GameObject EffectMaterial2Object;

		public CUISprite EffectBaseSprite;
		public CUISprite EffectMaterial1Sprite;
		public CUISprite EffectMaterial2Sprite;

		public UITexture EffectBaseUITexture;
		public UITexture EffectMaterial1UITexture;
		public UITexture EffectMaterial2UITexture;

		public GameObject EffectWhiteBackObject;
		public UISprite EffectWhiteBackSprite;

		public GameObject EffectWidget;
		public GameObject EffectWidgetBling;

		public string SoundPath;

		/// <summary>
		/// Last bloom frame seen while playing. The not-playing branch tears down only when this is
		/// above 0, so Update calls before the bloom first advances leave the effect alone.
		/// </summary>
		int SaveCurrentFrameIndex;
		/// <summary>
		/// Per-frame offsets for frames 1 to 8. For example, frame 3 puts the base at (0, 0.64, 0)
		/// and the materials at (-0.64, 0, 0) and (0.64, 0, 0). These are world positions, set
		/// through transform.position.
		/// </summary>
		const float position1 = 0.6f;
		const float position2 = 0.62f;
		const float position3 = 0.64f;
		const float position4 = 0.66f;
		const float position5 = 0.66f;
		const float position6 = 0.6f;
		/// <summary>
		/// position7 is also frame 1's alpha (0.1), besides frame 7's offset.
		/// </summary>
		const float position7 = 0.1f;
		const float position8 = 0f;

		[HideInInspector]
		public bool isPopupLoadComplete;

		public override void SetBackButton()
		{
			StackBackButton.Push(JewelCombineResultButton);
		}

		public override void SetTutorial()
		{

		}

		public void Update()
		{
			if (EffectBloomAnim != null)
			{
				bool isPlaying = EffectBloomAnim.Sprite.IsAnimating();

				if (isPlaying == true)
				{
					int iCurrentFrameIndex = EffectBloomAnim.Sprite.GetCurAnim().GetCurrentFrameIndex();

					SaveCurrentFrameIndex = iCurrentFrameIndex;

					// Frames 0 and 12 to 16, and any index above 17, change nothing.
					switch(iCurrentFrameIndex)
					{
						case 0: do { } while(false); break;
						case 1:
							{
								EffectBaseObject.transform.position = new Vector3(0f, position1, 0);
								EffectMaterial1Object.transform.position = new Vector3(-position1, 0, 0);
								EffectMaterial2Object.transform.position = new Vector3(position1, 0, 0);

								// Alpha rises over frames 1 to 7: 0.1, 0.2, 0.4, 0.6, 0.8, 0.9, 1.
								EffectBaseUITexture.color = new Color(1f, 1f, 1f, position7);
								EffectMaterial1UITexture.color = new Color(1f, 1f, 1f, position7);
								EffectMaterial2UITexture.color = new Color(1f, 1f, 1f, position7);

								break;
							}
						case 2:
							{
								EffectBaseObject.transform.position = new Vector3(0f, position2, 0);
								EffectMaterial1Object.transform.position = new Vector3(-position2, 0, 0);
								EffectMaterial2Object.transform.position = new Vector3(position2, 0, 0);

								EffectBaseUITexture.color = new Color(1f, 1f, 1f, 0.2f);
								EffectMaterial1UITexture.color = new Color(1f, 1f, 1f, 0.2f);
								EffectMaterial2UITexture.color = new Color(1f, 1f, 1f, 0.2f);
								break;
							}
						case 3:
							{
								EffectBaseObject.transform.position = new Vector3(0f, position3, 0);
								EffectMaterial1Object.transform.position = new Vector3(-position3, 0, 0);
								EffectMaterial2Object.transform.position = new Vector3(position3, 0, 0);

								EffectBaseUITexture.color = new Color(1f, 1f, 1f, 0.4f);
								EffectMaterial1UITexture.color = new Color(1f, 1f, 1f, 0.4f);
								EffectMaterial2UITexture.color = new Color(1f, 1f, 1f, 0.4f);
								break;
							}
						case 4:
							{
								EffectBaseObject.transform.position = new Vector3(0f, position4, 0);
								EffectMaterial1Object.transform.position = new Vector3(-position4, 0, 0);
								EffectMaterial2Object.transform.position = new Vector3(position4, 0, 0);

								EffectBaseUITexture.color = new Color(1f, 1f, 1f, 0.6f);
								EffectMaterial1UITexture.color = new Color(1f, 1f, 1f, 0.6f);
								EffectMaterial2UITexture.color = new Color(1f, 1f, 1f, 0.6f);
								break;
							}
						case 5:
							{
								EffectBaseObject.transform.position = new Vector3(0f, position5, 0);
								EffectMaterial1Object.transform.position = new Vector3(-position5, 0, 0);
								EffectMaterial2Object.transform.position = new Vector3(position5, 0, 0);

								EffectBaseUITexture.color = new Color(1f, 1f, 1f, 0.8f);
								EffectMaterial1UITexture.color = new Color(1f, 1f, 1f, 0.8f);
								EffectMaterial2UITexture.color = new Color(1f, 1f, 1f, 0.8f);
								break;
							}
						case 6:
							{
								EffectBaseObject.transform.position = new Vector3(0f, position6, 0);
								EffectMaterial1Object.transform.position = new Vector3(-position6, 0, 0);
								EffectMaterial2Object.transform.position = new Vector3(position6, 0, 0);

								EffectBaseUITexture.color = new Color(1f, 1f, 1f, 0.9f);
								EffectMaterial1UITexture.color = new Color(1f, 1f, 1f, 0.9f);
								EffectMaterial2UITexture.color = new Color(1f, 1f, 1f, 0.9f);
								break;
							}
						case 7:
							{
								EffectBaseObject.transform.position = new Vector3(0f, position7, 0);
								EffectMaterial1Object.transform.position = new Vector3(-position7, 0, 0);
								EffectMaterial2Object.transform.position = new Vector3(position7, 0, 0);

								EffectBaseUITexture.color = new Color(1f, 1f, 1f, 1f);
								EffectMaterial1UITexture.color = new Color(1f, 1f, 1f, 1f);
								EffectMaterial2UITexture.color = new Color(1f, 1f, 1f, 1f);
								break;
							}
						case 8:
							{
								// Frame 8 moves all three objects onto the origin and leaves alpha
								// at frame 7's value of 1.
								EffectBaseObject.transform.position = new Vector3(0f, position8, 0);
								EffectMaterial1Object.transform.position = new Vector3(-position8, 0, 0);
								EffectMaterial2Object.transform.position = new Vector3(position8, 0, 0);
								break;
							}
						case 9:
							{
								// Frame 9 hides the three sprites and shows the white backdrop at
								// 0.7 alpha. Frame 10 fades the backdrop to 0.3, and frame 11
								// hides it.
								EffectBaseObject.SetActive(false);
								EffectMaterial1Object.SetActive(false);
								EffectMaterial2Object.SetActive(false);
								EffectWhiteBackObject.SetActive(true);
								EffectWhiteBackSprite.color = new Color(1f, 1f, 1f, 0.7f);

								// Activates the result panel only if it is not active yet, so
								// later frames and the teardown paths do not call SetActive again.
								if (JewelCombineResultPopupVisible.activeSelf == false)
								{
									JewelCombineResultPopupVisible.SetActive(true);
								}
								break;
							}
						case 10:
							{
								EffectWhiteBackSprite.color = new Color(1f, 1f, 1f, 0.3f);
								break;
							}
						case 11:
							{
								EffectWhiteBackObject.SetActive(false);
								break;
							}
						case 12:
							{
								break;
							}
						case 13:
							{
								break;
							}
						case 14:
							{
								break;
							}
						case 15:
							{
								break;
							}
						case 16:
							{
								break;
							}
						case 17:
							{
								{
									// Frame 17 tears down every effect object, including the
									// bloom's own GameObject.
									EffectVisible.SetActive(false);
									EffectBloomAnim.gameObject.SetActive(false);
									EffectWhiteBackObject.SetActive(false);
									EffectBaseObject.SetActive(false);
									EffectMaterial1Object.SetActive(false);
									EffectMaterial2Object.SetActive(false);

									if (JewelCombineResultPopupVisible.activeSelf == false)
									{
										JewelCombineResultPopupVisible.SetActive(true);
									}
								}
								break;
							}
					}
				}
				else
				{
					// Covers a bloom that stops without Update catching frame 17, such as when
					// frames are skipped; it runs the same teardown as frame 17.
					if (SaveCurrentFrameIndex > 0)
					{
						EffectVisible.SetActive(false);
						EffectBloomAnim.gameObject.SetActive(false);
						EffectWhiteBackObject.SetActive(false);
						EffectBaseObject.SetActive(false);
						EffectMaterial1Object.SetActive(false);
						EffectMaterial2Object.SetActive(false);

						if (JewelCombineResultPopupVisible.activeSelf == false)
						{
							JewelCombineResultPopupVisible.SetActive(true);
						}
					}
				}
			}

			// Runs after the frame logic, so a bloom started here is first examined on the next
			// Update.
			if (isPopupLoadComplete == true)
			{
				isPopupLoadComplete = false;

				EffectBloomAnim.gameObject.SetActive(true);
				EffectBloomAnim.PlayAnim(EffectBloomName);
		
				// The textures are looked up here, replacing any assigned in the inspector, before
				// the frame logic uses them for alpha.
				EffectBaseUITexture = EffectBaseSprite.Sprite.gameObject.GetComponent<UITexture>();
				EffectMaterial1UITexture = EffectMaterial1Sprite.Sprite.gameObject.GetComponent<UITexture>();
				EffectMaterial2UITexture = EffectMaterial2Sprite.Sprite.gameObject.GetComponent<UITexture>();

				// The sound asset is obtained from the shared AssetContainer by SoundPath and
				// played as a UI effect.
				NBase.NObject.NFlyweight.Asset jewelCombineResult = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(SoundPath);
				NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(jewelCombineResult);
			}
		}
	}
}
