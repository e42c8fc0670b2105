/*
 * Last loading step of the title flow. OnEntry marks the resource patch complete and hides the
 * Download display. OnUpdate waits for the title animation to finish, then moves to ServerJoin.
 */
namespace NGameProcess.NTitle.NState
{
    using NBase = global::NBase;
    using NGameObject = global::NGameObject;
    using NDebug = global::ClientLogic.NDebug;

    public class TitleControl : NGameObject.NObject.Title.IState
    {
        private bool fromGuest;

        public TitleControl()
        {
        }

        public void OnEntry()
        {
            NDebug.Profiler2.Flush();

            // The three icon bundles are loaded from the package root only while the patch flag is
            // still false with remote resources. The flag is set right after, so later entries
            // skip this block.
            if (false == NGameObject.NObject.Static.Instance.Global.CompleteResourcePatch && true == NBase.NObject.Static.Instance.RemoteResource)
            {
                UnityEngine.AssetBundle.LoadFromFile(NBase.NObject.Package.rootPath + "icon.guildmark.unity3d");
                UnityEngine.AssetBundle.LoadFromFile(NBase.NObject.Package.rootPath + "icon.item.unity3d");
                UnityEngine.AssetBundle.LoadFromFile(NBase.NObject.Package.rootPath + "icon.skill.unity3d");
            }

            NGameObject.NObject.Static.Instance.Global.CompleteResourcePatch = true;

            var downloadGameObject = UnityEngine.GameObject.Find("Download");
            if (null != downloadGameObject)
            {
                var download = downloadGameObject.GetComponent<Client.DownloadDisplay>();
                // The cartoon stop button is shown only when a Download display exists in the
                // scene.
                download.gameObject.SetActive(false);
                NGameObject.NObject.Static.Instance.Title.TitleControl.Control.IntroCartoon.CartoonStopButton.gameObject.SetActive(true);
            }
        }

        public NGameObject.NObject.Title.IState OnUpdate()
        {
            var title = NGameObject.NObject.Static.Instance.Title;
            var control = title.TitleControl.Control;
            if (false == control.AnimationFinished)
            {
                return this;
            }

            return NGameProcess.NTitle.NState.Static.Instance.ServerJoin;
        }
    }
}
