/*
 * Recycles a fixed pool of cell objects to scroll a list longer than the pool. Initialize builds
 * the cells from TemplatePrefab, numbers them, hands each to the caller's callback and lays them
 * out, while two hidden template copies at the first and last cell slots define the content bounds
 * used for scroll limits. Every move of the panel, by drag, MoveRelative, SetDragAmount or a
 * finished spring, runs UpdateCurrentPosition, which works out the index that should sit at the
 * head or tail and rotates one line of cells across the pool. The rotated cells are renumbered and
 * refreshed through the callback, then updatePosition places every shown cell from its index
 * alone.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UIBase.NObject.NList;

public class UIDraggablePanel3 : UIScrollView
{
    /// <summary>
    /// Doubly linked list with head, tail and count; Put methods always wrap the value in a new
    /// Node.
    /// </summary>
    public class DuplexList<Type>
    {
        public class Node
        {
            Type entity;
            Node prev;
            Node next;

            public Node(Type entity)
            {
                this.entity = entity;
                this.prev = null;
                this.next = null;
            }

            public Type Entity
            {
                get { return entity; }
            }

            public Node Prev
            {
                get { return prev; }
                set { prev = value; }
            }

            public Node Next
            {
                get { return next; }
                set { next = value; }
            }
        }

        Node head;
        Node tail;
        int count;

        public DuplexList()
        {
        }

        public void PutHead(Type entity)
        {
            Node newNode = new Node(entity);
            newNode.Prev = null;
            newNode.Next = head;

            if (null != head)
            {
                head.Prev = newNode;
            }
            else
            {
                tail = newNode;
            }
            head = newNode;
            count++;
        }

        public void PutTail(Type entity)
        {
            Node newNode = new Node(entity);
            newNode.Prev = tail;
            newNode.Next = null;

            if (null != tail)
            {
                tail.Next = newNode;
            }
            else
            {
                head = newNode;
            }
            tail = newNode;
            count++;
        }

        /// <summary>
        /// Detaches node, mending links on both sides, and returns its successor so a forward walk
        /// can go on; the detached node's own Prev and Next stay as they were. The node must belong
        /// to this list.
        /// </summary>
        public Node UnlinkNext(Node node)
        {
            Node prev = node.Prev;
            Node next = node.Next;
            if (node == head)
            {
                head = next;
            }
            else
            {
                prev.Next = next;
            }
            if (node == tail)
            {
                tail = prev;
            }
            else
            {
                next.Prev = prev;
            }
            count--;
            return next;
        }

        /// <summary>
        /// Detaches the same way but returns the predecessor, for walks from the tail.
        /// </summary>
        public Node UnlinkPrev(Node node)
        {
            Node prev = node.Prev;
            Node next = node.Next;

            if (node == head)
            {
                head = next;
            }
            else
            {
                prev.Next = next;
            }

            if (node == tail)
            {
                tail = prev;
            }
            else
            {
                next.Prev = prev;
            }
            count--;
            return prev;
        }

        /// <summary>
        /// Only forgets the nodes; no cell object is destroyed here.
        /// </summary>
        public void Clear()
        {
            head = null;
            tail = null;
            count = 0;
        }

        public int Count
        {
            get { return count; }
        }

        public Node GetHead()
        {
            return head;
        }

        public Node GetTail()
        {
            return tail;
        }

        public Node GetNext(Node node)
        {
            return node.Next;
        }

        public Node GetPrev(Node node)
        {
            return node.Prev;
        }
    }

    public enum EArrangement
    {
        Vertical,
        Horizontal
    }

    public delegate void ChangeIndexDelegate(UIListItem item, int index);

    /// <summary>
    /// Called with a cell and its index whenever a cell is created or renumbered, so the caller can
    /// refresh it.
    /// </summary>
    private ChangeIndexDelegate changeCallback;

    /// <summary>
    /// _firstPosition is the panel's local position at Start, and scrolling is measured as start
    /// minus current; _prevPosition later holds the previous such offset rather than a position.
    /// </summary>
    Vector3 _firstPosition = Vector3.zero;
    Vector3 _prevPosition = Vector3.zero;

    protected int _itemCount = 0;

    /// <summary>
    /// Hidden template copies at the first and last cell slots; their widget bounds stand for the
    /// whole content.
    /// </summary>
    private Transform _firstTemplate = null;

    private Transform _lastTemplate = null;

    /// <summary>
    /// Shown cells, kept in ascending index order from head to tail.
    /// </summary>
    protected DuplexList<UIListItem> _shownList = new DuplexList<UIListItem>();

    private int _minShowCount = 0;

    public EArrangement Arrangement;

    public float CellWidth;
    public float CellHeight;

    /// <summary>
    /// 以Horizontal显示时，指定每列显示单元格数量
    /// 以Vertical显示时，指定每行显示单元格数量
    /// </summary>
    public int LineCount;

    public UIDraggablePanel3()
    {
    }

    /// <summary>
    /// Vertical mode uses LineCount; horizontal mode counts cell widths fitting the clip width,
    /// rounded up, e.g. width 500 and CellWidth 120 give 5.
    /// </summary>
    private int maxCol
    {
        get
        {
            if (EArrangement.Vertical == Arrangement)
            {
                return LineCount;
            }
            else
            {
                return UnityEngine.Mathf.CeilToInt(panel.baseClipRegion.z / CellWidth);
            }
        }
    }

    /// <summary>
    /// Vertical mode counts cell heights fitting the clip height, rounded up, e.g. height 300 and
    /// CellHeight 100 give 3; horizontal mode uses LineCount.
    /// </summary>
    private int maxRow
    {
        get
        {
            if (EArrangement.Vertical == Arrangement)
            {
                return UnityEngine.Mathf.CeilToInt(panel.baseClipRegion.w / CellHeight);
            }
            else
            {
                return LineCount;
            }
        }
    }

    public GameObject TemplatePrefab
    {
        get;
        set;
    }

    /// <summary>
    /// Computed from the two templates on first read and cached until mCalculatedBounds is cleared.
    /// </summary>
    public Bounds bounds
    {
        get
        {

            if (!mCalculatedBounds)
            {
                mCalculatedBounds = true;
                mBounds = CalculateRelativeWidgetBounds2(mTrans, _firstTemplate, _lastTemplate);
            }
            return mBounds;
        }
    }

    /// <summary>
    /// Moves one line (maxCol cells vertically, maxRow horizontally) from tail to head, renumbers
    /// every shown cell upward from headIndex, then calls back only for moved cells so they see
    /// final indexes. E.g., cells 8..19, maxCol 4, headIndex 4: cells 16..19 move to the head as
    /// 4..7, the rest become 8..15.
    /// </summary>
    private void TailToHead(int headIndex)
    {
        Stopwatch watch = new Stopwatch();
        watch.Start();

        int count = Arrangement == EArrangement.Vertical ? maxCol : maxRow;

        List<UIListItem> changeCallbackList = new List<UIListItem>();
        for (int i = 0; i < count; i++)
        {
            DuplexList<UIListItem>.Node tailNode = _shownList.GetTail();
            UIListItem item = tailNode.Entity;
            _shownList.UnlinkPrev(tailNode);

            DuplexList<UIListItem>.Node headNode = _shownList.GetHead();

            _shownList.PutHead(item);
            changeCallbackList.Add(item);
        }

        int index = headIndex;
        DuplexList<UIListItem>.Node next = _shownList.GetHead();
        while (next != null)
        {
            next.Entity.Index = index;
            index++;
            next = _shownList.GetNext(next);
        }

        foreach (UIListItem item in changeCallbackList)
        {
            changeCallback(item, item.Index);
        }
        watch.Stop();
    }

    /// <summary>
    /// Moves one line of cells from the head to the tail, then renumbers so that indexes count down
    /// from tailIndex, starting at the tail.
    /// </summary>
    private void HeadToTail(int tailIndex)
    {
        Stopwatch watch = new Stopwatch();
        watch.Start();

        int count = Arrangement == EArrangement.Vertical ? maxCol : maxRow;

        List<UIListItem> changeCallbackList = new List<UIListItem>();
        for (int i = 0; i < count; i++)
        {
            DuplexList<UIListItem>.Node headNode = _shownList.GetHead();
            UIListItem item = headNode.Entity;
            _shownList.UnlinkNext(headNode);

            DuplexList<UIListItem>.Node tailNode = _shownList.GetTail();

            // This provisional index is overwritten by the renumbering pass below.
            item.Index = tailNode.Entity.Index + 1;
            _shownList.PutTail(item);
            changeCallbackList.Add(item);
        }

        int offset = 0;
        // E.g., cells 0..11, maxCol 4, tailIndex 15: cells 0..3 move behind 11 and, counting down
        // from 15, the list reads 4..15.
        DuplexList<UIListItem>.Node next = _shownList.GetTail();
        while (next != null)
        {
            // The tail gets tailIndex and indexes decrease toward the head.
            next.Entity.Index = tailIndex - offset;
            offset++;
            next = _shownList.GetPrev(next);
        }

        // Callbacks run after renumbering so moved cells get their final indexes.
        foreach (UIListItem item in changeCallbackList)
        {
            changeCallback(item, item.Index);
        }
        watch.Stop();
    }

    /// <summary>
    /// Creates the two hidden template copies once, places them at the first and last cell slots
    /// for count items, rebuilds the bounds and springs the panel back inside them, running
    /// UpdateCurrentPosition when the spring ends.
    /// </summary>
    private void SetTemplate(int count)
    {
        //第一个版面元素
        if (null == _firstTemplate)
        {
            GameObject firstRect = NGUITools.AddChild(gameObject, TemplatePrefab);
            firstRect.SetActive(false);
            _firstTemplate = firstRect.transform;
            _firstTemplate.name = "first rect";
        }

        //最后一个版面元素
        if (null == _lastTemplate)
        {
            GameObject lastRect = NGUITools.AddChild(gameObject, TemplatePrefab);
            lastRect.SetActive(false);
            _lastTemplate = lastRect.transform;
            _lastTemplate.name = "last rect";
        }

        // left and top are the centre of the top-left cell in the clip region; clip x 0, width 400
        // and CellWidth 100 give left -150.
        float left = panel.baseClipRegion.x - (panel.baseClipRegion.z - CellWidth) * 0.5f;
        float top = panel.baseClipRegion.y + (panel.baseClipRegion.w - CellHeight + panel.clipSoftness.y) * 0.5f;
        if (Arrangement == EArrangement.Vertical)
        {
            _firstTemplate.localPosition = new Vector3(left, top, 0);
            // The last line sits count / LineCount lines below the first, by integer division;
            // count 10 and LineCount 4 give 2 lines down, last column at 3 * CellWidth.
            _lastTemplate.localPosition = new Vector3(left + (LineCount - 1) * CellWidth, top - CellHeight * (count / LineCount));
        }
        else
        {
            _firstTemplate.localPosition = new Vector3(left, top, 0);
            _lastTemplate.localPosition = new Vector3(left + CellWidth * (count / LineCount), top - (LineCount - 1) * CellHeight);
        }

        // Bounds are set directly, not through the cached getter, so the constrain offset below
        // uses the new count.
        mCalculatedBounds = true;
        mBounds = CalculateRelativeWidgetBounds2(mTrans, _firstTemplate, _lastTemplate);

        Vector3 offset = panel.CalculateConstrainOffset(bounds.min, bounds.max);
        SpringPanel.Begin(panel.gameObject, mTrans.localPosition + offset, 13f).onFinished = UpdateCurrentPosition;
    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
        // Both are taken as a baseline for measuring later scroll offsets.
        _firstPosition = mTrans.localPosition;
        _prevPosition = mTrans.localPosition;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Shown cell objects are destroyed with the panel.
        RemoveAll();
    }

    /// <summary>
    /// Must run before any scrolling or removal, since it sets the callback those paths call;
    /// calling it again destroys the old cells before building new ones.
    /// </summary>
    public void Initialize(int count, ChangeIndexDelegate callback)
    {
        changeCallback = callback;
        _itemCount = count;

        SetTemplate(count);

        RemoveAll();
        _shownList.Clear();
        if (Arrangement == EArrangement.Vertical)
        {
            //至少要创建的Item，再多创建一行备用，如果创建=显示数量，如果出现快速滚动式，此时UpdateCurrentPosition中的消息可能还未执行
            //此时如果玩家继续滚动的话，会调用HeadToTail将index为还没执行的那个消息对应的index直接赋值到tail中，导致tail对应的index越界
            _minShowCount = maxCol * (maxRow + 1); 
        }
        else
        {
           // Horizontal mode keeps one spare column instead of a spare row.
           _minShowCount = (maxCol + 1) * maxRow;
        }

        // E.g., LineCount 4 with 3 visible rows keeps 16 cells; a list of 10 creates only 10.
        int showCount = Mathf.Min(count, _minShowCount);
        GameObject itemGo = null;
        //创建对象并且先做显示
        UIListItem prev = null;
        for (int i = 0; i < showCount; i++)
        {
            itemGo = NGUITools.AddChild(gameObject, TemplatePrefab);
            // A drag forwarder pointing at this panel is added when the prefab lacks one, so
            // dragging on a cell scrolls the list.
            if (null == itemGo.GetComponent<UIDragScrollView>())
            {
                UIDragScrollView dragScrollView = itemGo.AddComponent<UIDragScrollView>();
                dragScrollView.scrollView = this;
            }
            UIListItem itemComp = itemGo.GetComponent<UIListItem>();
            itemComp.SetIndex(i);
            _shownList.PutTail(itemComp);

            // The UIListItem Prev and Next chain is kept separately from _shownList and is only
            // built here.
            itemComp.Prev = prev;
            itemComp.Next = null;
            if (null != prev)
                prev.Next = itemComp;
            prev = itemComp;
            // Each new cell is refreshed by the callback with its starting index.
            changeCallback(itemComp, i);
        }
        updatePosition();
    }

    /// <summary>
    /// Programmatic and relative moves both re-check which cells should be shown.
    /// </summary>
    public override void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        base.SetDragAmount(x, y, updateScrollbars);
        UpdateCurrentPosition();
    }

    public override void MoveRelative(Vector3 relative)
    {
        base.MoveRelative(relative);
        UpdateCurrentPosition();
    }

    public override void UpdateScrollbars(bool recalculateBounds)
    {
        // Follows the base scroll view's content-against-view measure, though UpdateScrollbars2
        // places the bar from viewSize and the first cell's index.
        if (mPanel == null) return;

        if (horizontalScrollBar != null || verticalScrollBar != null)
        {
            if (recalculateBounds)
            {
                mCalculatedBounds = false;
                mShouldMove = shouldMove;
            }

            Bounds b = bounds;
            Vector2 min = b.min;
            Vector2 max = b.max;

            if (horizontalScrollBar != null && max.x > min.x)
            {
                Vector4 clip = mPanel.finalClipRegion;

                int intViewSize = Mathf.RoundToInt(clip.z);
                // An odd pixel size is made even so the half is whole; 301 becomes 300 and half
                // 150, less softness for soft clipping.
                if ((intViewSize & 1) != 0) intViewSize -= 1;
                float halfViewSize = intViewSize * 0.5f;
                halfViewSize = Mathf.Round(halfViewSize);
                if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) halfViewSize -= mPanel.clipSoftness.x;

                float contentSize = max.x - min.x;
                float viewSize = halfViewSize * 2f;
                float contentMin = min.x;
                float contentMax = max.x;

                float viewMin = clip.x - halfViewSize;
                float viewMax = clip.x + halfViewSize;

                // contentMin becomes how far content extends before the view, contentMax how far
                // past it.
                contentMin = viewMin - contentMin;
                contentMax -= viewMax;

                UpdateScrollbars2(horizontalScrollBar, contentMin, contentMax, contentSize, viewSize, false);
            }

            if (verticalScrollBar != null && max.y > min.y)
            {
                Vector4 clip = mPanel.finalClipRegion;

                int intViewSize = Mathf.RoundToInt(clip.w);
                if ((intViewSize & 1) != 0) intViewSize -= 1;
                float halfViewSize = intViewSize * 0.5f;
                halfViewSize = Mathf.Round(halfViewSize);
                if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) halfViewSize -= mPanel.clipSoftness.y;

                float contentSize = max.y - min.y;
                float viewSize = halfViewSize * 2f;
                float contentMin = min.y;
                float contentMax = max.y;

                float viewMin = clip.y - halfViewSize;
                float viewMax = clip.y + halfViewSize;

                contentMin = viewMin - contentMin;
                contentMax -= viewMax;

                UpdateScrollbars2(verticalScrollBar, contentMin, contentMax, contentSize, viewSize, true);
            }
        }
        else if (recalculateBounds)
        {
            mCalculatedBounds = false;
        }
    }

    /// <summary>
    /// The bar is positioned from the first shown index as a share of _itemCount, not from the
    /// scroll offset; an empty list leaves the bar where it is.
    /// </summary>
    protected void UpdateScrollbars2(UIProgressBar slider, float contentMin, float contentMax, float contentSize, float viewSize, bool inverted)
    {
        if (slider == null) return;

        // Ignore all changes while in this function
        mIgnoreCallbacks = true;

        UIListItem firstItem = GetItem();
        // An empty list has no first cell to place the bar by.
        if (null == firstItem) { mIgnoreCallbacks = false; return; }
        float ratio = (float)firstItem.Index / (float)_itemCount;
        // E.g., viewSize 400 and first index 25 of 100 give ratio 0.25 and y 200 - 100 = 100;
        // index 0 puts the bar at y 200.
        slider.transform.localPosition = new Vector3(slider.transform.localPosition.x, viewSize / 2 - viewSize * ratio, slider.transform.localPosition.z);
        mIgnoreCallbacks = false;
    }

    /// <summary>
    /// 计算当前位置是否已经超过预留项目数量的一半，是的话启动headToTail
    /// 
    /// 1.纵向排列时的情况
    /// 当往上滚时，根据滚动的位置计算index
    /// 根据计算的index排序
    /// </summary>
    public void UpdateCurrentPosition()
    {
        // Start minus current, so content moving up gives a negative y offset.
        Vector3 moveVector = _firstPosition - mTrans.localPosition;

        if (EArrangement.Vertical == Arrangement)
        {
            // A larger y offset than last time means the content moved down, back toward earlier
            // cells, so the head branch runs.
            bool isDragUp = moveVector.y > _prevPosition.y;
            int moveOnceMinCount = maxCol;
            if (isDragUp)
            {
                // Head index is the number of fully scrolled rows times the column count; scrolled
                // 250 with CellHeight 100 and maxCol 4 gives row 2, index 8.
                int index = (int)(-moveVector.y / CellHeight) * moveOnceMinCount;
                index = UnityEngine.Mathf.Clamp(index, 0, _itemCount - moveOnceMinCount);

                var head = _shownList.GetHead();
                // Rotates only when the head differs and the pool from that index still fits the
                // list; 100 items and 16 cells allow heads up to 84.
                if (null != head && head.Entity.Index != index && index <= _itemCount - _shownList.Count)
                {
                    TailToHead(index);
                    updatePosition();
                }
            }
            else
            {
                // Tail index is the last cell of the row reached by the view's bottom edge;
                // scrolled 250, view 300, CellHeight 100, maxCol 4 give ceil(5.5) = 6 rows and
                // index 23.
                int index = UnityEngine.Mathf.CeilToInt((-moveVector.y + panel.baseClipRegion.w) / CellHeight) * moveOnceMinCount - 1;
                index = UnityEngine.Mathf.Clamp(index, 0, _itemCount - 1);

                var tail = _shownList.GetTail();
                // Rotates only past the first window; with 16 cells the tail index must reach 16.
                if (null != tail && tail.Entity.Index != index && index >= _shownList.Count)
                {
                    HeadToTail(index);
                    updatePosition();
                }
            }
        }
        else
        {
            // Content scrolls left here, so the x offset grows as later columns come in and
            // shrinks on the way back.
            bool isDragRight = moveVector.x < _prevPosition.x;
            int moveOnceMinCount = maxRow;
            if (isDragRight)
            {
                int index = (int)(moveVector.x / CellWidth) * moveOnceMinCount;
                index = UnityEngine.Mathf.Clamp(index, 0, _itemCount - moveOnceMinCount);

                var head = _shownList.GetHead();
                if (null != head && head.Entity.Index != index && index <= _itemCount - _shownList.Count)
                {
                    TailToHead(index);
                    updatePosition();
                }
            }
            else
            {
                // Same tail rule as vertical, with columns and clip width.
                int index = UnityEngine.Mathf.CeilToInt((moveVector.x + panel.baseClipRegion.z) / CellWidth) * moveOnceMinCount - 1;
                index = UnityEngine.Mathf.Clamp(index, 0, _itemCount - 1);


                var tail = _shownList.GetTail();
                if (null != tail && tail.Entity.Index != index && index >= _shownList.Count)
                {
                    HeadToTail(index);
                    updatePosition();
                }
            }

        }

        // Kept for the next call's direction test.
        _prevPosition = moveVector;
    }

    /// <summary>
    /// 更新排列顺序
    /// </summary>
    private void updatePosition()
    {
        Stopwatch watch = new Stopwatch();
        watch.Start();

        float left = panel.baseClipRegion.x - (panel.baseClipRegion.z - CellWidth) * 0.5f;
        float top = panel.baseClipRegion.y + (panel.baseClipRegion.w - CellHeight + panel.clipSoftness.y) * 0.5f;
        if (EArrangement.Vertical == Arrangement)
        {
            int col = maxCol;
            var next = _shownList.GetHead();
            while (null != next)
            {
                Transform itemTransform = next.Entity.transform;
                Vector3 pos = Vector3.zero;
                // Rows fill left to right; index 9 with 4 columns is row 2, column 1, at left +
                // CellWidth and top - 2 * CellHeight.
                int row = next.Entity.Index / col;
                int curCol = next.Entity.Index - col * row;
                pos.x += left + curCol * CellWidth;
                // Works out to top - row * CellHeight.
                pos.y -= -top + row * CellHeight;

                itemTransform.localPosition = pos;
                // The name shows the cell's index in the hierarchy.
                itemTransform.name = string.Format("item index:{0}", next.Entity.Index);
                next = _shownList.GetNext(next);
            }
        }
        else
        {
            int row = maxRow;
            var next = _shownList.GetHead();
            while (null != next)
            {
                Transform itemTransform = next.Entity.transform;
                Vector3 pos = Vector3.zero;
                // Columns fill top to bottom; index 7 with 3 rows is column 2, row 1.
                int curCol = next.Entity.Index / row;
                int curRow = next.Entity.Index - row * curCol;
                pos.x += left + curCol * CellWidth;
                pos.y -= -top + curRow * CellHeight;

                itemTransform.localPosition = pos;
                itemTransform.name = string.Format("item index:{0}", next.Entity.Index);
                next = _shownList.GetNext(next);
            }
        }

        watch.Stop();
    }

    /// <summary>
    /// Takes the cell out of the shown cells and destroys it, shifts indexes down through the shown
    /// cells after it so that each takes the index of the one before it, then shrinks the item
    /// count and the content bounds.
    /// </summary>
    public void RemoveItem(UIListItem item)
    {
        DuplexList<UIListItem>.Node node = _shownList.GetHead();
        // The item is expected to be among the shown cells.
        while (node.Entity != item)
        {
            node = _shownList.GetNext(node);
        }
        // Also unhooks the item from the Prev and Next chain built in Initialize.
        if (null != item.Prev)
        {
            item.Prev.Next = item.Next;
        }
        if (null != item.Next)
        {
            item.Next.Prev = item.Prev;
        }

        //修改之后的index  
        DuplexList<UIListItem>.Node nextNode = _shownList.UnlinkNext(node);
        // E.g., removing index 5 from shown 4..9 turns cells 6..9 into 5..8, each refreshed by the
        // callback.
        int index = item.Index;
        while (null != nextNode)
        {
            UIListItem nextItem = nextNode.Entity;
            int nextIndex = nextItem.Index;
            nextItem.Index = index;
            changeCallback(nextItem, nextItem.Index);

            index = nextIndex;
            nextNode = _shownList.GetNext(nextNode);
        }
        DestroyImmediate(item.gameObject);

        _itemCount--;
        // Templates and bounds follow the smaller count; the pool is now one cell smaller.
        SetTemplate(_itemCount);
        updatePosition();
    }

    /// <summary>
    /// Removes the head cell, the one with the lowest shown index.
    /// </summary>
    public void RemoveOnce()
    {
        UIListItem item = GetItem();
        RemoveItem(item);
    }

    public void RemoveAll()
    {
        // Each node is unlinked as it goes, so _shownList ends empty.
        var next = _shownList.GetHead();
        while (null != next)
        {
            // The cell's object goes, not only its list component.
            DestroyImmediate(next.Entity.gameObject);

            next = _shownList.UnlinkNext(next);
        }
    }

    public void AddItem(int index)
    {
    }

    /// <summary>
    /// Head cell, or null when nothing is shown.
    /// </summary>
    public UIListItem GetItem()
    {
        DuplexList<UIListItem>.Node itemNode = _shownList.GetHead();
        if (itemNode == null)
        {
            return null;
        }

        return itemNode.Entity;
    }

    /// <summary>
    /// Searches only the shown cells; an index outside them returns null.
    /// </summary>
    public UIListItem GetItem(int index)
    {
        DuplexList<UIListItem>.Node itemNode = _shownList.GetHead();
        while (itemNode != null)
        {
            if (itemNode.Entity.Index == index)
            {
                return itemNode.Entity;
            }
            itemNode = _shownList.GetNext(itemNode);
        }

        return null;
    }

    /// <summary>
    /// Unions the world corners of every widget under both templates in root's local space; empty
    /// bounds when either template is null or has no widgets.
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds2(Transform root, Transform firstTemplate, Transform lastTemplate)
    {
        if (null == firstTemplate || null == lastTemplate)
            return new Bounds(Vector3.zero, Vector3.zero);

        // Inactive widgets are included, which matters because the templates are kept inactive.
        UIWidget[] fw = firstTemplate.GetComponentsInChildren<UIWidget>(true);
        UIWidget[] lw = lastTemplate.GetComponentsInChildren<UIWidget>(true);
        if (fw.Length == 0 || lw.Length == 0)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }

        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);

        Matrix4x4 toLocal = root.worldToLocalMatrix;
        bool isSet = false;

        // Grab the corners of all widgets and convert them to the root's local space
        for (int i = 0, imax = fw.Length; i < imax; ++i)
        {
            UIWidget w = fw[i];

            Vector3[] corners = w.worldCorners;
            for (int j = 0; j < 4; ++j)
            {
                Vector3 v = toLocal.MultiplyPoint3x4(corners[j]);
                max = Vector3.Max(v, max);
                min = Vector3.Min(v, min);

                isSet = true;
            }
        }
        for (int i = 0, imax = lw.Length; i < imax; ++i)
        {
            UIWidget w = lw[i];

            Vector3[] corners = w.worldCorners;
            for (int j = 0; j < 4; ++j)
            {
                Vector3 v = toLocal.MultiplyPoint3x4(corners[j]);
                max = Vector3.Max(v, max);
                min = Vector3.Min(v, min);

                isSet = true;
            }
        }

        // Even if there are widgets present, they may be invisible, so consider this a success
        if (isSet)
        {
            // A zero-size box at min, grown to include max, is exactly the min-max box.
            Bounds b = new Bounds(min, Vector3.zero);
            b.Encapsulate(max);
            return b;
        }
        return new Bounds(Vector3.zero, Vector3.zero);
    }
}
