/*
 * Builds a nested animation table for dummies from XML in Resources. ReadXml opens the list file
 * and passes each entry's Path to LoadFile, which parses that file into DummyData objects keyed by
 * Code. Each DummyData holds Animation objects keyed by Name. Each Animation holds a DefaultFrame
 * taken from its own attributes, plus Frame objects keyed by Index taken from its children.
 * Offsets are written as "x,y" text and turned into Vector2 by GetOffset, and every loaded file
 * adds to the same tree.
 */
namespace ClientLogic.NXml
{
	using System.Xml;
	using System.Collections.Generic;
	using UnityEngine;
	using Swift.Infra;

	public class DummyAnimation : IXmlDataObject
	{
		/// <summary>
		/// Null until ReadXml runs, which recreates it.
		/// </summary>
		public Dictionary<string, DummyData> tree;

		public DummyAnimation ()
		{
		}

		public void ReadXml()
		{
			TextAsset textAsset = Resources.Load("Xml/Animation/DummyList") as TextAsset;
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(textAsset.text);

			this.tree = new Dictionary<string, DummyAnimation.DummyData>();
				
			// Every non-comment child must carry both DummyCode and Path, since both attributes
			// are read.
			for(XmlNode node = xmlDoc.FirstChild.FirstChild; node != null; node=node.NextSibling)
			{
				if(true == node.NodeType.Equals(XmlNodeType.Comment))
				{
					continue;
				}
				
				if(true == node.NodeType.Equals(XmlNodeType.None))
				{
					continue;
				}

				string key = node.Attributes["DummyCode"].InnerText;
				string path = node.Attributes["Path"].InnerText;

				this.LoadFile(path);
			}
		}

		void LoadFile(string path)
		{

			TextAsset asset = Resources.Load(path) as TextAsset;
			// A path with no TextAsset is skipped silently, so that list entry adds nothing.
			if(asset == null)
			{
				return;
			}

			XmlDocument doc = new XmlDocument();
			doc.LoadXml(asset.text);
			
			for(XmlNode node = doc.FirstChild; node != null; node=node.NextSibling)
			{
				if(true == node.NodeType.Equals(XmlNodeType.Comment))
				{
					continue;
				}
				
				if(true == node.NodeType.Equals(XmlNodeType.None))
				{
					continue;
				}
				
				XmlAttribute attrCode = node.Attributes["Code"];

				DummyData data = new DummyAnimation.DummyData();
				data.Code = attrCode.InnerText;

																
				// The first file to define a Code wins; a later dummy with the same Code is
				// skipped whole, with its animations.
				if(this.tree.ContainsKey(data.Code) == true)
				{
					continue;
				}
				
				this.tree.Add(data.Code, data);


				for(XmlNode node1 = node.FirstChild; node1 != null; node1=node1.NextSibling)
				{
					if(true == node1.NodeType.Equals(XmlNodeType.Comment))
					{
						continue;
					}
					
					if(true == node1.NodeType.Equals(XmlNodeType.None))
					{
						continue;
					}
					
					XmlAttribute attrName = node1.Attributes["Name"];

					Animation animation = new Animation();
					animation.Name = attrName.InnerText;
				
					// Within one dummy, the first animation with a given Name is likewise kept.
					if(data.tree.ContainsKey(animation.Name) == true)
					{
						continue;
					}

					data.tree.Add(animation.Name, animation);

					XmlAttribute attrBuff = node1.Attributes["Buff"];
					if(attrBuff != null)
					{
						animation.DefaultFrame.Buff = GetOffset(attrBuff.InnerText);
					}
					
					
					// Without Buff, the default frame keeps a zero vector; these maps are always
					// created, even if empty.
					animation.DefaultFrame.treeDamageOffsets = new Dictionary<int, Vector2>();
					animation.DefaultFrame.treeHitOffsets = new Dictionary<int, Vector2>();

					// Reads DamageOffset0, DamageOffset1 and so on, stopping at the first missing
					// index. With only DamageOffset0 and DamageOffset2 present, only index 0 is
					// stored.
					int idx = 0;
					while( true )
					{
						
						string findDef = string.Format("DamageOffset{0}", idx); 
						XmlAttribute attrDamageOffset = node1.Attributes[findDef];
						if(attrDamageOffset == null)
						{
							break;
						}

						Vector2 damageOffset = GetOffset(attrDamageOffset.InnerText);
						animation.DefaultFrame.treeDamageOffsets.Add(idx, damageOffset);
						idx++;
					}

					idx = 0;
					while( true )
					{
						
						string findDef = string.Format("HitOffset{0}", idx); 
						XmlAttribute attrHitOffset = node1.Attributes[findDef];
						if(attrHitOffset == null)
						{
							break;
						}
						
						Vector2 hitOffset = GetOffset(attrHitOffset.InnerText);
						animation.DefaultFrame.treeHitOffsets.Add(idx, hitOffset);
						idx++;
					}
	
					for(XmlNode node2 = node1.FirstChild; node2 != null; node2=node2.NextSibling)
					{
						if(true == node2.NodeType.Equals(XmlNodeType.Comment))
						{
							continue;
						}
						
						if(true == node2.NodeType.Equals(XmlNodeType.None))
						{
							continue;
						}

						XmlAttribute attrIndex = node2.Attributes["Index"];
						XmlAttribute attrBuff1 = node2.Attributes["Buff"];					

						Frame frame = new Frame();
						// A missing Index throws here. A non-integer Index leaves 0, so that frame
						// lands at index 0.
						int.TryParse(attrIndex.InnerText, out frame.Index);

						// A repeated Index keeps the earlier frame.
						if(animation.Frames.ContainsKey(frame.Index) == true)
						{
							continue;
						}

						if(attrBuff1 != null)
						{
							frame.Buff = GetOffset(attrBuff1.InnerText);
						}
						else
						{
							frame.Buff = new Vector2();
						}


						frame.treeDamageOffsets = new Dictionary<int, Vector2>();
						
						idx = 0;
						while( true )
						{						

					
							string findDef = string.Format("DamageOffset{0}", idx); 
							XmlAttribute attrFrameDamageOffset = node2.Attributes[findDef];
							if(attrFrameDamageOffset == null)
							{
								break;
							}
							
							Vector2 damageOffset = GetOffset(attrFrameDamageOffset.InnerText);
							frame.treeDamageOffsets.Add(idx, damageOffset);
							idx++;
						}

						frame.treeHitOffsets = new Dictionary<int, Vector2>();
						idx = 0;
						while( true )
						{
							
							string findDef = string.Format("HitOffset{0}", idx); 
							XmlAttribute attrFrameHitOffset = node2.Attributes[findDef];
							if(attrFrameHitOffset == null)
							{
								break;
							}
							
							Vector2 hitOffset = GetOffset(attrFrameHitOffset.InnerText);
							frame.treeHitOffsets.Add(idx, hitOffset);
							idx++;
						}

						animation.Frames.Add(frame.Index, frame);
					
					}
				}


			}
		}

