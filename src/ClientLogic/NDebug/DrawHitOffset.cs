/*
 * Shows monsters' hit areas as debug rectangles. Setting IsOn to true walks every agent in the
 * agent container. For each monster with at least one hit offset, it creates a yellow rectangle
 * per hit offset and one green rectangle for the actor's own width and height. Setting it to false
 * destroys them all. Positions are captured once at that moment from each agent's field object, so
 * Draw repeats the same snapshot on each call.
 */
using ClientLogic.NDebug;
using Logic.NTable.NFlyweight.NBattle;
using Logic.NTable.NFlyweight.NDummy;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ClientLogic.NDebug
{
    /// <summary>
    /// HitOffset 그리기
    /// </summary>
    public class DrawHitOffset : IDraw
    {
        /// <summary>
        /// One rectangle to draw: position is its anchor in world space, width the full width,
        /// height the upward extent from the anchor, and rect the drawer that shows it.
        /// </summary>
        class Data
        {
            public Vector3 position;
            public float width;
            public float height;
            public DebugRectCenterDrawer rect;
        }
        private bool isOn;
        private GameObject Root;
        private List<Data> debugList = new List<Data>();

        public DrawHitOffset()
        {
        }

        #region IDraw
        /// <summary>
        /// The setter does the work: true builds the rectangles through On, false destroys them
        /// through Off. Each true assignment appends a new set without clearing the list first.
        /// </summary>
        public bool IsOn
        {
            get
            {
                return isOn;
            }
            set
            {
                isOn = value;
                if (isOn)
                {
                    On();
                }
                else
                {
                    Off();
                }
            }
        }

        public void Initialize()
        {
            Root = new GameObject();
            Root.name = "DebugHitOffset";
        }

        public void Terminate()
        {
            debugList.Clear();
            UnityEngine.Object.Destroy(Root);
        }

        /// <summary>
        /// Runs regardless of IsOn; when off, the list is empty because Off cleared it. Half the
        /// width is passed as both horizontal extents, the full height as the upward extent and
        /// zero downward, so width 4 gives 2 on each side.
        /// </summary>
        public void Draw()
        {
            foreach (var it in debugList)
            {
                it.rect.Draw(it.width / 2, it.width / 2, it.height, 0, it.position);
            }
        }

        private void On()
        {
            isOn = true;
            foreach (var it in Logic.NFeature.NAgent.Static.Container)
            {
                var agent = it.Value;
                // Agents without a dummy, without a monster flyweight, or with no hit offsets are
                // skipped entirely, so they get no green body rectangle either.
                if (null == agent.Property.Dummy)
                {
                    continue;
                }

                var f = agent.Property.Dummy.Flyweight;
                if (f.Monster.Null)
                {
                    continue;
                }
                if (0 == f.Monster.Actor.HitOffset.Count)
                {
                    continue;
                }

                var field = agent.Pair as NGameObject.NObject.NField.Agent;
            
                foreach (var h in f.Monster.Actor.HitOffset)
                {
                    var data = new Data();
                    // 그리기 클래스
                    data.rect = (DebugRectCenterDrawer)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(@"Debug/DebugRectCenterDrawer", typeof(DebugRectCenterDrawer)));
                    data.rect.Initialize(Color.yellow);

                    // 시작 위치를 플레이어 중심으로 계산
                    data.position = field.gameObject.transform.position;
                    // Example: an agent at (10, 0) with RelativeX 1 and RelativeY 2 puts this
                    // rectangle's anchor at (11, 2), keeping the agent's z.
                    data.position.x += h.RelativeX;
                    data.position.y += h.RelativeY;
                    data.width = h.Width;
                    data.height = h.Height;
                    debugList.Add(data);
                }

                {
                    // After the hit offsets, one body rectangle per monster is added at the
                    // agent's own position, sized by the actor's Width and Height.
                    var data = new Data();
                    // 그리기 클래스
                    data.rect = (DebugRectCenterDrawer)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(@"Debug/DebugRectCenterDrawer", typeof(DebugRectCenterDrawer)));
                    data.rect.Initialize(Color.green);

                    // 시작 위치를 플레이어 중심으로 계산
                    data.position = field.gameObject.transform.position;
                    data.width = f.Monster.Actor.Width;
                    data.height = f.Monster.Actor.Height;
                    debugList.Add(data);
                }
            }
        }

        /// <summary>
        /// Each rectangle is terminated and its GameObject and component destroyed before the list
        /// is cleared, so the next On starts from an empty list.
        /// </summary>
        private void Off()
        {
            isOn = false;
            foreach (var it in debugList)
            {
                it.rect.Terminate();
                UnityEngine.Object.Destroy(it.rect.gameObject);
                UnityEngine.Object.Destroy(it.rect);
            }
            debugList.Clear();
        }

        /// <summary>
        /// IsActive always returns true and SetActive does nothing; showing and hiding go through
        /// IsOn alone.
        /// </summary>
        public bool IsActive()
        {
            return true;
        }

        public void SetActive(bool isActive)
        {
        }
        #endregion
    }
}
