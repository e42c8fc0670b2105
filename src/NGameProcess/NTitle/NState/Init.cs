/*
 * Hides the title control and its login group and, when a resource patch is already marked
 * complete, the Download display as well. On its first update it always moves on to ToyEntering.
 */
namespace NGameProcess.NTitle.NState
{
    using NBase = global::NBase;
    using NGameObject = global::NGameObject;

    public class Init : NGameObject.NObject.Title.IState
    {
        public Init()
        {
        }

        public void OnEntry()
        {
        }

        public NGameObject.NObject.Title.IState OnUpdate()
        {
            NGameObject.NObject.Static.Instance.Title.TitleControl.Control.Enable(false);
            NGameObject.NObject.Static.Instance.Title.TitleControl.Control.LoginGroup.SetActive(false);

            // TitleControl.OnEntry sets CompleteResourcePatch, so this branch runs when the title
            // flow is entered again after that point.
            if (NGameObject.NObject.Static.Instance.Global.CompleteResourcePatch)
            {
                var downloadGameObject = UnityEngine.GameObject.Find("Download");
                if (null != downloadGameObject)
                {
                    var download = downloadGameObject.GetComponent<Client.DownloadDisplay>();
                    download.gameObject.SetActive(false);
                }
            }

            return NGameProcess.NTitle.NState.Static.Instance.ToyEntering;
        }
    }
}
