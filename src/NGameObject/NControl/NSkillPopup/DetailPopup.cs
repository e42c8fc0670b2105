/*
 * Sets the popup text, then sizes the background to the text width. Its height is the text height,
 * but never less than the larger of the two minimum heights. The frame gets both sizes plus 10;
 * for example, with a minimum of 50 and a text height of 30, the background is 50 high and the
 * frame 60.
 */
using System.Linq;
using UIBase.NComponent;
using UnityEngine;


namespace NGameObject.NControl.NSkillPopup
{
	public class DetailPopup : MonoBehaviour
	{
		public CUIButton BtnClose;

		public UISprite BG;
		public UISprite Frame;
		public UILabel Text;

		public void SetText( string text )
		{
			Text.text = text;
            Text.SetDirty();
			int Minheight = Mathf.Max( BG.minHeight, Frame.minHeight) ;
			BG.SetDimensions(Text.width, Minheight > Text.height ? Minheight : Text.height);
			Frame.SetDimensions(Text.width + 10, Minheight > Text.height ? Minheight + 10 : Text.height + 10);
			BG.SetDirty();
			Frame.SetDirty();
		}
	}
}
