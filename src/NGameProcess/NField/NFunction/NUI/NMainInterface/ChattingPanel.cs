namespace NGameProcess.NField.NFunction.NUI.NMainInterface
{
    /// <summary>
    /// The chat panel of the main interface: a one-line and a three-line layout over the same
    /// message list; each shows the newest messages, the last at the bottom.
    /// </summary>
    public static class ChattingPanel
    {
        /// <summary>
        /// The main interface has loaded: each layout's buttons open the chat window or the macro
        /// popup, and its toggle switches to the other layout.
        /// </summary>
        public static void Initialize(NGameObject.NControl.MainInterface mainInterface)
        {
            var control = mainInterface.ChattingPanel;
            foreach (var set in new[] { control.OneLine, control.ThreeLine })
            {
                set.ChatButton.Handler = new NHandler.NControl.NMainInterface.NChattingPanel.OpenChat();
                set.MacroButton.Handler = new NHandler.NControl.NMainInterface.NChattingPanel.OpenMacro();
            }
            control.OneLine.ToggleButton.Handler = new NHandler.NControl.NMainInterface.NChattingPanel.Extend();
            control.ThreeLine.ToggleButton.Handler = new NHandler.NControl.NMainInterface.NChattingPanel.Reduce();
        }

        /// <summary>
        /// A message comes in at the bottom of the panel; the list keeps as many as the three-line
        /// layout shows.
        /// </summary>
        public static void AddMessage(string text, UnityEngine.Color color)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.MainInterface || null == field.MainInterface.Control)
                return;

            var control = field.MainInterface.Control.ChattingPanel;
            var message = new NGameObject.NControl.NMainInterface.ChattingPanel.Message();
            message.Text = text;
            message.Color = color;
            control.MessageList.Add(message);
            while (control.MessageList.Count > System.Math.Max(1, control.ThreeLine.TextList.Count))
                control.MessageList.RemoveAt(0);
            Show(control.ThreeLine.Container.activeSelf);
        }

        public static void Extend()
        {
            Show(true);
        }

        public static void Reduce()
        {
            Show(false);
        }

        private static void Show(bool threeLine)
        {
            var control = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ChattingPanel;
            control.OneLine.Container.SetActive(false == threeLine);
            control.ThreeLine.Container.SetActive(threeLine);

            var set = threeLine ? control.ThreeLine : control.OneLine;
            var messageList = control.MessageList;
            for (int i = 0; i < set.TextList.Count; ++i)
            {
                int index = messageList.Count - set.TextList.Count + i;
                if (index < 0)
                {
                    set.TextList[i].SetText(string.Empty);
                    continue;
                }
                set.TextList[i].SetText(messageList[index].Text);
                set.TextList[i].SetColor(messageList[index].Color);
            }
        }
    }
}
