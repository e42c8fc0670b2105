/*
 * Builds a world-space label for a warp destination: an empty root object holding a TextMesh child
 * and a name plate sprite scaled to sit behind the text. Initialize creates the children and
 * places the root relative to a world point. updateText later rewrites the text only if Initialize
 * got non-empty text. UpdateWarpCondition shows or hides this label together with the portal
 * object held in PortalObject.
 */
using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
    public class WarpGoalPlace
    {
		/// <summary>
		/// Plate prefab loaded on the first Initialize call with text and shared by every instance
		/// afterwards.
		/// </summary>
		static Object s_namePlate = null;
		
		public GameObject GameObject { get; private set; }
		
		public string ToPlaceCode { get; set; }
		public Logic.NTable.NFlyweight.NWorld.Warp.Flyweight Flyweight { get; set; }
		public NGameObject.NControl.Portal.LogicObject PortalObject { get; set; }
		public ClientLogic.Table.NFlyweight.NWorld.Warp.EType Type { get; set; }
		
		public WarpGoalPlace()
        {
			// Only the empty root is created here; Initialize adds the text and plate as children.
			GameObject = new GameObject("WarpGoalPlace");
		}
		
		public void Initialize(string text, Color color, Vector3 worldPosition)
        {
			// Null or empty text leaves the root without children, so a later updateText finds no
			// TextMesh and does nothing.
			if(string.IsNullOrEmpty(text))
				return;

			UnityEngine.Font font = Static.Instance.Font.Resource.Value;
			
			GameObject objectText = new GameObject("Text");
			objectText.transform.parent = GameObject.transform;
			Vector3 localPos = objectText.transform.localPosition;
			// Moves the text one unit along negative z relative to the root; the plate keeps the
			// local z it was instantiated with.
			localPos.z = -1f;
			objectText.transform.localPosition = localPos;

			TextMesh textmesh = objectText.AddComponent<TextMesh>();
			textmesh.font = font;
			textmesh.characterSize = 4f;
			textmesh.fontSize = 30;
			textmesh.color = color;
			textmesh.text = text;
			textmesh.alignment = TextAlignment.Center;
			
			MeshRenderer meshRenderer = objectText.GetComponent<MeshRenderer>();
            meshRenderer.material = font.material;
			
			// Bounds are read only after font, material and text are set, so they measure the
			// rendered string.
			float width = meshRenderer.bounds.size.x;
			float height = meshRenderer.bounds.size.y;
			
			if(null == s_namePlate)
				s_namePlate = UnityEngine.Resources.Load("UI_Hud/NameTagTest/NamePlate", typeof(GameObject));
			
			GameObject obj = Object.Instantiate(s_namePlate) as GameObject;
			
			obj.transform.parent = GameObject.transform;
			
			EzPackedSprite sprite = obj.GetComponent<EzPackedSprite>();
			
			sprite.PlayAnim("0");
			
			// Integer division truncates. For example, text 95 wide and 30 high with a 40 by 40
			// sprite gives wCount 2 and hCount 1, so the scale becomes 4.25 by 1.
			int wCount = (int)width/(int)sprite.width;
			int hCount = ((int)height/(int)sprite.height) + 1;
			Vector3 scale = obj.transform.localScale;
			scale.x = wCount + 2.25f;
			scale.y = hCount;
			obj.transform.localScale = scale;

			Vector3 localPosition = obj.transform.localPosition;
			// Copies the text bounds' centre into the plate's local x and y; z is left as
			// instantiated.
			localPosition.x = meshRenderer.bounds.center.x;
			localPosition.y = meshRenderer.bounds.center.y;

			obj.transform.localPosition = localPosition;

			//空オブジェクト文末調整1
			MeshRenderer meshRenderer2 = obj.GetComponent<MeshRenderer>();
			Vector3 emptyPosition = GameObject.transform.position;
			// Shifts the root left by half the text width and down 11 units from the given world
			// point.
			emptyPosition.x = worldPosition.x - meshRenderer.bounds.extents.x;
			emptyPosition.y = worldPosition.y -11;
			emptyPosition.z = worldPosition.z;
			GameObject.transform.position = emptyPosition;
		}

		public void updateText(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;
			
			// Finds the TextMesh created by Initialize among the children.
			TextMesh textMesh = GameObject.GetComponentInChildren<TextMesh>();
			
			if(null != textMesh)
				textMesh.text = text; // 名前の文字列を反映させる
		}
		
		public void UpdateWarpCondition(bool enabled)
        {
			GameObject.SetActive(enabled);

			// PortalObject must be assigned before this call, because it is dereferenced without a
			// check.
			PortalObject.GameObject.SetActive(enabled);
			
			BoxCollider collider = PortalObject.GameObject.GetComponentInChildren<BoxCollider>();
			
			// Without a BoxCollider below the portal, only the active state changes.
			if(collider != null)
				collider.enabled = enabled;
		}
    }
}
