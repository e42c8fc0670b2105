/*
 * Keeps an ordered list of ListItem records, each paired with a UIListItem instance under
 * ScrollView, and lays the instances out end to end along the scroll axis. Add and AddFirst clone
 * the Item template (or take a given instance), attach UIDragScrollView and, by default, call Sort
 * to recompute every position. Start hooks the scroll view's movement events so that each one
 * snaps the view to whole-number coordinates, and routes scroll progress to the optional
 * ScrollBar.
 */
using UnityEngine;

using System.Collections.Generic;


using UIBase.NObject.NList;
using UIBase.NComponent.NList;

namespace UIBase.NComponent
{
  public class CUIListNew : IComponent
  {
    public UIScrollView ScrollView;

    public UIListItem Item;

    public float Interval;

    // 첫 시작 위치
    public Vector2 StartLocalPosition;

    public ScrollBar ScrollBar;

    public Vector3 originViewPos;

    // Item 정보 리스트
    private List<ListItem> _listItem = new List<ListItem>();

    //  Accessor
	  public List<ListItem> ListItem { get { return _listItem; } }

    public int Count
    {
      get
      {
        if (null == _listItem) { return 0; }

        return _listItem.Count;
      }
    }

    //  Functions
    private void Start()
    {
      originViewPos = ScrollView.transform.position;
      ScrollView.onDragStarted = onDragStarted;
      ScrollView.onDragFinished = onDragFinished;
      ScrollView.onMomentumMove = onMomentumMove;
      ScrollView.onStoppedMoving = onStoppedMoving;
      SpringPanel springPanel = ScrollView.GetComponent<SpringPanel>();
      if (springPanel != null)
      {
        springPanel.onFinished = onFinished;
      }

      ScrollView.SetScrollBarCallback(CallbackScrollBar);
    }

    private void OnEnable()
    {
      if (null != ScrollBar)
      {
        ScrollBar.ProgressBar.gameObject.SetActive(false);
      }
    }

    /// <summary>
    /// Rounds each local coordinate up to the next whole number: x 10.3 moves by 0.7 to 11, and x
    /// -10.3 moves by 0.3 to -10, since the C# remainder keeps the sign.
    /// </summary>
    private void scrollVieMoveRelative()
    {
      var x = ScrollView.transform.localPosition.x % 1;
      var y = ScrollView.transform.localPosition.y % 1;
      ScrollView.MoveRelative(
          new Vector3(
            x == 0 ? 0 : (x > 0 ? 1 - x : -x), 
            y == 0 ? 0 : (y > 0 ? 1 - y : -y), 
            0));
    }

    // ScrollView Update 이벤트
    protected virtual void onDragStarted() { scrollVieMoveRelative(); }
    protected virtual void onDragFinished() { scrollVieMoveRelative(); }
    protected virtual void onMomentumMove() { scrollVieMoveRelative(); }
    protected virtual void onStoppedMoving() { scrollVieMoveRelative(); }
    protected virtual void onFinished() { scrollVieMoveRelative(); }

    private void CallbackScrollBar(float ratio, bool enable)
    {
      if (null == ScrollBar) { return; }
      if (ScrollBar.ProgressBar.gameObject.activeSelf != enable)
      {
        ScrollBar.ProgressBar.gameObject.SetActive(enable);
      }

      if (ratio < 0f)
        ratio = 0f;
      else if (ratio > 1f)
        ratio = 1f;

      ScrollBar.SetPosition(ratio , (UIScrollView.Movement.Vertical == ScrollView.movement));
    }

    // 마지막에 인스턴스 추가
    public UIListItem Add(ListItem listItem, bool isSort = true)
    {
      // Setting transform.parent keeps world scale, so local scale is reset to 1 after reparenting
      // under ScrollView.
      var result = Object.Instantiate(Item);
      result.gameObject.AddComponent<UIDragScrollView>();
      result.transform.parent = this.ScrollView.transform;
      result.transform.localScale = Vector3.one;

      listItem.Item = result;

      // A zero Size counts as unset, and the template's DefaultSize is used; Sort spaces entries
      // by these sizes.
      if (Vector2.zero == listItem.Size)
      {
        listItem.Size = result.DefaultSize;
      }
      _listItem.Add(listItem);

      if (isSort)
        Sort();

      return result;
    }
    public UIListItem AddFirst(ListItem listItem, bool isSort = true)
    {
      var result = Object.Instantiate(Item);
      result.gameObject.AddComponent<UIDragScrollView>();
      result.transform.parent = this.ScrollView.transform;
      result.transform.localScale = Vector3.one;

      listItem.Item = result;

      if (Vector2.zero == listItem.Size)
      {
        listItem.Size = result.DefaultSize;
      }
      _listItem.Insert(0, listItem);

      if (isSort)
        Sort();

      return result;
    }

