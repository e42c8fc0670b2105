/*
 * Stores one terrain segment from A to B with its rise-over-run slopeValue.
 */
using UnityEngine;

namespace NPhysics.NMatrix
{
    public class Slope 
    {
        public int aX;
        public int aY;

        public int bX;
        public int bY;

        public float slopeValue;
    }
}
