/*
 * Keeps a list of buff entries, each wrapping a skill flyweight, and shows them above a target for
 * a timed window. SetActive(true) and InitTimer restart the visibility clock from
 * realtimeSinceStartup, and IsVisibleTIme reports whether no more than visibleTime seconds have
 * passed since then. Each LateUpdate, while a target is set, the object is active and the deck is
 * active, the target position plus an offset goes through the field camera into viewport space and
 * back out through a second camera to place the deck.
 */
using System.Collections.Generic;
using UIBase.NComponent;
using ClientLogic.Table.NFlyweight.NBattle.NSkill;
using UIBase.NHud.NBuffDeck;
using NGameObject;
using NGameObject.NObject.NField;
using ClientLogic;

namespace UIBase.NHud
{
	public class BuffDeck : IHud
	{
		public class BuffInfo
		{
			public BuffInfo(Skill.BinaryFlyweight flyweight)
			{
				this.flyweight = flyweight;
			}

			private Skill.BinaryFlyweight flyweight;
			public Skill.BinaryFlyweight Flyweight
			{
				get { return flyweight; }
				set { flyweight = value; }
			}
		}

		private List<BuffInfo> listBuffInfo = new List<BuffInfo>();
		public List<BuffInfo> ListBuffInfo
		{
			get { return listBuffInfo; }
		}

		public bool IsActive = false;

		#region Time
		private float startVisibleTime;
		private int visibleTime;        //可见时间
		public bool IsVisibleTIme
		{
			get
			{
                                // Equal time still counts as visible; with visibleTime 3, an
                                // elapsed 3.0 s returns true and 3.1 s returns false.
                                float sub = UnityEngine.Time.realtimeSinceStartup - startVisibleTime;
				if(sub > visibleTime)
				{
					return false;
				}
				return true;
			}
		}

		public void SetActive(bool active)
		{
			IsActive = active;
			if(active)
			{
                                startVisibleTime = UnityEngine.Time.realtimeSinceStartup;
			}
		}
		
		public void SetVisibleTime(int second)
		{
			visibleTime = second;
		}

		public void InitTimer()
		{
			// An inactive deck keeps its old start time, so only a running timer is restarted.
			if(!IsActive)
				return;
                        startVisibleTime = UnityEngine.Time.realtimeSinceStartup;
		}
		#endregion

		#region UI
		public SlotFactory SlotFactory;
		public SlotPanel SlotPanel;
		public CUIButton SelectButton;

		public void LateUpdate()
		{
			if(null == _target)
			{
				return;
			}
			if(!gameObject.activeSelf)
			{
				return;
			}
  
			if(!IsActive)
			{
				return;
			}
			Camera camera = NGameObject.NObject.Static.Instance.Field.Camera;
			//保持在NPC头顶上
                        position = _target.transform.position;

                        UnityEngine.Vector3 viewportPos = camera.GameCamera.WorldToViewportPoint(_target.transform.position + _offset);
			position = _targetCamera.ViewportToWorldPoint(viewportPos);
			// Depth is pinned at -0.01 whatever the camera conversion yields.
			position.z = -0.01f;
			transform.position = position;
		}
		#endregion
	}
}
