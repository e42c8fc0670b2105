/*
 * Stores named 2D points per animation frame for a sprite, as a serialized tree of Animation,
 * Frame and Point objects. It looks them up for the sprite's current animation and frame. Each
 * lookup matches the animation name, then the frame index, then the point name, and any miss
 * returns lastPoint. lastPoint holds the result of the last successful lookup and starts as zero.
 * Insert builds a path and creates missing levels, and Start makes sure the list and the sprite
 * reference exist.
 */
using System.Collections.Generic;

using UnityEngine;

using ClientLogic.Sprite;

namespace ClientLogic.Sprite
{
    /// <summary>
    /// Serializable, so Unity can store these classes in the component's inspector fields; the
    /// defaults are false and a zero vector.
    /// </summary>
    [System.Serializable]
    public class Info
    {
        public bool isBodyRealMove;
        public Vector3 bodyRealMove;

        public Info() { isBodyRealMove = false;  bodyRealMove = Vector3.zero; }
    }

    [System.Serializable]
    public class Point
    {
        public string Name;
        public Vector3 position;

        public Point(string name) { Name = name; position = Vector3.zero; }
    }

    [System.Serializable]
    public class Frame
    {
        public int Index;
        public List<Point> ListPoint;

        /// <summary>
        /// The constructors create empty child lists, so objects built in code start with non-null
        /// lists.
        /// </summary>
        public Frame(int index) { Index = index; ListPoint = new List<Point>(); }
    }

    [System.Serializable]
    public class Animation
    {
        public string Name;
        public List<Frame> ListFrame;

        public Animation(string name) { Name = name; ListFrame = new List<Frame>(); }
    }

    public class SpritePoint : MonoBehaviour
    {
        private Vector2 lastPoint;

        private EzPackedSprite sprite;
        public Info Info;
        public List<Animation> ListAnimation;

        //===============================================================================
        // public method
        //===============================================================================
        
        public bool IsExist(string point)
        {
            // Unlike GetPoint, this does not fetch the sprite itself, so it returns false until
            // Start or GetPoint has set it.
            if (null == sprite || null == sprite.GetCurAnim())
                return false;

            string animName = sprite.GetCurAnim().name;
            Animation anim = SearchAnimation(animName);
            if (null == anim)
                return false;

            // A negative position is clamped, so a position of -3 looks up frame 0.
            int frameIndex = sprite.GetCurAnim().GetCurPosition();
            if (frameIndex < 0)
                frameIndex = 0;
            Frame frame = SearchFrame(anim, frameIndex);
            if (null == frame)
                return false;

            Point pointPosition = SearchPoint(frame, point);
            if (null == pointPosition)
                return false;

            return true;
        }

        public Vector2 GetPoint(string point)
        {
            if(null == sprite)
                sprite = GetComponent<EzPackedSprite>();

            if (null == sprite || null == sprite.GetCurAnim())
                return lastPoint;

            string animName = sprite.GetCurAnim().name;
            Animation anim = SearchAnimation(animName);
            if (null == anim)
                return lastPoint;

            int frameIndex = sprite.GetCurAnim().GetCurPosition();
            if (frameIndex < 0)
                frameIndex = 0;
            Frame frame = SearchFrame(anim, frameIndex);
            if (null == frame)
                return lastPoint;

            Point pointPosition = SearchPoint(frame, point);
            if (null == pointPosition)
                return lastPoint;

            // Point stores a Vector3, so the conversion to Vector2 drops z.
            lastPoint = pointPosition.position;
            return lastPoint;
        }

        /// <summary>
        /// Looks up an explicit animation and frame instead of the sprite's current ones, but still
        /// returns lastPoint while no sprite has been found.
        /// </summary>
        public Vector2 GetPoint(string point, string animName, int frameIndex)
        {
            if(null == sprite)
                return lastPoint;

            Animation anim = SearchAnimation(animName);
            if (null == anim)
                return lastPoint;

            if (frameIndex < 0)
                frameIndex = 0;
            Frame frame = SearchFrame(anim, frameIndex);
            if (null == frame)
                return lastPoint;

            Point pointPosition = SearchPoint(frame, point);
            if (null == pointPosition)
                return lastPoint;

            lastPoint = pointPosition.position;
            return lastPoint;
        }

        private Animation SearchAnimation(string animName)
        {
            // The first match by name wins; foreach over a null list throws, so this relies on
            // Start or Insert having created ListAnimation.
            foreach (Animation anim in ListAnimation)
            {
                if (anim.Name != animName)
                    continue;

                return anim;
            }
            return null;
        }

        private Frame SearchFrame(Animation anim, int frameIndex)
        {
            // Frame indices may be sparse, so every stored frame is checked by its index.
            if (anim.ListFrame.Count == 0)
                return null;
            foreach (Frame frame in anim.ListFrame)
            {
                if (frame.Index != frameIndex)
                    continue;

                return frame;
            }
            return null;
        }

        private Point SearchPoint(Frame frame, string pointName)
        {
            foreach (Point point in frame.ListPoint)
            {
                if (point.Name != pointName)
                    continue;

                return point;
            }
            return null;
        }


        //===============================================================================
        // Mono Logic
        //===============================================================================
        public void Insert(string animName, int frameIndex, string pointName, Vector2 position)
        {
            if (null == ListAnimation)
                ListAnimation = new List<Animation>();

            Animation anim = SearchAnimation(animName);
            if (null == anim)
            {
                anim = new Animation(animName);
                ListAnimation.Add(anim);
            }

            Frame frame = SearchFrame(anim, frameIndex);
            if (null == frame)
            {
                frame = new Frame(frameIndex);
                anim.ListFrame.Add(frame);
            }

            Point point = SearchPoint(frame, pointName);
            if (null == point)
            {
                point = new Point(pointName);
                frame.ListPoint.Add(point);
            }

            // Calling Insert twice with the same animation, frame and point overwrites the stored
            // position; the Vector2 argument is stored with z = 0.
            point.position = position;
        }

        public void InsertDummy(string animName, int frameIndex)
        {
            if (null == ListAnimation)
                ListAnimation = new List<Animation>();

            Animation anim = SearchAnimation(animName);
            if (null == anim)
            {
                anim = new Animation(animName);
                ListAnimation.Add(anim);
            }

            // The frame is appended without a duplicate check, so an index added twice leaves two
            // frames and SearchFrame returns the earlier one.
            anim.ListFrame.Add(new Frame(frameIndex));
        }

        public void Clear()
        {
            if (null == ListAnimation)
                return;

            // Empties the list in place; lastPoint is kept, so later misses still return the
            // previous value.
            ListAnimation.Clear();
        }

        public void ShowConsole()
        {
            if (null == ListAnimation)
                return;

            foreach (Animation ani in ListAnimation)
            { 
                foreach(Frame frame in ani.ListFrame)
                {
                    foreach (Point point in frame.ListPoint)
                    {
                    }            
                }
            }

        }

        public void Collect()
        {
        }

        void Start()
        {
            if (null == ListAnimation)
                ListAnimation = new List<Animation>();

            // If this object has no EzPackedSprite, sprite stays null and point lookups fall back
            // to lastPoint.
            if (null == sprite)
                sprite = GetComponent<EzPackedSprite>();
        }
    }
}
