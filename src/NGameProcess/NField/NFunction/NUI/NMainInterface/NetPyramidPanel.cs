/*
 * Shows, hides and fills the main interface's net pyramid side panel, using the same two-level
 * scheme as the other side panels. Open and Close drive the outer game object and the side panel
 * container's flag, while Enable and Disable drive the inner Panel and the toggle state. The panel
 * displays the user's net pyramid life and point counts. UpdatePanel reads both from the user's
 * theme dungeon data, and Enable calls it each time the panel expands.
 */
namespace NGameProcess.NField.NFunction.NUI.NMainInterface
{
    using NGameObject.NControl.NMainInterface;
    using NGameObject.NObject;
    using NGameProcess.NField.NHandler.NControl.NMainInterface.NNetPyramidPanel;

    static public class NetPyramidPanel
    {
        /// <summary>
        /// The outer object is always shown; the argument only decides whether the inner panel
        /// starts expanded or collapsed.
        /// </summary>
        static public void Open(bool enable)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.NetPyramidPanel netPyramidPanel = 
                field.MainInterface.Control.NetPyramidPanel;

            netPyramidPanel.gameObject.SetActive(true);
            field.MainInterface.Control.SidePanelContainer.EnableNetPyramidPanel = true;

            if (!enable)
            {
                Disable();
            }
            else
            {
                Enable();
            }
        }

        /// <summary>
        /// Clears the container flag alongside the outer object, then collapses the inner panel and
        /// resets the toggle through Disable.
        /// </summary>
        static public void Close()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.NetPyramidPanel netPyramidPanel = 
                field.MainInterface.Control.NetPyramidPanel;

            netPyramidPanel.gameObject.SetActive(false);
            field.MainInterface.Control.SidePanelContainer.EnableNetPyramidPanel = false;
            Disable();
        }

        static public bool IsActive()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            return field.MainInterface.Control.NetPyramidPanel.gameObject.activeSelf;
        }

        /// <summary>
        /// Expanding refreshes life and point from the user's current data rather than keeping
        /// values from an earlier expand.
        /// </summary>
        static public void Enable()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.NetPyramidPanel netPyramidPanel =
                field.MainInterface.Control.NetPyramidPanel;

            netPyramidPanel.Panel.SetActive(true);
            netPyramidPanel.ToggleButton.SetState(true, true);
            UpdatePanel();
        }

        static public void Disable()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.NetPyramidPanel netPyramidPanel =
                field.MainInterface.Control.NetPyramidPanel;

            netPyramidPanel.Panel.SetActive(false);
            netPyramidPanel.ToggleButton.SetState(false, true);
        }

        static public bool IsActivePanel()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            return field.MainInterface.Control.NetPyramidPanel.Panel.activeSelf;
        }

        /// <summary>
        /// Closes first so the panel starts hidden; only the toggle button gets a handler here.
        /// </summary>
        static public void Initialize()
        {
            Close();

            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.NetPyramidPanel netPyramidPanel =
                field.MainInterface.Control.NetPyramidPanel;

            netPyramidPanel.ToggleButton.Handler =
                new NGameProcess.NField.NHandler.NControl.NMainInterface.NNetPyramidPanel.Toggle();
        }

        /// <summary>
        /// Writes the value straight to the label with no formatting. It can be called on its own
        /// without going through UpdatePanel.
        /// </summary>
        static public void SetLife(int life)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.NetPyramidPanel netPyramidPanel =
                 field.MainInterface.Control.NetPyramidPanel;

            netPyramidPanel.Life.SetText(life);
        }

        static public void SetPoint(int point)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.NetPyramidPanel netPyramidPanel =
                 field.MainInterface.Control.NetPyramidPanel;

            netPyramidPanel.Point.SetText(point);
        }

        /// <summary>
        /// Writes point, then life, from the user's net pyramid data. It does not check whether the
        /// panel is visible, so it can refresh the labels while the panel is collapsed.
        /// </summary>
        static public void UpdatePanel()
        {
            SetPoint(Logic.Static.Entity.User.ThemaDungeon.NetPyramid.Point);
            SetLife(Logic.Static.Entity.User.ThemaDungeon.NetPyramid.Life);

        }//func : UpdatePanel
    }
}
