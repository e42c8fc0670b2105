/*
 * Variant of the list that clones entries from several templates in ArrList, chosen by a category
 * index, and stacks them vertically. Add and Insert create an instance, attach UIDragScrollView,
 * fill in a missing Size from the template and re-run Sort; Link gives a button handler to entries
 * that have a CUIButton. Sort places entries only when the view scrolls vertically and Alignment
 * is None or VerticalRight. The callback set by SetCallback runs after each scroll bar update that
 * passes the checks in CallbackScrollBar.
 */
using UnityEngine;

using System.Collections.Generic;

using NBase.NObject;

using UIBase.NObject.NList;
using UIBase.NComponent.NList;

namespace UIBase.NComponent
{
  public class CUIMultiList : IComponent
  {
    public UIScrollView ScrollView;

    /// <summary>
    /// Templates indexed by category; an index outside the array throws in GetArrList, Add and
    /// Insert.
    /// </summary>
    public UIListItem[] ArrList;

    public float Interval;

    public Vector2 StartLocalPosition;

    /// <summary>
    /// Only MaxSize.x is read, by VerticalRight, to offset entries narrower than that width.
    /// </summary>
    public Vector2 MaxSize;

    public ScrollBar ScrollBar;

    public EAlignment Alignment;

    private LastPositionDelegate callback;

    public Vector3 originViewPos;

    private List<ListItem> listItem = new List<ListItem>();

    //  Accessor
    public List<ListItem> ListItem { get { return listItem; } }


    public int ListCount
    {
      get
      {
        if (null == listItem) { return 0; }
        return listItem.Count;
      }
    }

    public int ItemCount
    {
      get
      {
        if (null == ArrList) { return 0; }
        return ArrList.Length;
      }
    }

    //  Unity Event
    private void Start()
    {
      originViewPos = ScrollView.transform.position;
      ScrollView.SetScrollBarCallback(CallbackScrollBar);
    }

    //  Actions
    public void SetCallback(LastPositionDelegate callback)
    {
      this.callback = callback;
    }

    private void OnEnable()
    {
      if (null != ScrollBar)
      {
        ScrollBar.ProgressBar.gameObject.SetActive(false);
      }
    }

    // callback
    private void CallbackScrollBar(float ratio, bool enable)
    {
      if (null == ScrollBar) { return; }
      if (ScrollBar.ProgressBar.gameObject.activeSelf != enable)
      {
        ScrollBar.ProgressBar.gameObject.SetActive(enable);
      }

      // Returns before positioning the bar or calling back while the bar's value is 0 or below or
      // its foreground widget is inactive.
      if (ScrollBar.ProgressBar.value <= 0f) { return; }

      if (ScrollBar.ProgressBar.foregroundWidget.gameObject.activeSelf == false)
      {
        return;
      }

      if (ratio < 0f)
        ratio = 0f;
      else if (ratio > 1f)
        ratio = 1f;

      ScrollBar.SetPosition(ratio , (UIScrollView.Movement.Vertical == ScrollView.movement));
      // Runs on every accepted update, not only when the end of the list is reached.
      if (callback != null)
      {
        callback();
      }
    }

    // 리스트 읽기
    public UIListItem GetArrList(int category)
    {
      return ArrList[category];
    }

    // 리스트를 뒤에 더함
    public UIListItem Add(ListItem listItem, int category = 0, bool isSort = true)
    {
      var template = ArrList[category];
      var result = Object.Instantiate(template);

      result.gameObject.AddComponent<UIDragScrollView>();
      result.transform.parent = this.ScrollView.transform;
      result.transform.localScale = Vector3.one;

      listItem.Item = result;

      if (Vector2.zero == listItem.Size)
      {
        listItem.Size = result.DefaultSize;
      }

      // The parameter hides the listItem field, so the stored list is reached through the ListItem
      // property.
      ListItem.Add(listItem);

      if (isSort)
        Sort();

      return result;
    }