		/// <summary>
		/// Parses "x,y" into a Vector2 of whole numbers, so "3,-4" gives (3,-4). Text without
		/// exactly one comma gives (0,0), and a part that is not an integer, such as "1.5", becomes
		/// 0 on that axis.
		/// </summary>
		Vector2 GetOffset(string offsetText)
		{
			string[] split = offsetText.Split(',');
			
			Vector2 damageOffset = new Vector2();
			if(split.Length == 2)
			{
				int x = 0;
				if(int.TryParse(split[0], out x) == false)
				{
				
				}
				
				int y = 0;
				if(int.TryParse(split[1], out y) == false)
				{
				
				}
				damageOffset.x = x;
				damageOffset.y = y;
			}
			else
			{
			
			}
			
			return damageOffset;
		}
		
		/// <summary>
		/// One frame's buff and numbered damage and hit offsets.
		/// </summary>
		public class Frame
		{
			public int Index;
			public Vector2 Buff;
			public Dictionary<int, Vector2> treeDamageOffsets;
			public Dictionary<int, Vector2> treeHitOffsets;
		}
		
		/// <summary>
		/// Frames is keyed by frame Index. DefaultFrame carries the offsets written on the
		/// animation element itself.
		/// </summary>
		public class Animation
		{
			public string Name;
			public Dictionary<int, Frame> Frames;

			public Frame DefaultFrame;

			public Animation ()
			{
				this.Name = string.Empty;
				this.Frames = new Dictionary<int, DummyAnimation.Frame>();
				this.DefaultFrame = new Frame();
			}
		}
		
		/// <summary>
		/// One dummy's animations, keyed by animation Name.
		/// </summary>
		public class DummyData
		{
			public string Code;
			public Dictionary<string, Animation> tree;

			public DummyData ()
			{
				this.Code = string.Empty;
				this.tree = new Dictionary<string, DummyAnimation.Animation>();
			}
		}
	}
}
