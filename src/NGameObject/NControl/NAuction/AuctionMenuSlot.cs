/*
 * A selectable auction category entry in a UI list that shows the same category name in a basic
 * and an active variant and swaps which one is visible. Parent links slots into a tree, and the
 * depth, order and code properties record where a slot sits in it; this class only stores those
 * values.
 */
using NGameProcess.NField.NHandler.NControl.NAuction;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NAuction
{
  public class AuctionMenuSlot : UIListItem
  {
    public GameObject BasicObject;
    public GameObject ActiveObject;

    public CUIText BaseCategoryName;
    public CUIText ActiveCategoryName;

    private AuctionMenuSlot parent;


    public AuctionMenuSlot() : base()
    {
      this.IsSelected = false;
    }

    public AuctionMenuSlot Parent
    {
      get { return this.parent; }
      set { this.parent = value; }
    }

    public int ViewDepth {get;set;}

    public int TableDepth { get; set; }

    public int CategoryOrder { get; set; }

    public string TargetSubOrder { get; set; }


    public bool IsSelected
    {
      get;
      set;
    }

    public string CategoryCode
    {
      get;
      set;
    }

    public void SetCategoryName(string text)
    {
      this.BaseCategoryName.SetText(text);
      this.ActiveCategoryName.SetText(text);
    }

    /// <summary>
    /// After any call exactly one of the two variants is visible, and calling with no argument
    /// shows the active one.
    /// </summary>
    public void SetActive(bool active = true)
    {
      if(active)
      {
        this.BasicObject.SetActive(false);
        this.ActiveObject.SetActive(true);
        return;
      }
      this.BasicObject.SetActive(true);
      this.ActiveObject.SetActive(false);
    }
  }
}