    // 리스트를 위치지정
    public UIListItem Insert(int index, ListItem listItem, int category, bool isSort = true)
    {
      var template = ArrList[category];
      var result = Object.Instantiate(template);

      result.gameObject.AddComponent<UIDragScrollView>();
      result.transform.parent = this.ScrollView.transform;
      result.transform.localScale = Vector3.one;

      listItem.Item = result;

      if (Vector2.zero == listItem.Size)
      {
        listItem.Size = result.DefaultSize;
      }

      // List.Insert accepts indexes 0 to Count, where Count appends; anything else throws.
      ListItem.Insert(index, listItem);

      if (isSort)
        Sort();

      return result;
    }

    // 버튼 연결
    public void Link(IHandler handler)
    {
      foreach (var item in this.ListItem)
      {
        var button = item.Item.gameObject.GetComponent<CUIButton>();
        // Entries without a CUIButton are skipped; the rest still get the handler.
        if (null == button) { continue; }

        button.Handler = handler;
      }
    }

    // 버튼 연결
    public void Link(int index, IHandler handler)
    {
      // Throws for an out-of-range index; an entry without a CUIButton is left unchanged.
      var item = ListItem[index];

      var button = item.Item.gameObject.GetComponent<CUIButton>();
      if (null == button) { return; }

      button.Handler = handler;
    }

    // 인스턴스 제거
    public void Remove(int index, bool isSort = true)
    {
      if (index >= ListItem.Count)
      {
        UIDebuger.LogError("CUIMultiList | Remove | InValid Index : " + index);
        return;
      }

      var item = ListItem[index];
      UnityEngine.Object.Destroy(item.Item.gameObject);

      ListItem.RemoveAt(index);

      if (isSort)
        Sort();
    }

    public void RemoveAll()
    {
      for (int i = 0, max = ListItem.Count; i < max; ++i)
        Remove(0);
    }

    // 인스턴스 획득
    public ListItem Search(int index)
    {
      if (index >= ListItem.Count)
      {
        UIDebuger.LogError("CUIMultiList | Search | InValid Index : " + index);
        return null;
      }

      return ListItem[index];
    }

    public void SetFocus(int index)
    {
    }

    // Item들의 배치 재설정
    public void Sort()
    {
      if (null != ScrollBar)
      {
        ScrollBar.ProgressBar.gameObject.SetActive(false);
      }

      if (ListItem.Count == 0) { return; }

      // 세로 스크롤
      if (UIScrollView.Movement.Vertical == ScrollView.movement)
      {
        // The first entry's centre lands at StartLocalPosition.y. For example, with heights 80 and
        // 40, Interval 4 and a start of 0, the centres are at 0 and -64.
        float pivot = StartLocalPosition.y + (ListItem[0].Size.y * 0.5f);

        foreach (var item in ListItem)
        {
          if (EAlignment.VerticalRight == this.Alignment)
          {
            float xPos = 0f;
            // An entry 60 wide with MaxSize.x 100 moves right by 20; entries as wide as MaxSize.x
            // or wider stay at x 0.
            if (item.Size.x < MaxSize.x)
            {
              xPos = (MaxSize.x - item.Size.x) / 2;
            }

            item.Item.transform.localPosition = new Vector3(xPos , pivot - (item.Size.y * 0.5f) , base.transform.localPosition.z);
            pivot -= item.Size.y + Interval;
          }

          // Other alignments match neither branch, so their entries keep their previous positions.
          if (EAlignment.None == this.Alignment)
          {
            item.Item.transform.localPosition = new Vector3(0f , pivot - (item.Size.y * 0.5f) , base.transform.localPosition.z);
            pivot -= item.Size.y + Interval;
          }
        }
        return;
      }
    }

    public void ResetPosition()
    {
      ScrollView.transform.localPosition = Vector3.zero;
      ScrollView.panel.clipOffset = Vector2.zero;
    }

    // 리스트를 어디에 배치할지에 대한 옵션
    public enum EAlignment
    {
      None,

      VerticalLeft,
      VerticalRight,
      HorizontalTop,
      HorizontalBottom,
    }

    /// <summary>
    /// Signature of the hook stored by SetCallback.
    /// </summary>
    public delegate void LastPositionDelegate();
  }
}
