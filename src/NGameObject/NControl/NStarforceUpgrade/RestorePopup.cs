/*
 * Holds the three dialogs of the starforce restore popup, main, ask and result, as serializable
 * groups so their widgets can be set in the inspector. StartEffect resets and shows the main
 * dialog's sprite animation, then starts a coroutine that checks it once per frame. When the
 * animation reports finished, the restore result is opened through the StarforceUpgrade function.
 */
using System;
using UnityEngine;
using UIBase.NComponent;
using NGameProcess.NField.NHandler.NControl.NStarforceUpgrade;
using ClientLogic.Table.NFlyweight.NSound;

namespace NGameObject.NControl.NStarforceUpgrade
{
    public class RestorePopup : MonoBehaviour
    {
        [Serializable]
        public class MainDlg
        {
            public GameObject Root;
            public GameObject InputBlock;
            public GameObject InstantInputBlock;
            public CUISprite ItemIcon;
            public CUIText Crystal;
            public CUISpriteAnim Effect;
            public CUIButton ConfirmButton;
            public CUIButton CloseButton;
        }
        
        [Serializable]
        public class AskDlg
        {
            public GameObject Root;
            public GameObject InputBlock;
            public CUIText Crystal;
            public CUIButton ConfirmButton;
            public CUIButton CancelButton;
        }      

        [Serializable]
        public class ResultDlg
        {
            public GameObject Root;
            public GameObject InputBlock;
            public CUISprite ItemIcon;
            public CUIText itemName;
            public CUIButton ConfirmButton;
        }

        public MainDlg MainDialog;
        public AskDlg AskDialog;
        public ResultDlg ResultDialog;

        public void StartEffect()
        {
            // The effect is initialized before it is shown and before the coroutine starts, so the
            // first check sees the restarted animation.
            MainDialog.Effect.Initialize();
            MainDialog.Effect.gameObject.SetActive(true);
            
            // Unity runs the coroutine on this component, so it stops if the object is disabled or
            // destroyed before the effect ends.
            StartCoroutine(this.waitEffect());            
        }

        System.Collections.IEnumerator waitEffect()
        {
            // Yielding null waits one frame per check; if IsFinished never becomes true, the
            // result is never opened.
            while (MainDialog.Effect.IsFinished != true)
                yield return null;

            NGameProcess.NField.NFunction.StarforceUpgrade.OpenRestoreResult();
        }
    }    
}
