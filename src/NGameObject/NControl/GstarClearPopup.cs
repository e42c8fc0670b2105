/*
 * Countdown screen that, after about eleven seconds, disconnects from the server if a channel is
 * open, marks the config as disconnected, closes the field world and restarts the title flow.
 */
#region

using NGameProcess.NTitle;
using Logic.NPerform;
using NGameObject.NObject;
using UIBase.NComponent;
using UnityEngine;

#endregion

namespace NGameObject.NControl
{
    public class GstarClearPopup : IControl
    {
        public CUIText SecondText;
        /// <summary>
        /// Shown truncated to whole seconds: Start displays 10, and LateUpdate counts down to 0,
        /// which stays on screen for almost a second before the close at 10.99.
        /// </summary>
        private float closeTime = 10.99f;

        private float accumTime = 0.0f;

        public override void SetBackButton()
        {
        }

        public void Start()
        {
            accumTime = 0.0f;
            SecondText.SetText(((int) closeTime).ToString());
        }

        public void LateUpdate()
        {
            accumTime += Time.deltaTime;
            if (accumTime >= closeTime)
            {
                if (Logic.Static.Entity.Channel != null)
                {
                    var disconnect = new Disconnect();
                    disconnect.Execute();
                }

                NGameObject.NObject.Static.Instance.Global.Config.IsConnect = NGameObject.NObject.NStatic.Config.EConnectState.Disconnect;

                NGameObject.NObject.Static.Instance.Field.World.Close();

                NGameProcess.NTitle.Facade.Start();
            }
            else
            {
                int secLeft = (int) (closeTime - accumTime);
                // Rewrites the label only when the whole second changes.
                if (SecondText.Label.text != secLeft.ToString())
                {
                    SecondText.SetText(secLeft.ToString());
                }
            }
        }
    }
}
