/*
 * Stress-tests a procedural HUD by emitting emitCount animated rects every frame at the player
 * agent's position, moving them with random velocities, stepping their frames and freeing them
 * after lifetime seconds. Start creates the HUD. Update adds, moves and removes rects through
 * AddRect, ChangeRect and RemoveRect. OnDestroy frees every tracked rect before destroying the
 * HUD. A set of live indices logs any index handed out twice, and trace logs the live count every
 * ten seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using NGameObject.NObject.NField.NHud;
using NBase.NProcess;

public class HudTest : MonoBehaviour
{
	public ProceduralHudEzui procedural;
	public string atlasPrefabPath;
	public float lifetime;
	public int frameCount;
	public int initialPoolSize;
	public int emitCount;
	/// <summary>
	/// Seconds each animation frame is shown before Update advances to the next one.
	/// </summary>
	private float frameDur = 0.3f;
	
	LinkedList<Info> list = new LinkedList<Info>();
	private class Info
	{
		public int index;
		public Vector3 pos;
		public Vector3 vel;
		public float deadAt;
		public string spriteNameIfNGUI;
		public int frameIndexIfEzSprite;
		public float nextUpdateIfEzSprite;
	}
	
	
	void Start ()
	{
		procedural = ProceduralHudEzui.Create(atlasPrefabPath, true, 0, null, 0, initialPoolSize, 0);
		InvokeRepeating("trace", 10f, 10f);
	}
	
	private System.Collections.Generic.HashSet<int> liveRectIndices = new System.Collections.Generic.HashSet<int>();
	void Update ()
	{
		for(int i=0; i<emitCount; i++)
		{
			var frameIndex = Random.Range(0, frameCount);
			var frameName = frameIndex.ToString();
			
			var index = procedural.AddRect();
			// Indices that are not positive are skipped, so no Info is tracked for them.
			if(0 < index)
			{
				if( liveRectIndices.Contains(index) ) Debug.LogError("Duplicated rect index.");
				liveRectIndices.Add(index);

                NGameObject.NObject.NField.Agent local = NGameObject.NObject.Static.Instance.Field.PC.LogicAgent.Pair as NGameObject.NObject.NField.Agent;
                var info = new Info();
				info.index = index;
				info.pos = local.gameObject.transform.position;
				info.pos.z = -50;
				info.deadAt = Time.time + lifetime;
				info.vel = new Vector3(Random.Range(-1f,1f), Random.Range(-1f,1f), 0);
				// Each velocity component lies in -200..200 units per second; for example, a
				// random value of 0.5 gives 100.
				info.vel *= 200f;
				info.spriteNameIfNGUI = frameName;
				info.frameIndexIfEzSprite = frameIndex;
				info.nextUpdateIfEzSprite = Time.time + frameDur;
				list.AddLast(info);
			}
		}
		
		var node = list.First;
		while(null != node)
		{
			var info = node.Value;
			// Next is read before a possible Remove so the walk can continue after the node is
			// unlinked.
			var nextNode = node.Next;
			if(info.deadAt < Time.time)
			{
				procedural.RemoveRect(info.index);
				list.Remove(node);
				liveRectIndices.Remove( info.index );
			}
			else
			{
				var dpos = info.vel * Time.deltaTime;
				info.pos = info.pos + dpos;
				
				if(info.nextUpdateIfEzSprite <= Time.time)
				{
					info.nextUpdateIfEzSprite = Time.time + frameDur;
					info.frameIndexIfEzSprite ++;
					// Wraps the frame: with frameCount 4, index 3 advances to 4 and resets to 0.
					if(frameCount <= info.frameIndexIfEzSprite)
						info.frameIndexIfEzSprite = 0;
				}
				
				procedural.ChangeRect(info.index, info.frameIndexIfEzSprite, "Stand", info.pos, 1f, Color.white);
			}
			
			node = nextNode;
		}
	}
	
	void OnDestroy ()
	{
		var node = list.First;
		while(null != node)
		{
			var info = node.Value;
			var nextNode = node.Next;
			
			procedural.RemoveRect(info.index);
			list.Remove(node);
			
			node = nextNode;
		}
		ProceduralHudEzui.Destroy(procedural);
		procedural = null;
	}
	
	private void trace()
	{
		Debug.Log(atlasPrefabPath+" : " + list.Count);
	}
}
