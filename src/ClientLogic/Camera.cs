/*
 * Loads camera tuning values from the text asset at Resources path "Xml/Camera/Camera", parsing
 * numbers with the invariant culture, and exposes them through read-only properties. ReadXml must
 * run before the properties are read; until then every value is zero. It walks the siblings under
 * the first child of the document's first node, skips comment nodes and fills fields by element
 * name. The FollowBound element's children give edge distances that are stored twice: as a Rect
 * and as signed edges in FollowBoundData.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

using Logic.NTable;

namespace ClientLogic
{
	namespace NXml
	{
		public class Camera
		{
			
			/// <summary>
			/// Signed edge offsets: left and bottom hold negated distances, and right and top hold
			/// positive ones.
			/// </summary>
			private struct FollowBoundData
			{
				public float left;
				public float right;
				public float top;
				public float bottom;
			}
	
			private XmlDocument xmlDoc;
			
			private float lerpInterpolate;
			private float focusTimeLength;
		
			private Vector2 baseOffset;
			
			private Rect followBound;
			private FollowBoundData followBoundData;
		
			/// <summary>
			/// Returns the same field as LerpInterpolate.
			/// </summary>
			public float OffsetLerpInterpolate {
				get {
					return lerpInterpolate;
				}
			}
		
			public Vector2 BaseOffset {
				get {
					return baseOffset;
				}
			}
		
			public Rect FollowBound {
				get {
					return followBound;
				}
			}
		
			public float LerpInterpolate {
				get {
					return lerpInterpolate;
				}
			}
		
			public float FocusTimeLength {
				get {
					return focusTimeLength;
				}
			}
		
			public float FollowBoundLeft {
				get {
					return followBoundData.left;
				}
			}
			
			public float FollowBoundRight {
				get {
					return followBoundData.right;
				}
			}
			
			public float FollowBoundTop {
				get {
					return followBoundData.top;
				}
			}
			
			public float FollowBoundBottom {
				get {
					return followBoundData.bottom;
				}
			}
			
			public void ReadXml()
			{
				TextAsset xmlAsset = null;
				// If the asset is absent, the `as` cast yields null and reading its text throws
				// NullReferenceException.
				xmlAsset = Resources.Load("Xml/Camera/Camera") as TextAsset;
	
				xmlDoc = new XmlDocument();
	
				xmlDoc.LoadXml(xmlAsset.text);
	
				XmlNode root = xmlDoc.FirstChild.FirstChild;
	
				while(null != root)
				{
					if (root.NodeType.Equals(XmlNodeType.Comment)) {
						root = root.NextSibling;
						continue;
					}
					
					
					if (root.Name.Equals("LerpInterpolate")) {
						// A missing "Value" attribute throws NullReferenceException, and
						// non-numeric text makes float.Parse throw FormatException.
						lerpInterpolate = float.Parse(root.Attributes["Value"].InnerText, CultureInfo.InvariantCulture);
					}
					
					if (root.Name.Equals("FocusTimeLength")) {
						focusTimeLength = float.Parse(root.Attributes["Value"].InnerText, CultureInfo.InvariantCulture);
					}				
					
					if (root.Name.Equals("BaseOffset")) {
						baseOffset.x = float.Parse(root.Attributes["X"].InnerText, CultureInfo.InvariantCulture);
						baseOffset.y = float.Parse(root.Attributes["Y"].InnerText, CultureInfo.InvariantCulture);
					}
										
					if (root.Name.Equals("FollowBound")) {
						XmlNode followBoundRoot = root.FirstChild;
						
						float left, top, right, bottom;
						// Zero defaults mean an edge absent from the XML adds nothing to the Rect.
						left = top = right = bottom = 0.0f;
						
						while(null != followBoundRoot)
						{
							if (followBoundRoot.Name.Equals("Left")) {
								// Abs discards any sign written in the XML; the sign is then
								// applied here, so left is stored as negative.
								left = Mathf.Abs(float.Parse( followBoundRoot.Attributes["Value"].InnerText, CultureInfo.InvariantCulture ));
								followBoundData.left = -left;
							}
							
							if (followBoundRoot.Name.Equals("Top")) {
								top = Mathf.Abs(float.Parse( followBoundRoot.Attributes["Value"].InnerText, CultureInfo.InvariantCulture ));
								followBoundData.top = top;
							}
							
							if (followBoundRoot.Name.Equals("Right")) {
								right = Mathf.Abs(float.Parse( followBoundRoot.Attributes["Value"].InnerText, CultureInfo.InvariantCulture ));
								followBoundData.right = right;
							}
							
							if (followBoundRoot.Name.Equals("Bottom")) {
								bottom = Mathf.Abs(float.Parse( followBoundRoot.Attributes["Value"].InnerText, CultureInfo.InvariantCulture ));
								followBoundData.bottom = -bottom;
							}
							
							followBoundRoot = followBoundRoot.NextSibling;
						}
						
						// Rect.Set takes x, y, width and height. For Left 100, Top 50, Right 200
						// and Bottom 30 this gives x -100, y 50, width 300 and height 80.
						followBound.Set(-left, top, left + right, top + bottom);
					}
					
					root = root.NextSibling;					
				}
			}
		}
	}
}
