namespace NGameProcess.NField.NFunction.NUI.NMainInterface
{
    /// <summary>
    /// The chat panel of the main interface: a one-line and a three-line layout over the same
    /// message list; each shows the newest messages, the last at the bottom.
    /// </summary>
    public static class ChattingPanel
    {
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
