/*
 * Carries one walker's position state: its terrain, current cell, collider cell, a land cell to
 * skip, and absolute and relative coordinates. Instances come from SimplePool through Capture and
 * go back to it through Dispose.
 */
using NBase.NObject;

using UnityEngine;


namespace NPhysics.NMatrix
{
    public class Walker
    {
        private Terrain terrain;

        public Terrain Terrain
        {
            get { return this.terrain; }
            set { this.terrain = value; }
        }

        public Cell Cell
        {
            get; 
            set; 
        }

        public Cell ColliderCell
        {
            get; 
            set; 
        }

        public Cell SkipLandCell
        {
            get; 
            set; 
        }

        private Coordinate.Absolute absolute;
        
        public Coordinate.Absolute Absolute
        {
            get { return this.absolute; }
            set { this.absolute = value; }
        }

        private Coordinate.Relative relative;
        
        public Coordinate.Relative Relative
        {
            get { return this.relative; }
            set { this.relative = value; }
        }

        public static Walker Capture()
        {
            return SimplePool<Walker>.Capture();
        }

        /// <summary>
        /// Resets every field before releasing, so the next Capture gets a cleared walker. The
        /// caller must drop its reference afterwards, since the pool can hand the same instance out
        /// again.
        /// </summary>
        public void Dispose()
        {
            this.terrain = null;

            this.Cell = null;
            this.ColliderCell = null;
            this.SkipLandCell = null;

            this.absolute = new Coordinate.Absolute();
            this.relative = new Coordinate.Relative();

            SimplePool<Walker>.Release(this);
        }
    }
}
