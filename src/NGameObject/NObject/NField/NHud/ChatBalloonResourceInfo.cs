/*
 * Loads one chat balloon asset asynchronously and, once it arrives, builds a balloon for a stored
 * text and agent. The constructor looks up the flyweight by index and starts the load with
 * OnLoadSuccess as callback, so text and agent must be set before loading ends. OnLoadSuccess
 * creates the text with ChatBalloonNew.CreateText and measures it. It then instantiates the first
 * size variant in the loaded ChatBalloon's listSize that is larger than the text on both axes.
 * Finally it places the text and hangs the copy on the agent the same way ChatBalloonNew does.
 */
using UnityEngine;
using NGameObject.NObject.NField.NHud;

namespace NGameObject.NObject.NField.NHud
{
    public class ChatBalloonResourceInfo
    {
        public float NotUseTime = 60.0f;
        public ClientLogic.Table.NFlyweight.NChatBalloon.ChatBalloon.Flyweight flyweight;
        public NBase.NObject.Resource.GameObject resource;
        public string text;
        public Agent agent;

        public ChatBalloonResourceInfo(int index, bool canDestroy)
        {
            flyweight = ClientLogic.Table.NFlyweight.NChatBalloon.ChatBalloon.Static.Instance.Container.SearchIndex(index);
            this.resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(flyweight.AssetFlyweight, null, this.OnLoadSuccess, null, false, 1000, false);
        }

        private void OnLoadSuccess(NBase.NObject.Resource.GameObject resource)
        {
            // When text is null or empty the callback does nothing, so no balloon appears.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            Field field = Static.Instance.Field;
            GameObject goText = ChatBalloonNew.CreateText(text);
            MeshRenderer textMeshRenderer = goText.GetComponent<MeshRenderer>();
            // Bounds are in world space and are measured while the text still has no parent.
            float textWidth = textMeshRenderer.bounds.size.x;
            float textHeight = textMeshRenderer.bounds.size.y;
            ChatBalloon chatballoon = resource.Value.GetComponent<ChatBalloon>();

            for (int i = 0; i < chatballoon.listSize.Count; ++i)
            {
                // Variants are tried in list order, and the comparison is strict: a 40×20 text
                // skips a 40×30 variant and takes a later 64×32 one.
                if (textWidth < chatballoon.listSize[i].Size.x && textHeight < chatballoon.listSize[i].Size.y)
                {
                    ChatBalloonContext chatballoonContext = chatballoon.listSize[i];

                    GameObject chatballoonObject = GameObject.Instantiate(chatballoonContext.gameObject) as GameObject;

                    goText.transform.parent = chatballoonObject.transform;

                    TextMesh textMesh = goText.GetComponent<TextMesh>();
                    textMesh.color = field.ChatballoonTextColor;                    
                    chatballoonObject.SetActive(true);
                    Vector3 localPosition = goText.transform.localPosition;
                    // Mathf.Round snaps the text origin to whole units; TextPosition.x 50 with
                    // textWidth 30.6 gives 34.7, rounded to 35.
                    localPosition.x = Mathf.Round(chatballoonContext.TextPosition.x - textWidth * 0.5f);
                    localPosition.y = Mathf.Round(chatballoonContext.TextPosition.y + textHeight * 0.5f);
                    goText.transform.localPosition = localPosition;


                    if( this.agent.LogicAgent is Logic.NFeature.NAgent.NPC )
                    {
                        
                        chatballoonObject.transform.parent = this.agent.Resource.transform;
                        // This local flyweight is the agent's dummy table entry, and inside this
                        // branch it hides the field of the same name.
                        ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight flyweight = agent.LogicAgent.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                        chatballoonObject.transform.localPosition = new Vector3( chatballoonContext.TextureWidth * -0.5f, flyweight.NPC.Height + chatballoonContext.TextureHeight, -1.0f );
                    }
                    else
                    {
                        if (agent.Creature.HeadGroup != null)
                        {
                            chatballoonObject.transform.parent = agent.Creature.HeadGroup.Object.transform;
                        }
                        else if (agent.Creature.RootGroup != null)
                        {
                            chatballoonObject.transform.parent = agent.Creature.RootGroup.Object.transform;
                        }

                        chatballoonObject.transform.localPosition = new Vector3(chatballoonContext.TextureWidth * -0.5f + 20.0f, chatballoonContext.TextureHeight + 30.0f, -1.0f);
                    }

                    Layer.ChangeLayersRecursively(chatballoonObject.transform, agent.gameObject.layer);
                    // Only the first fitting variant is used; if none fits, the loop ends without
                    // instantiating anything.
                    break;
                }
            }
        }        
    }
}
