/*
 * Keeps three text lines, the selected input box and the focus item for the three-line megaphone
 * control.
 */
using ClientLogic.Table.NFlyweight.NItem;

namespace NGameObject.NObject.NField.NControl
{
	public class MegaphoneThreeLine : AObjectControl
	{
		public string MegaphoneChatValueFirst = string.Empty;
		public string MegaphoneChatValueSecond = string.Empty;
		public string MegaphoneChatValueThird = string.Empty;
		/// <summary>
		/// One member for each text field, matching the three MegaphoneChatValue fields; inputState
		/// starts on the first.
		/// </summary>
		public enum InputState
		{
			selectedInputBoxFirst,
			selectedInputBoxSecond,
			selectedInputBoxThird
		};
		public InputState inputState = InputState.selectedInputBoxFirst;

		public Logic.NFeature.Item FocusItem;

		public NGameObject.NControl.MegaphoneThreeLine Control
		{
			get { return this.GetControl() as NGameObject.NControl.MegaphoneThreeLine; }
		}
	}
}
