/*
 * Turns a scroll list into a paged swipe view of UnitCount pages spaced Unit apart. Initialize
 * precomputes each page's scroll position and jumps to the starting page. When a drag ends,
 * onDragFinished measures how far the content moved since the last snap and either snaps back or
 * moves one page, wrapping at either end. Every snap goes through SetPosition, which moves the
 * scroll view and panel clip, records the position for the next drag, lights the matching page
 * marker and reports the page through the change callback.
 */
namespace UIBase.NComponent
{
    using UnityEngine;
    using System.Collections.Generic;

    public class CUISwipe : CUIListNew
    {
        public int Unit;
        public int UnitCount = 3;
        /// <summary>
        /// One marker per page; only the marker at the current page index is active.
        /// </summary>
        public List<GameObject> PointList;

        /// <summary>
        /// Scroll position for each page, filled by Initialize in page order.
        /// </summary>
        private List<Vector2> positionList = new List<Vector2>();

        private ChangeCallback changeCallback;

        public delegate void ChangeCallback(int point);

        private int current = 0;

        /// <summary>
        /// Position of the last snap; drag distance is measured from it.
        /// </summary>
        private Vector2 prevPosition;

        /// <summary>
        /// Returns false and changes nothing when the index has no stored position.
        /// </summary>
        private bool SetPosition(int index)
        {
            if (index >= positionList.Count)
            {
                return false;
            }

            current = index;

            var position = positionList[index];
            // Springs are disabled so nothing pulls the view away from the position set below.
            ScrollView.DisableSpring();
            ScrollView.transform.localPosition = position;

            if (null != ScrollView.panel)
            {
                // The clip offset moves opposite to the transform, so the visible region follows
                // the content to its new position.
                ScrollView.panel.clipOffset = -position;
            }

            prevPosition = position;
            UpdateCurrentPoint(current);

            return true;
        }

        protected override void onDragFinished()
        {
            base.onDragFinished();

            Vector3 position = ScrollView.transform.localPosition;

            var direction = 0;

            if (UIScrollView.Movement.Horizontal == ScrollView.movement)
            {
                // Both axis values are truncated to integers before subtracting; a positive result
                // means the content moved toward negative coordinates since the last snap.
                direction = (int)prevPosition.x - (int)position.x;
            }
            else if (UIScrollView.Movement.Vertical == ScrollView.movement)
            {
                direction = (int) prevPosition.y - (int) position.y;
            }

            int absDirection = UnityEngine.Mathf.Abs(direction);
            // Integer division sets the threshold: with Unit 600, a drag under 200 snaps back to
            // the current page.
            if (Unit / 3 > absDirection)
            {
                SetPosition(current);
                return;
            }

            // Movement toward positive coordinates (direction 0 or less) selects the previous
            // page, otherwise the next; with 3 pages, previous from 0 wraps to 2 and next from 2
            // wraps to 0.
            bool isLeft = (0 < direction) ? false : true;
            var targetPoint = 0;
            if (isLeft)
            {
                targetPoint = current - 1;

                if (0 > targetPoint)
                {
                    targetPoint = UnitCount - 1;
                }
            }
            else
            {
                targetPoint = current + 1;

                if (targetPoint > UnitCount - 1)
                {
                    targetPoint = 0;
                }
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (null != field && null != field.MainInterface && null != field.MainInterface.Control)
            {
                // The container receives the target page before the view moves.
                field.MainInterface.Control.ControlContainer.SetPotionSlotCollider(targetPoint);
            }

            SetPosition(targetPoint);
        }

        /// <summary>
        /// Builds one position per page along the scroll axis and then snaps to initPoint.
        /// </summary>
        public void Initialize(ChangeCallback callback, int initPoint)
        {
            Vector2 startLocalPosition = StartLocalPosition;
            if (UIScrollView.Movement.Horizontal == ScrollView.movement)
            {
                for (int i = 0; i < UnitCount; i++)
                {
                    // The sign flip applies to the whole sum, so
                    // the start offset is mirrored as well.
                    var position = startLocalPosition + new Vector2(i * Unit, 0);
                    // Example: a start x of 20, Unit 500 and 3 pages give x values of -20, -520
                    // and -1020.
                    position.x = position.x * (-1);
                    positionList.Add(position);
                }
            }
            else if (UIScrollView.Movement.Vertical == ScrollView.movement)
            {
                for (int i = 0; i < UnitCount; i++)
                {
                    var position = startLocalPosition + new Vector2(0, i * Unit);
                    position.y = position.y * (-1);
                    positionList.Add(position);
                }
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (null != field && null != field.MainInterface && null != field.MainInterface.Control)
            {
                field.MainInterface.Control.ControlContainer.SetPotionSlotCollider(initPoint);
            }

            SetPosition(initPoint);
            // Stored after the first SetPosition, so the initial page is reported only to a
            // callback set by an earlier Initialize, not to this one.
            changeCallback = callback;
        }

        public void UpdateCurrentPoint(int current)
        {
            var point = 0;

            // Marker i is activated only when i equals current; every other marker is deactivated.
            foreach (var point1 in PointList)
            {
                var state = (point == current) ? true : false;
                point1.SetActive(state);
                point++;
            }

            if (null != changeCallback)
            {
                changeCallback(current);
            }
        }
    }
}
