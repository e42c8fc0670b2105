/*
 * Exit release handler that, when a channel is set and no live control is open, passes the press
 * on to the first live back button in the back-button stack.
 */
using NBase.NObject;
using NGameObject.NControl;
using UIBase.NComponent;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl
{
    class Exit : IHandler
    {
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

            if(Logic.Static.Entity.Channel == null){
                return;
            }
            
            // Null or hidden entries are popped from the control stack; the first active entry
            // ends the handler, so an open control blocks the back action.
            foreach (var c in NGameObject.NControl.StackControl.ToArray())
            {
                if (null == c || false == c.gameObject.activeSelf)
                {
                    StackControl.Pop();
                    continue;
                }           
                
                return;
            }
        
            
            foreach (var c in StackBackButton.ToArray()) {
                if (null == c || false == c.gameObject.activeInHierarchy) {
                    StackBackButton.Pop();
                    continue;
                } else {
                    // A child sprite still below full alpha, for example 0.5 while it fades in,
                    // stops the loop without running that button's handler.
                    var alphaShield = c.GetComponentInChildren<UISprite>();
                    if (null != alphaShield && alphaShield.alpha < 1)
                        break;

                    c.Handler.OnUp();
                    return;
                }
            }
        }
    }
}
