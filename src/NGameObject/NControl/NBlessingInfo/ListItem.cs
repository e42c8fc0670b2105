/*
 * Row of two side-by-side sets, each showing either a title or an option with a required level.
 * Initialize hides every set and both of its containers. SetTitle or SetOption then activates the
 * set plus one container, so Initialize must come first when a set changes kind, or the previous
 * kind's container stays visible.
 */
using System;
using UnityEngine;
using UIBase.NObject.NList;
using UIBase.NComponent;
using Logic.NFeature;

namespace NGameObject.NControl.NBlessingInfo
{
  public class ListItem : UIListItem
  {
    [Serializable]
    public class Set
    {
      public GameObject GameObject;

      // Title
      public GameObject TitleContainer;
      public CUIText Title;

      // Option
      public GameObject OptionContainer;
      public GameObject RequiredLevelFrame;
      public CUIText RequiredLevel;
      public GameObject OptionFrame;
      public CUIText Option;

      public void Initialize()
      {
        GameObject.SetActive(false);
        TitleContainer.SetActive(false);
        OptionContainer.SetActive(false);
      }

      public void SetTitle(string text)
      {
        GameObject.SetActive(true);
        TitleContainer.SetActive(true);
        Title.SetText(text);
      }

      /// <summary>
      /// enableFrame toggles both frames together.
      /// </summary>
      public void SetOption(string requiredLevel, string option, bool enableFrame)
      {
        GameObject.SetActive(true);
        OptionContainer.SetActive(true);
        RequiredLevel.SetText(requiredLevel);
        Option.SetText(option);
        RequiredLevelFrame.SetActive(enableFrame);
        OptionFrame.SetActive(enableFrame);
      }
    }

    public Set LeftSet;
    public Set RightSet;

    public void Initialize()
    {
      LeftSet.Initialize();
      RightSet.Initialize();
    }
  }
}
