/*
 * Keeps four text lines, the selected input box, whether the keyboard is open and the focus item
 * for a megaphone control.
 */
using ClientLogic.Table.NFlyweight.NItem;

namespace NGameObject.NObject.NField.NControl
{
	public class Megaphone : AObjectControl
	{
		public string MegaphoneChatValueFirst = string.Empty;
		public string MegaphoneChatValueSecond = string.Empty;
		public string MegaphoneChatValueThird = string.Empty;
		public string MegaphoneChatValueFourth = string.Empty;

		/// <summary>
		/// One member for each text field, in the same order as the four MegaphoneChatValue fields.
		/// </summary>
		public enum InputState
		{
            selectedInputBoxFirst,
            selectedInputBoxSecond,
            selectedInputBoxThird,
            selectedInputBoxFourth
		};
		/// <summary>
		/// Starts on the first box, and keyboardOpen starts false.
		/// </summary>
		public InputState inputState = InputState.selectedInputBoxFirst;
		public bool keyboardOpen = false;

		public Logic.NFeature.Item FocusItem;

		public NGameObject.NControl.Megaphone Control
		{
			get { return this.GetControl() as NGameObject.NControl.Megaphone; }
		}
	}
}