    /// <summary>
    /// Uses the given instance as is, leaving its parent and scale as the caller set them.
    /// </summary>
    public UIListItem Add(ListItem listItem, UIListItem item, bool isSort = true)
    {
      item.gameObject.AddComponent<UIDragScrollView>();

      listItem.Item = item;

      if (Vector2.zero == listItem.Size)
      {
        listItem.Size = item.DefaultSize;
      }
      _listItem.Add(listItem);

      if (isSort)
        Sort();

      return item;
    }


    // index의 것을 마지막으로 변환
    public void ChangeToLast(int fromIndex)
    {
      // Throws for an out-of-range index; List.Remove drops the first matching entry.
      var listItem = _listItem[fromIndex];
      _listItem.Remove(listItem);
      _listItem.Add(listItem);
      Sort();
    }

    // 인스턴스 제거
    public void Remove(int index, bool isSort = true)
    {
      // Indexes at or past Count are logged and ignored; a negative index throws from the List
      // indexer.
      if (index >= _listItem.Count)
      {
        UIDebuger.LogError("CUIListNew | Remove | InValid Index : " + index);
        return;
      }

      var item = _listItem[index];
      // Destroy is deferred to the end of the frame, but the record leaves the list at once, so
      // Sort below already skips it.
      UnityEngine.Object.Destroy(item.Item.gameObject);

      _listItem.RemoveAt(index);

      if (isSort)
        Sort();
    }

    public void RemoveAll()
    {
      // Removes index 0 Count times, sorting after each; max is read once because Count shrinks.
      for (int i = 0, max = _listItem.Count; i < max; ++i)
        Remove(0);
    }

    // 인스턴스 획득
    public ListItem Search(int index)
    {
      if (index >= _listItem.Count)
      {
        UIDebuger.LogError("CUIListNew | Search | InValid Index : " + index);
        return null;
      }

      return _listItem[index];
    }

    // Item들의 배치 재설정
    public void Sort()
    {
      if (null != ScrollBar)
      {
        ScrollBar.ProgressBar.gameObject.SetActive(false);
      }

      if (_listItem.Count == 0) { return; }

      const int _bottomMargin = 5;

      // 세로 스크롤
      if (UIScrollView.Movement.Vertical == ScrollView.movement)
      {
        // Example with StartLocalPosition.y 0, Interval 10 and two centered entries 100 high:
        // pivot starts at 50, the first entry sits at 0, pivot becomes -60, and the second sits at
        // -110.
        var pivot = StartLocalPosition.y;

        if (_listItem[0].CenterAlign)
        {
          pivot += _listItem[0].Size.y * 0.5f;
        }
        else
        {
          pivot += _bottomMargin;
        }

        foreach (var item in _listItem)
        {
          if (item.CenterAlign)
          {
            item.Item.transform.localPosition = new Vector3(0f , pivot - (item.Size.y * 0.5f) , base.transform.localPosition.z);
          }
          else
          {
            item.Item.transform.localPosition = new Vector3(0f , pivot - _bottomMargin , base.transform.localPosition.z);
          }
          pivot -= item.Size.y + Interval;
        }
        return;
      }

      // 가로 스크롤
      if (UIScrollView.Movement.Horizontal == ScrollView.movement)
      {
        // Horizontal layout ignores CenterAlign and always centres entries: with widths 100 and 60
        // and Interval 10 starting at x 0, the centres are at 0 and 90, leaving a 10 gap between
        // edges.
        float pivot = StartLocalPosition.x - (_listItem[0].Size.x * 0.5f);

        foreach (var item in _listItem)
        {
          item.Item.transform.localPosition = new Vector3((pivot + item.Size.x * 0.5f) , 0f , base.transform.localPosition.z);
          pivot += item.Size.x + Interval;
        }
        return;
      }
    }

    public void SetPosition(Vector3 vector)
    {
      // Animates the scroll view toward the local position vector with strength 8 over the
      // following frames.
      SpringPanel.Begin(this.ScrollView.gameObject , vector , 8f);
    }

    public void ResetPosition()
    {
      // Jumps back at once; clipOffset is zeroed too, so the clipped area matches the reset
      // transform.
      ScrollView.transform.localPosition = Vector3.zero;
      if (null != ScrollView.panel)
        ScrollView.panel.clipOffset = Vector2.zero;
    }
  }
}
