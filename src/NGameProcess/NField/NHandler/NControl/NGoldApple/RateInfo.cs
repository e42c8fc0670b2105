/*
 * Opens a fixed web page through the toy facade's ShowWeb when the rate info button is released;
 * the other pointer callbacks do nothing.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGoldApple
{
    public class RateInfo : NBase.NObject.IHandler
    {
        public RateInfo()
        {
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            var service = NGameObject.NToy.Static.Instance.Facade;
                service.ShowWeb("http://m.publisher.example/terms/120");
        }

    }
}
