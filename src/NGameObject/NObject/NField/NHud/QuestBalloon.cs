/*
 * Builds a clickable quest indicator that floats above an agent: a root with a box collider and a
 * CUIButton, holding two instances of one cached prefab, an icon and a speech balloon. It starts
 * hidden. QuestStart and QuestComplete show it with the matching icon animation and stamp
 * EnableTick with the current tick count. ResetEnableTick refreshes that stamp only while the
 * balloon is visible.
 */
using System;
using System.Collections.Generic;
using BinaryFlyweight = Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight;
using NGameObject.NObject.NField.NHud;
using NGameProcess.NField.NHandler.NControl;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
    public class QuestBalloon
    {
        public GameObject gameObject;
        public Agent Agent;
        public EzPackedSprite iconSprite;
        public EzPackedSprite balloonSprite;
        /// <summary>
        /// Environment.TickCount in milliseconds at the last show or reset; zero until the first
        /// one.
        /// </summary>
        public int EnableTick
        {
            get;
            private set;
        }

        /// <summary>
        /// Starts empty in Initialize; this class never adds to it.
        /// </summary>
        public List<BinaryFlyweight> TaskList
        {
            get;
            private set;
        }
        private static UnityEngine.Object s_questIcon = null;

        public void Initialize(Agent agent, int layer, float height)
        {
            TaskList = new List<BinaryFlyweight>();
            GameObject balloon = new GameObject("QuestBalloon");
            balloon.transform.parent = agent.Resource.transform;
            Agent = agent;
            gameObject = balloon;

            BoxCollider boxCollider = balloon.AddComponent<BoxCollider>();
            // Click area of 90 by 84 local units, which the root's 0.5 scale shrinks further.
            boxCollider.size = new Vector3(90, 84, 0.0f);

            CUIButton btn = balloon.AddComponent<CUIButton>();
            btn.Handler = new QuestIcon();
            // Flash scale 0.6 against an origin scale of 0.5, the same 0.5 the root is given
            // below.
            Vector3 scale = btn.flashScale;
            scale.x = 0.6f;
            scale.y = 0.6f;
            btn.flashScale = scale;
            Vector3 origin = btn.originScale;
            origin.x = 0.5f;
            origin.y = 0.5f;
            btn.originScale = origin;
            // The agent is passed as the button's return key.
            btn.SetReturnKey(agent);

            if (null == s_questIcon)
            {
                s_questIcon = Resources.Load("UI_Hud/QuestIcon/QuestIcon", typeof(GameObject)) as GameObject;
            }

            GameObject icon = UnityEngine.Object.Instantiate(s_questIcon) as GameObject;
            icon.transform.parent = gameObject.transform;
            Vector3 pos = icon.transform.localPosition;
            // The icon sits 10 units up at z -1, a smaller z than the balloon's -0.5.
            pos.y = 10.0f;
            pos.z = -1.0f;
            icon.transform.localPosition = pos;
            iconSprite = icon.GetComponent<EzPackedSprite>();
            iconSprite.PlayAnim("Start");

            GameObject balloonObj = UnityEngine.Object.Instantiate(s_questIcon) as GameObject;
            balloonObj.transform.parent = gameObject.transform;
            Vector3 pos2 = balloonObj.transform.localPosition;
            pos2.z = -0.5f;
            balloonObj.transform.localPosition = pos2;
            balloonSprite = balloonObj.GetComponent<EzPackedSprite>();
            balloonSprite.PlayAnim("Balloon");

            Vector3 plPos = agent.transform.position;
            Vector3 pos3 = gameObject.transform.position;
            pos3.x = plPos.x;
            // World position: an agent at y 50 with height 60 gives y 135.
            pos3.y = plPos.y + height + 25.0f;
            pos3.z = plPos.z;
            gameObject.transform.position = pos3;

            Vector3 localScale = gameObject.transform.localScale;
            localScale.x = 0.5f;
            localScale.y = 0.5f;
            gameObject.transform.localScale = localScale;
            gameObject.SetActive(false);
        }
        public void QuestStart()
        {
            gameObject.SetActive(true);
            iconSprite.PlayAnim("Start");
            balloonSprite.PlayAnim("Balloon");
            EnableTick = Environment.TickCount;
        }

        public void QuestComplete()
        {
            gameObject.SetActive(true);
            iconSprite.PlayAnim("Complete");
            balloonSprite.PlayAnim("Balloon");
            EnableTick = Environment.TickCount;
        }

        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }

        public bool IsActive()
        {
            // Uses activeInHierarchy, so it reports false while any parent is inactive even if the
            // balloon itself is active.
            return gameObject.activeInHierarchy;
        }

        public void ResetEnableTick()
        {
            if (!gameObject.activeInHierarchy)
                return;

            EnableTick = Environment.TickCount;
        }
    }
}
