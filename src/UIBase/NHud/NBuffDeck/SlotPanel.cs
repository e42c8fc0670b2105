/*
 * Computes local positions on a circle of the given radius and places slots at them. Each Divide
 * method clears the list and fills it with count points spread evenly over 360, 180 or 270
 * degrees, starting at (-radius, 0) and turning clockwise. Locate then parents a slot here and
 * moves it to the point at its index.
 */
using System;
using System.Collections.Generic;
using UIBase.NHud.NBuffDeck.NCommon;
using UnityEngine;

namespace UIBase.NHud.NBuffDeck
{
	public class SlotPanel : UnityEngine.MonoBehaviour
	{
		private List<UnityEngine.Vector2> listPosition = new List<UnityEngine.Vector2>();

		public List<UnityEngine.Vector2> ListPosition
		{
			get { return this.listPosition; }
		}

		/// <summary>円周上に等間隔で配置</summary>
		public void DivideCirclePosition(int count, int radius)
		{
			this.listPosition.Clear();

			if (count == 0) {
				return;
			}

			// Step between points in degrees: count 4 with radius 100 gives (-100,0), (0,100),
			// (100,0), (0,-100).
			float rad = (360f / count);

			for (int i = 0, iMax = count; i < iMax; ++i) {
				float angle = rad * i + 180;
				// The angle is negated so the points run clockwise from the left; the constant
				// converts degrees to radians.
				float temp = ((float)(0.0174532924f * -angle));
				float x = radius * UnityEngine.Mathf.Cos(temp);
				float y = radius * UnityEngine.Mathf.Sin(temp);
				this.listPosition.Add(new UnityEngine.Vector2(x, y));
			}
		}



		/// <summary>半円状に配置</summary>
		public void DivideHalfCirclePosition(int count, int radius)
		{
			this.listPosition.Clear();

			// Fewer than two points give an empty list, since the step divides by count-1.
			if (2 > count) {
				return;
			}

			// Both ends are placed: count 3 gives (-r,0), (0,r), (r,0).
			float rad = (180f / (count-1));

			for (int i = 0, iMax = count; i < iMax; ++i) {
				float angle = rad * i + 180;
				float temp = ((float)(0.0174532924f * -angle));
				float x = radius * UnityEngine.Mathf.Cos(temp);
				float y = radius * UnityEngine.Mathf.Sin(temp);
				this.listPosition.Add(new UnityEngine.Vector2(x, y));
			}
		}


		/// <summary>3角形状に配置</summary>
		public void DivideTrianglePosition(int count, int radius)
		{
			this.listPosition.Clear();

			if( 2 > count ) {
				return;
			}

			// The arc spans 270 degrees from the left: count 4 gives (-r,0), (0,r), (r,0), (0,-r).
			float rad = (270f / (count-1));

			for( int i = 0, iMax = count; i < iMax; ++i ) {
				float angle = rad * i + 180;
				float temp = ((float)(0.0174532924f * -angle));
				float x = radius * UnityEngine.Mathf.Cos(temp);
				float y = radius * UnityEngine.Mathf.Sin(temp);
				this.listPosition.Add(new UnityEngine.Vector2(x, y));
			}
		}
		public void Locate(int index, BuffSlot slot)
		{
			// Indices without a computed position are ignored, and the Vector2 sets the local z to
			// 0.
			if (this.listPosition.Count <= index) {
				return;
			}
			slot.transform.parent = transform;
			slot.transform.localPosition = this.listPosition[index];
		}
	}

}
