/*
 * Builds a temporary speech balloon above an agent. CreateText makes a TextMesh object, and
 * ArrangeText wraps its text into nine-character lines. The constructor parents that text to the
 * balloon object, offsets it from the resource's TextPosition, hangs the balloon on the agent and
 * starts a Terminater. The Terminater hands its Component to Combine together with goRoot. That
 * Component's Update compares real time since its Start against maxShowTime, then calls Terminate
 * once, which destroys goRoot.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NHud
{
	public class ChatBalloonNew
	{
		public Vector2 size = Vector2.zero;
		private const char space = ' ';
		private Agent agent;
		public GameObject goRoot;
		private float offsetY = 0.0f;
		public int textureWidth;
		public int textureHeight;
		public Vector2 textPosition;
		private float creatureOffsetX = 0.0f;
		private float creatureOffsetY = 0.0f;
		/// <summary>
		/// Seconds of real time a balloon stays up; it is read once per balloon, when the
		/// constructor creates its Terminater.
		/// </summary>
		public static float maxShowTime = 2.0f;
		private static int charCountInLine = 9; // 한줄에 한글이면 5글자, 영어면 9글자 //영어는 모든 크랙터가 9라고 가정함.
		private Terminater terminater = null;

		public ChatBalloonNew(GameObject chatballoonObject, Agent agent, GameObject goText, float textWidth, float textHeight, ChatBalloonResource chatballoonResource)
		{
			Field field = Static.Instance.Field;
			goText.transform.parent = chatballoonObject.transform;
			TextMesh textMesh = goText.GetComponent<TextMesh>();
			textMesh.color = field.ChatballoonTextColor;
			this.agent = agent;
			this.goRoot = chatballoonObject;
			this.goRoot.SetActive(true);
			Vector3 localPosition = goText.transform.localPosition;
			// The text origin moves left by half the measured text width and up by half its height
			// from TextPosition. For TextPosition (60, -30) and a 40×20 text it lands at (40,
			// -20).
			localPosition.x = chatballoonResource.TextPosition.x - textWidth * 0.5f;
			localPosition.y = chatballoonResource.TextPosition.y + textHeight * 0.5f;
			goText.transform.localPosition = localPosition;
			this.textureWidth = chatballoonResource.textureWidth;
			this.textureHeight = chatballoonResource.textureHeight;

			// NPCs hang the balloon on their resource. It is lifted by the NPC height from the
			// dummy table plus the texture height, and shifted left by half the texture width.
			if( this.agent.LogicAgent is Logic.NFeature.NAgent.NPC )
			{
				this.goRoot.transform.parent = this.agent.Resource.transform;
				ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight flyweight = agent.LogicAgent.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
				this.goRoot.transform.localPosition = new Vector3( textureWidth * -0.5f, flyweight.NPC.Height + textureHeight, -1.0f );
			}
			else
			{
				// Other agents use the creature's head group, else its root group. When neither
				// exists the parent is left as it was, but the local position below is still
				// applied.
				if( this.agent.Creature.HeadGroup != null )
				{
					this.goRoot.transform.parent = this.agent.Creature.HeadGroup.Object.transform;
				}
				else if( this.agent.Creature.RootGroup != null )
				{
					this.goRoot.transform.parent = this.agent.Creature.RootGroup.Object.transform;
				}
				
				this.goRoot.transform.localPosition = new Vector3( textureWidth * -0.5f + 20.0f, textureHeight + 30.0f, -1.0f );
			}

			// Copies the agent's layer onto the balloon and all its children, including the text.
			Layer.ChangeLayersRecursively( this.goRoot.transform, this.agent.gameObject.layer );
			// The countdown starts only when the Component's Start runs, not here.
			terminater = new Terminater(this, maxShowTime);
		}

		/// <summary>
		/// Called by the Terminater's Component. Destroying goRoot also removes the text child
		/// parented to it in the constructor.
		/// </summary>
		public void Terminate()
		{
			agent = null;
			GameObject.Destroy(goRoot);
		}

		////////////////////////////////////////////////
		// ArrangeText
		private static string ArrangeText(string text)
		{
			// Inserts a newline every charCountInLine (9) characters and drops a space that would
			// begin a line; texts shorter than 9 come back unchanged. For "abcdefghi jklmnopqr"
			// (19 chars) the second chunk starts with a space, which is removed, giving abcdefghi,
			// newline, jklmnopqr. For "abcdefghi jkl" the tail " jkl" loses its space instead.
			List<string> list = new List<string>();

			if (text.Length >= charCountInLine)
			{
				int lineCount = text.Length / charCountInLine;
				for (int i = 0; i < lineCount; ++i)
				{
					string str = text.Substring(i * charCountInLine, charCountInLine);

					// Removing a character shifts later chunks left by one, so lineCount is
					// recomputed from the shorter text.
					if (str[0] == space)
					{
						text = text.Remove(i * charCountInLine, 1);
						lineCount = text.Length / charCountInLine;
					}
				}

				lineCount = text.Length / charCountInLine;
				int remain = text.Length % charCountInLine;

				global::System.Text.StringBuilder builder = new global::System.Text.StringBuilder();

				for (int i = 0; i < lineCount; ++i)
				{
					string str = text.Substring(i * charCountInLine, charCountInLine);

					// No newline follows the last full chunk when nothing remains, so an
					// 18-character text gives two lines with no trailing break.
					if (i < lineCount - 1 || remain != 0)
					{
						str = str.Insert(str.Length, "\n");
					}

					builder.Append(str);
				}


				if (remain != 0)
				{
					string str = text.Substring(charCountInLine * lineCount);

					// The remainder gets the same leading-space trim as the full chunks.
					if (str[0] == space)
					{
						str = str.Remove(0, 1);
					}
					builder.Append(str);
				}

				return builder.ToString();
			}
			else
			{
				return text;
			}
		}

		////////////////////////////////////////////
		// CreateText
		public static GameObject CreateText(string text)
		{
			// Builds an unparented text object. The MeshRenderer fetched below exists because
			// Unity adds one together with a TextMesh.
			UnityEngine.Font font = Static.Instance.Font.Resource.Value;
			GameObject go = new GameObject();
			go.name = "text";

			// ChatBalloonNew's constructor and ChatBalloonResourceInfo.OnLoadSuccess both
			// overwrite x and y later, so only z = -0.1 survives there.
			Vector3 localPosition = go.transform.localPosition;
			localPosition.z = -0.1f;
			localPosition.y = -3.0f;
			go.transform.localPosition = localPosition;
			TextMesh textMesh = go.AddComponent<TextMesh>();
			textMesh.font = font;
			textMesh.text = ArrangeText(text);
			textMesh.characterSize = 4.0f;
			textMesh.fontSize = 40;
			MeshRenderer mr = go.GetComponent<MeshRenderer>();
			// The renderer must use the font's material, which holds the glyph texture, for the
			// characters to show.
			mr.sharedMaterial = font.material;
			return go;
		}

		/// <summary>
		/// Links a balloon to a per-frame Component that calls its Terminate after maxShotTime
		/// seconds.
		/// </summary>
		private class Terminater : NBase.ALogicObject
		{
			public Terminater(ChatBalloonNew chatBalloon, float maxShotTime)
			{
				this.chatBalloon = chatBalloon;
				this.maxShotTime = maxShotTime;


				NBase.ALogicObjectComponent2<Terminater>.Combine<Component>(this.chatBalloon.goRoot, this, null);
			}

			private class Component : NBase.ALogicObjectComponent2<Terminater>
			{
				public Component()
				{
					
				}

				public override void Start()
				{
					startTick = Time.realtimeSinceStartup;
				}
				public override void OnDestroy()
				{
				}

				public override void Update()
				{
					// expire stops Terminate from running again on later frames.
					if (expire)
					{
						return;
					}

					// Real time since startup ignores Time.timeScale, so the countdown runs even
					// when time is scaled down.
					float now = Time.realtimeSinceStartup;
					float gap = now - startTick;

					if( gap < LogicObject.maxShotTime )
					{
						return;
					}

					expire = true;

					LogicObject.chatBalloon.Terminate();
					// Dropping the reference leaves the Component unable to reach the balloon
					// again.
					LogicObject.chatBalloon = null;
				}

				private float startTick;
				private bool expire = false;
			}

			private ChatBalloonNew chatBalloon;
			private float maxShotTime = 0.0f;
		}
	}
}
