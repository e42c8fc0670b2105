/*
 * A beauty shop list row with three title-and-object variants: not selected, selected and owned.
 * SetType hides all three, then shows the one for the given type. SetTitle writes the same text
 * into all three, so changing the type keeps the title.
 */
using System;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NBeautyShop
{
  public class ListItem : UIListItem
  {
    [Serializable]
    public class Type
    {
      public GameObject GameObject;
      public CUIText Title;
    }

    public Type NoneSelectType;
    public Type SelectType;
    public Type OwnType;

    public enum EType
    {
      NoneSelect,
      Select,
      Own,
    }

    public CUIText Cost;

    public CUISprite AttachPointBottom;
    public CUISprite AttachPointTop;

    public CUIButton Button;

    public void SetType(EType type)
    {
      this.NoneSelectType.GameObject.SetActive(false);
      this.SelectType.GameObject.SetActive(false);
      this.OwnType.GameObject.SetActive(false);

      if(type == EType.NoneSelect)
      {
        this.NoneSelectType.GameObject.SetActive(true);
      }
      else if(type == EType.Select)
      {
        this.SelectType.GameObject.SetActive(true);
      }
      else if(type == EType.Own)
      {
        // Own also resets the button's flash scale to one and removes its handler, and a later
        // switch to another type does not restore them.
        this.OwnType.GameObject.SetActive(true);

        this.Button.flashScale = Vector3.one;
        this.Button.Handler = null;
      }
    }

    public void SetTitle(string text)
    {
      this.NoneSelectType.Title.SetText(text);
      this.SelectType.Title.SetText(text);
      this.OwnType.Title.SetText(text);
    }
  }
}
