/*
 * Holds the state for one chat balloon: its text, agent and display time, plus a colour from the
 * balloon table. It also holds a ChatBalloon component, assigned from outside, whose listSize
 * entries are the size variants. Enable and Disable both hide every variant and destroy a TextMesh
 * child found under it. Enable also replaces any pending Terminater, and the new one's Component
 * calls Disable after ShowTime seconds of real time. ChatBalloon must be set before Enable,
 * because the Terminater combines onto its GameObject; Terminate clears the references and
 * destroys that GameObject.
 */
using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
    public class ChatBalloonObject
    {
        private Terminater terminater = null;        
        public ChatBalloon ChatBalloon;
        public string Text;
        public Agent Agent;
        public ClientLogic.Table.NFlyweight.NChatBalloon.ChatBalloon.Flyweight Flyweight;
        public float ShowTime = 2.0f;
        public Color color;

        /// <summary>
        /// 말풍선 관련 정보를 관리한다.
        /// </summary>
        public ChatBalloonObject(string text, Agent agent, ClientLogic.Table.NFlyweight.NChatBalloon.ChatBalloon.Flyweight flyweight, float showTime)
        {
            this.Text = text;
            this.Agent = agent;
            this.Flyweight = flyweight;
            this.ShowTime = showTime;
            // Table channels run 0–255 and are scaled to 0–1. For R=255, G=128, B=0 the colour is
            // (1, 0.502, 0), with alpha 1.
            color = new Color(Flyweight.R.Value / 255f, Flyweight.G.Value / 255f, Flyweight.B.Value / 255f);
        }

        public void Enable()
        {
            // 모든 오브젝트 Disable
            for (int i = 0; i < this.ChatBalloon.listSize.Count; ++i)
            {
                this.ChatBalloon.listSize[i].gameObject.SetActive(false);

                TextMesh textMesh = this.ChatBalloon.listSize[i].gameObject.GetComponentInChildren<TextMesh>();

                if (null == textMesh)
                    continue;

                GameObject.Destroy(textMesh.gameObject);
            }

            // The previous Terminater's GameObject is destroyed and the reference cleared first.
            // So each Enable restarts the ShowTime countdown instead of adding a second one.
            if (terminater != null)
            {
                GameObject.Destroy(terminater.GameObject);
                terminater = null;
            }
            
            // 대화 시간 후에 Detroy Terminater Enable
            terminater = new Terminater(this, ShowTime);
        }

        /// <summary>
        /// Called by the Terminater once ShowTime has passed. It leaves the ChatBalloon object
        /// itself in place, so Enable can run again later.
        /// </summary>
        public void Disable()
        {
            // 모든 오브젝트 Disable
            for (int i = 0; i < this.ChatBalloon.listSize.Count; ++i)
            {
                this.ChatBalloon.listSize[i].gameObject.SetActive(false);

                TextMesh textMesh = this.ChatBalloon.listSize[i].gameObject.GetComponentInChildren<TextMesh>();
                
                if (null == textMesh)
                    continue;

                GameObject.Destroy(textMesh.gameObject);
            }
        }

        public void Terminate()
        {
            terminater = null;
            this.Agent = null;

            // The references are cleared even when ChatBalloon was never assigned, in which case
            // there is nothing to destroy.
            if (null == ChatBalloon)
                return;

            GameObject.Destroy(ChatBalloon.gameObject);
        }

        /////////////////////////////////////////////////////
        // Terminater
        private class Terminater : NBase.ALogicObject
        {
            public Terminater(ChatBalloonObject chatBalloonObject, float maxShotTime)
            {
                this.chatballoonObject = chatBalloonObject;
                this.maxShotTime = maxShotTime;

                // combine
                NBase.ALogicObjectComponent2<Terminater>.Combine<Terminater.Component>(chatballoonObject.ChatBalloon.gameObject, this, null);
            }

            private class Component : NBase.ALogicObjectComponent2<Terminater>
            {
                public Component()
                {

                }

                public override void Start()
                {
                    // The countdown begins at the Component's Start and uses unscaled real time.
                    startTick = Time.realtimeSinceStartup;
                }
                public override void OnDestroy()
                {
                }

                public override void Update()
                {
                    if (expire)
                    {
                        return;
                    }

                    float now = Time.realtimeSinceStartup;
              float gap = now - startTick;
              
                    if (gap < LogicObject.maxShotTime)
                    {
                        return;               
                    }

                    // expire makes Disable run only once per Terminater.
                    expire = true;

                    LogicObject.chatballoonObject.Disable();
                }

                private float startTick;
                private bool expire = false;
            }

            private ChatBalloonObject chatballoonObject;
            private float maxShotTime = 0.0f;
        }
    }
}
