/*
 * On release, opens a fixed web address through the NToy facade's ShowWeb; press, long-press and
 * hover are ignored.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NGrowupPackagePopup
{
    public class Regulation : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() { NGameObject.NToy.Static.Instance.Facade.ShowWeb("http://m.publisher.example/terms/60"); }
    }
}
