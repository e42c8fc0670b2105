using NGameProcess.NField.NFunction.NResource.NUI;
using Model = NGameObject.NObject.NStatic.NControl.EventMaeSaeng;

#pragma warning disable CS1591

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// The MaeSaeng event popup.
    /// </summary>
    public static class EventMaeSeang
    {
        public static void Close()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.EventMaeSaeng;
            if (null == popup) { return; }
            Loader<Model>.Unload(popup);
            NGameObject.NObject.NStatic.Static.Instance.EventMaeSaeng = null;
        }
    }
}
