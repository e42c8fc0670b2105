/*
 * Holds two inspector-set panels, one for downloading and one for loading, each with description
 * and status texts and sliders.
 */
using UnityEngine;

using UIBase.NComponent;

namespace Client
{
	internal class DownloadDisplay : MonoBehaviour
	{
		[System.Serializable]
		public class Info
		{
			public 	GameObject	Container;
			public 	CUIText		Description;
			public  CUIText 	Status;
        	public 	CUISlider	Slider;
        	public 	CUISlider	DetailSlider;

        	/// <summary>
        	/// Clears both texts and the main slider; DetailSlider is optional and is reset only
        	/// when assigned.
        	/// </summary>
        	public void Initialize()
        	{
				Description.SetText( string.Empty, false );
				Status.SetText( string.Empty, false );
				Slider.SetValue( 0f );
				
				if( null != DetailSlider )
					DetailSlider.SetValue( 0f );
			}
		}
		
		public 	Info	Download;
		public	Info	Loading;
	}
}
