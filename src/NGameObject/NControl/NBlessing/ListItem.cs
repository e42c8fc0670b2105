/*
 * List row that switches between a title layout and an option layout. SetType hides both sets
 * first and then activates only the one matching the type, so a row reused with another type never
 * shows both. A value outside the enum leaves both hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UIBase.NObject.NList;
using UIBase.NComponent;
using Logic.NFeature;

namespace NGameObject.NControl.NBlessing
{
  public class ListItem : UIListItem
  {
    /// <summary>
    /// Shared font colours for disabled and enabled text; neither is applied inside this class.
    /// </summary>
    public static readonly Color32 DISABLE_FONT_COLOR = new Color32(97, 97, 97, 255);
    public static readonly Color32 ENABLE_FONT_COLOR = new Color32(117, 45, 29, 255);

    [Serializable]
    public class Title
    {
      public CUIText Text;
    }

    [Serializable]
    public class Option
    {
      public GameObject WhiteFrame;
      public GameObject GrayFrame;
      public GameObject YellowFrame;
      public CUIText Text;
    }

    public enum EType
    {
      Title = 0,
      Option = 1,
    }

    public GameObject TitleSet;
    public List<Title> TitleList;
    public GameObject OptionSet;
    public CUIText Count;
    public List<Option> OptionList;

    public void SetType(EType type)
    {
      TitleSet.SetActive(false);
      OptionSet.SetActive(false);

      switch (type)
      {
        case EType.Title:
          {
            TitleSet.SetActive(true);
          }
          break;

        case EType.Option:
          {
            OptionSet.SetActive(true);
          }
          break;
      }
    }
  }
}
