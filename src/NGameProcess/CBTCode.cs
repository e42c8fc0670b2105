/*
 * Static helpers on the title scene that show and hide the research popup of its CBTCode control
 * and store the chosen answer. Open and Close run the same two steps in mirror order. SelectAnswer
 * saves the answer before it closes.
 */
using UnityEngine;

namespace NGameProcess
{
    namespace NTitle
    {
        namespace NFunction
        {
            static public class CBTCode
            {
                static public void Open()
                {
                    NGameObject.NObject.Title title = NGameObject.NObject.Static.Instance.Title;
                    title.CBTCode.Control.Enable(false);
                    title.CBTCode.Control.ResearchPopup.SetActive(true);
                }

                static public void Close()
                {
                    NGameObject.NObject.Title title = NGameObject.NObject.Static.Instance.Title;
                    title.CBTCode.Control.ResearchPopup.SetActive(false);
                    title.CBTCode.Control.Disable();
                }

                static public void SelectAnswer(int value)
                {
                    NGameObject.NObject.Title title = NGameObject.NObject.Static.Instance.Title;

                    // PlayerPrefs keeps the answer across launches under the CBTResearch key. A
                    // later answer overwrites the earlier one.
                    PlayerPrefs.SetInt("CBTResearch",value);

                    Close();
                }
            }
        }
    }
}
