/*
 * Label and content text pair. SetText writes the label and, by default, moves the content to sit
 * just after it before writing the content.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable {		// TextSet
	public class TextSet : MonoBehaviour {
		#region 변수

		public CUIText Label;
		public CUIText Content;

		#endregion



		#region 로직

		#region 텍스트 설정

		public void SetText( string label, string content, bool movePos = true ) {
			#region 설정

			// 타이틀 설정
			Label.Label.width = 10;
			Label.SetText( string.Empty, false );
			Label.SetText( label, true );

			// 컨텐츠 위치 설정
			{
				Vector3 localPosition = Content.transform.localPosition;

				if ( movePos ) {
					localPosition = Label.transform.localPosition;
					// Content goes 10 units past the label's end; for example, a label at x=0 with
					// width 80 gives x=90. With movePos false the content stays where it is.
					localPosition.x += ( Label.Label.width + 10 );
				}

				Content.transform.localPosition = localPosition;
			}

			// 컨텐츠 설정
			Content.SetText( content, true );

			#endregion
		}

		#endregion

		#endregion
	}
}
