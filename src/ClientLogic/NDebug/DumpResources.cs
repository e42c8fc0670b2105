/*
 * Writes two CSV files for memory debugging through PersistentData.Save. Execute lists every
 * object Unity currently has loaded, except transforms, renderers and editor types. Each gets one
 * sorted row with its type, name, instance ID, two type-specific values, and the parent chain from
 * GetHierarchy. A second file then records memory figures from MemMonitor and the Unity profiler.
 * The tag goes into both file names, and the object file name also carries the row count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ClientLogic.NDebug.NMemMonitor;

namespace ClientLogic.NDebug
{
	public static class DumpResources
	{
		public static void Execute(string tag)
		{
            // export asset
            var objects = Resources.FindObjectsOfTypeAll<UnityEngine.Object>();
			
			var lines = new List<string>(128);
			foreach(var e in objects)
			{
				// Transforms and renderers are skipped, as is any type whose full name contains
				// UnityEditor, so editor-only objects stay out of the dump.
				if(e is Transform || e is Renderer)
					continue;
				
				var type = e.GetType().ToString();
				if(type.Contains("UnityEditor"))
					continue;
					
				// Fields without a value stay "-"; tree and rootId are filled only for GameObjects
				// and components.
				var data1 = "-";
				var data2 = data1;
				var tree = data1;
				var rootId = 0;
				
				if(e is GameObject)
				{
					var go = e as GameObject;
                    GetHierarchy(go, out tree, out rootId);
                }
                else if (e is Component)
				{
					var comp = e as Component;
					var go = comp.gameObject;
					GetHierarchy(go, out tree, out rootId);
				}
				
				// This chain is separate from the one above, so a component such as a UILabel gets
				// both its hierarchy and its text.
				if(e is Texture)
				{
					data1 = (e as Texture).width.ToString();
					data2 = (e as Texture).height.ToString();
				}
				else if(e is Mesh)
				{
					data1 = (e as Mesh).vertexCount.ToString();
				}
				else if(e is TextMesh)
				{
					var textMesh = e as TextMesh;
					data1 = textMesh.text;
				}
				else if(e is AssetBundle)
				{
					// A bundle that holds no asset names keeps the default value.
					var assetBundle = e as AssetBundle;
					var nameList = assetBundle.GetAllAssetNames();
					if (nameList.Length > 0)
						data1 = nameList[0];
				}
				else if (e is TextAsset)
				{
					var text = e as TextAsset;
					// Text values are quoted, so commas or newlines in them stay within one
					// CSV field.
					data1 = "\"" + text.text.Replace("\"", "\"\"") + "\"";
				}
				else if (e is UILabel)
				{
					var label = e as UILabel;
					data1 = label.text;
				}
				else if (e is UISprite)
				{
					var sprite = e as UISprite;
					data1 = sprite.spriteName;
					if (null != sprite.atlas)
					{
						data2 = sprite.atlas.name;
					}
				}
				
				// Rows begin with the type name, so the later sort groups them by type and then by
				// object name.
				lines.Add(string.Format("{0},{1},{2},{3},{4},{5},{6}", type, e.name, e.GetInstanceID(), data1, data2, tree, rootId));
			}
			lines.Sort();
			var sb = new StringBuilder();
			sb.AppendLine("name,id,type,data1,data2,tree,rootID,");
			foreach(var e in lines)
			{
				sb.AppendLine(e);
			}
            
			// Example: tag "Boss" with 350 rows gives "Objects - Boss 350.csv".
			var fileName = "Objects - " + tag + " " + lines.Count + ".csv";
			
			PersistentData.Save(fileName, sb.ToString());

            // Memory 정보 추가
            lines.Clear();
            // The builder is reset and reused for the memory file.
            sb.Length = 0;
            if (null != MemMonitor.Inst)
            {
                // Only written when a MemMonitor instance exists. The product uses long
                // arithmetic, so it cannot overflow int. Every figure is quoted because the
                // "#,###" format inserts commas, and under that format a value of 0 prints as an
                // empty quoted field.
                sb.AppendLine(string.Format("freeSystemMem,\"{0:#,###}\"", MemMonitor.Inst.status.systemMemAvail * 1024L * 1024));
            }
            sb.AppendLine(string.Format("usedHeapSize,\"{0:#,###}\"", UnityEngine.Profiler.usedHeapSize));
            sb.AppendLine(string.Format("MonoHeapSize,\"{0:#,###}\"", UnityEngine.Profiler.GetMonoHeapSize()));
            sb.AppendLine(string.Format("MonoUsedSize,\"{0:#,###}\"", UnityEngine.Profiler.GetMonoUsedSize()));
            sb.AppendLine(string.Format("TotalAllocatedMemory,\"{0:#,###}\"", UnityEngine.Profiler.GetTotalAllocatedMemory()));
            sb.AppendLine(string.Format("TotalReservedMemory,\"{0:#,###}\"", UnityEngine.Profiler.GetTotalReservedMemory()));
            sb.AppendLine(string.Format("TotalUnusedReservedMemory,\"{0:#,###}\"", UnityEngine.Profiler.GetTotalUnusedReservedMemory()));
            fileName = "Objects - " + tag + " - Memory.csv";
            PersistentData.Save(fileName, sb.ToString());
        }

		/// <summary>
		/// Walks from the parent up to the root, appending each ancestor's name and a slash to the
		/// initial "-", nearest first; rootID ends as the topmost ancestor's instance ID. Example:
		/// an object under B under root A gives "-B/A/" and A's ID. An object with no parent, or a
		/// null one, gives "-" and 0.
		/// </summary>
		public static void GetHierarchy(GameObject go, out string hierarchy, out int rootID)
		{
			hierarchy = "-";
			rootID = 0;
			if(null == go)
			{
				return;
			}
			for(var trans = go.transform.parent; null != trans; trans = trans.transform.parent)
			{
				rootID = trans.gameObject.GetInstanceID();
				hierarchy += trans.name + "/";
			}
		}
	}
}
