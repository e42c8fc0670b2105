/*
 * Shows a signed stat change as an arrow and a counting number, driven by a fade-in, count and
 * fade-out state machine. SetValue picks arrow and colour, starts a 0.5 second fade-in and an
 * effect animation; Update then moves FadeIn to FontAnim to FadeOut to Wait, each later stage
 * lasting one second, by reading AnimData's elapsed ratio. Alpha goes to the widgets Initialize
 * collects, so fading touches no widget until Initialize has run. A per-type counter lets callers
 * stack locks, and IsLock is true while any type holds one.
 */
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;
using ClientLogic;

namespace UIBase.NHud
{
	public class CombatStatus : IHud
	{
		public enum ELock
		{
			Pet,

		}

		#region Logic
		public CUIText Head;
		public CUIText Value;
		public CUIPackedSprite Effect;

		private EState state = EState.Wait;
		private AnimData animData;
		private readonly Color32 COLOR_UP = new Color32(255, 1, 13, 255);
		private readonly Color32 COLOR_DOWN = new Color32(1, 162, 255, 255);
		
		public bool IsLock
		{
			get { return lockTree.Count == 0 ? false : true; }
		}
		
		private Dictionary<ELock, int> lockTree = new Dictionary<ELock, int>();
		public Dictionary<ELock, int> LockTree { get { return lockTree; } }

		private List<UIWidget> widgetList = new List<UIWidget>();
		private void SetAlpha(float ratio)
		{
			foreach (UIWidget w in widgetList)
			{
				w.alpha = ratio;
			}
		}

		public void Initialize()
		{
			widgetList.Clear();
			gameObject.GetComponentsInChildren<UIWidget>(widgetList);
			ForceHide = true;
			SetAlpha(0);
			state = EState.Wait;
		}
        public void Update()
        {
            // Wait, or no animation data, means there is nothing to advance.
            if (state == EState.Wait || animData == null)
                return;

            if (state == EState.FadeIn)
            {
                float ratio = animData.Ratio;
                if (ratio < 1)
                {
                    SetAlpha(ratio);
                }
                else
                {
                    SetAlpha(1);
                    // Once fully faded in, the number counts to the magnitude over one second and
                    // the clock restarts for that stage.
                    Value.SetAnimText((ulong)animData.Goal, 1F, EAnimType.Integer);
                    animData.RefreshTime(UnityEngine.Time.realtimeSinceStartup, 1F);
                    state = EState.FontAnim;
                }
            }
            else if (state == EState.FontAnim)
            {
                float ratio = animData.Ratio;
                if (ratio < 1)
                    return;

                // This stage only waits out its second; the counting itself was started by
                // SetAnimText.
                animData.RefreshTime(UnityEngine.Time.realtimeSinceStartup, 1F);
                state = EState.FadeOut;
            }
            else if (state == EState.FadeOut)
            {
                float ratio = animData.Ratio;
                if (ratio < 1)
                {
                    // E.g., ratio 0.25 gives alpha 0.75.
                    SetAlpha(1 - ratio);
                }
                else
                {
                    SetAlpha(0);
                    state = EState.Wait;
                    Effect.Disable();
                    animData = null;

                    ForceHide = true;
                }
            }
        }
		
		public void Lock(ELock type)
		{
			int count;
			// The first lock of a type stores 1 and later ones add to it; two Pet locks store 2.
			bool l = lockTree.TryGetValue(type, out count);
			if(!l)
			{
				lockTree.Add(type, 1);
				return;
			}
			count ++;
			lockTree[type] = count;
		}
		
		public void UnLock(ELock type)
		{
			int count;
			// Unlocking a type never locked does nothing; the entry is removed when its count
			// reaches zero, which is what clears IsLock.
			bool l = lockTree.TryGetValue(type, out count);
			if(!l)
			{
				return;
			}
			count --;
			if(count == 0)
			{
				lockTree.Remove(type);
				return;
			}
			lockTree[type] = count;
		}

		private class AnimData
		{
			private float startTime;
			private float timeLength;
			public AnimData(float startTime, float timeLength, int goal)
			{
				RefreshTime(startTime, timeLength);
				Goal = goal;
			}

			public int Goal { get; private set; }
			public float Ratio 
			{ 
				get 
				{
                    float pass = UnityEngine.Time.realtimeSinceStartup - startTime;
					// The ratio keeps growing past 1, so callers compare it with 1; with startTime
					// 10 and length 0.5, at time 10.25 it is 0.5.
					return pass / timeLength;
				} 
			}

			public void RefreshTime(float startTime, float timeLength)
			{
				this.startTime = startTime;
				this.timeLength = timeLength;
			}
		}

		public enum EState
		{
			Wait, FadeIn, FontAnim, FadeOut
		}
		public void SetValue(int value, int visibleTime)
		{
			// Zero shows nothing and leaves any running animation untouched.
			if (value == 0)
				return;

			Color32 color = COLOR_UP;
			string prefix = string.Empty;
			if (value > 0)
			{
				prefix = "▲";
				color = COLOR_UP;
			}
			else
			{
				prefix = "▼";
				color = COLOR_DOWN;
			}
			// The sign is carried by arrow and colour, so the goal is the magnitude; -35 gives the
			// down arrow, COLOR_DOWN and goal 35.
			value = Mathf.Abs(value);

			Head.SetText(prefix, false);
			Head.SetColor(color);
			
			// The number reads 0 during fade-in; the goal is passed only when FontAnim starts.
			Value.SetText("0", false);
			Value.SetColor(color);
			
			ForceHide = false;
            animData = new AnimData(UnityEngine.Time.realtimeSinceStartup, 0.5F, value);
			state = EState.FadeIn;
			Effect.Enable();
			Effect.PlayAnim("SelectEff", null);
			// Starts fully transparent; the next Update with ratio under 1 raises alpha.
			SetAlpha(0F);
		}
		#endregion
	}
}
