/*
 * Potential re-roll panel: cube and cost labels, option rows, effects, and state fields that other
 * code drives. Its own Update only tracks a hot-time discount on the currency cost. HotTimeTag's
 * active flag records whether the discount is shown, so work happens only on the frame the
 * hot-time entry appears or disappears. CurrentMetho holds the cost in force, either OriginMetho
 * or the discounted HottimeMetho.
 */
using UnityEngine;
using NGameProcess.NField.NFunction;

namespace NGameObject.NControl.NTransactionSet
{
	public class PotentialRevaluation : MonoBehaviour 
	{
		
		public enum State
		{
			Ready = 0,
			Start,
			Processing,
			Complete,
		}
		
		public enum FadeState
		{
			NONE = 0,
			OUT,
			IN,
		}
		
		[HideInInspector]
		
		public int NeedCubeCount;

		public UIBase.NComponent.CUIText CubeName;
		public UIBase.NComponent.CUISprite CubeIcon;
		public UIBase.NComponent.CUIText NeedMetho;
		public UIBase.NComponent.CUIText NeedCube;
		public UIBase.NComponent.CUISprite Icon;

		public System.Collections.Generic.List< Option > listOption = new System.Collections.Generic.List<Option>();
		public UIBase.NComponent.CUIButton CubeUseButton;
		public UIBase.NComponent.CUIButton CubeChangeButton;
		public UIBase.NComponent.CUIButton CloseButton;
		
		public UIBase.NComponent.CUISprite Grade;
		
		public UIBase.NComponent.CUIText CubeSelectDesc;
		
		public UIBase.NComponent.CUISpriteAnim EffectNormal;
		public UIBase.NComponent.CUISpriteAnim EffectRetry;
		public UIBase.NComponent.CUISpriteAnim EffectRetryUpgrade;
		
		public UIBase.NComponent.CUISprite FrameWhite;
		
		public UIBase.NComponent.CUIText CubeUseDesc;
		public UIBase.NComponent.CUIText PotentialTitle;
		
		public GameObject InputBlockForward;
		
		public NGameObject.NControl.NPotentialValudationRetry.CubeSelectPopup CubeSelectPopup;
		
		[HideInInspector]
		public int OriginMetho;
		
		[HideInInspector]
		public State state;
		
		[HideInInspector]
		public FadeState fadeState;
		
		[HideInInspector]
		public float fadeAccumTime;
		
		[HideInInspector]
		public Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight newGradeFlyweight;
		
		[HideInInspector]
		public bool Choosable;
		
		[HideInInspector]
		public Logic.NFeature.Item ValuedItem;
		
		public GameObject HotTimeTag;
		[HideInInspector]
		public int HottimeMetho;
		[HideInInspector]
		public int CurrentMetho;
		
		[HideInInspector]
		public UIBase.NComponent.CUISpriteAnim CurrentEffect;
		
		/// <summary>
		/// Key looked up in the hot-time table. When this key is present, the discount applies.
		/// </summary>
		[HideInInspector]
		private int hottimeType = 4006;
		public void Update()
		{
			// Runs only on the frame the entry appears while the tag is still hidden. If
			// OriginMetho changes later, the discount is not recalculated until the entry goes
			// away and comes back.
			if( Logic.Static.HotTime.ValueTree.ContainsKey( hottimeType ) && HotTimeTag.activeSelf == false )
			{
				Logic.HotTime.Stock stock = Logic.Static.HotTime.ValueTree[hottimeType];
				
				HotTimeTag.SetActive(true);
				
				Swift.Infra.Basis.Percent value = new Swift.Infra.Basis.Percent( stock.value );
				
				// Takes the stock value, read as a Percent, of the original cost and subtracts it
				// from that cost.
				HottimeMetho = OriginMetho - (OriginMetho * value);
				
				string originCash = NGameProcess.NField.NFunction.Common.FormatMoneyType( (ulong)OriginMetho );
				string cutCash = NGameProcess.NField.NFunction.Common.FormatMoneyType( (ulong)HottimeMetho );
				
				// NGUI markup: grey colour, the original price struck through, then the reduced
				// price.
				NeedMetho.SetText( "[777777][s]" +  originCash + "[/s] "+ cutCash);
				
				CurrentMetho = HottimeMetho;
			}
			else if ( Logic.Static.HotTime.ValueTree.ContainsKey( hottimeType ) == false && HotTimeTag.activeSelf == true)
			{
				// When the entry is gone, hides the tag, shows the original cost without
				// strikethrough, and makes it current again.
				HotTimeTag.SetActive(false);
				string originCash = NGameProcess.NField.NFunction.Common.FormatMoneyType( (ulong)OriginMetho );
				NeedMetho.SetText( "[777777]" +  originCash);
				
				CurrentMetho = OriginMetho;
			}
		}
	}
}
