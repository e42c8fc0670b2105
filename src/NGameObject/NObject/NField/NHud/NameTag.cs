/*
 * Builds a floating name plate under a parent object: a TextMesh label plus a quad whose texture
 * is stretched to fit the label's measured width. The plate texture is assembled from three
 * horizontal segments of an atlas (left cap, a repeatable middle, right cap). Their sizes, the
 * text color and the text origin come from the flyweight table row. The atlas is either passed in
 * directly or loaded asynchronously. In both cases CreateText, CreateNewTexture and CreateNameTag
 * must run in that order, since each reads what the previous one produced. Terminate releases the
 * generated texture, material, mesh and loaded resource along with the object tree.
 */
using System.Collections.Generic;
using NGameObject.NObject.NField.NHud;
using UnityEngine;
using NGameProcess.NField.NHandler.NControl;

namespace NGameObject.NObject.NField.NHud
{
    public class NameTag
    {
        /// <summary>
        /// Parent of the label and plate children; CreateNameTag moves its local x to center the
        /// plate and sets its local y to offsetY.
        /// </summary>
        public GameObject goRoot;
        public GameObject goNameTag;
        public Transform rootTransform;

        /// <summary>
        /// Plate texture generated for this instance by CreateNewTexture; owned here and destroyed
        /// in Terminate.
        /// </summary>
        private Texture2D texNew;
        private Mesh mesh;
        private Material material;

        /// <summary>
        /// World-space width of the rendered label, measured in CreateText and used to decide how
        /// many middle segments the plate needs.
        /// </summary>
        private float textWidth;
        /// <summary>
        /// Local depths of the label (1.0) and the plate quad (1.2), kept apart so the two never
        /// share a depth.
        /// </summary>
        private static float textZ = 1.0f;
        private static float textureZ = 1.2f;

        private float offsetY;

        public UIWidget background;

        /// <summary>
        /// Local x and y of the root; after CreateNameTag this is (minus half the plate width,
        /// offsetY).
        /// </summary>
        public Vector2 LocalHeadPosition
        {
            get
            {
                float x = goRoot.transform.localPosition.x;
                float y = goRoot.transform.localPosition.y;
                return new Vector2(x, y);
            }
        }

        public string Name
        {
            get;
            set;
        }

        public Texture2D Atlas
        {
            get;
            set;
        }

        /// <summary>
        /// Pixel height of the generated plate; valid only once CreateNewTexture has run, so it
        /// cannot be read before the atlas is available.
        /// </summary>
        public int Height
        {
            get
            {
                return texNew.height;
            }
        }

        public Agent Agent
        {
            set
            {
                agent = value;
            }
        }

        public bool ChangedPosition;

        private Agent agent;
        public ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight flyweight
        {
            get;
            private set;
        }
        private NBase.NObject.Resource.Texture resource;

        /// <summary>
        /// Asynchronous overload without a guild mark: it passes an empty GuildMarkInfo, so
        /// loadSuccess skips mark creation.
        /// </summary>
        public void Initialize(NBase.NObject.NFlyweight.Asset assetFlyweight, GameObject parent, string name, int layer, ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight flyweight, float offsetY)
        {
            GuildMarkInfo guildMarkInfo = new GuildMarkInfo();
            guildMarkInfo.agent = null;
            guildMarkInfo.guildMarkFlyweight = null;
            Initialize(assetFlyweight, parent, name, layer, flyweight, offsetY, guildMarkInfo);
        }

        /// <summary>
        /// Variant for the UIMain layer; the background widget stored here becomes the render-queue
        /// reference that loadSuccess gives each child.
        /// </summary>
        public void InitializeForUIMain(NBase.NObject.NFlyweight.Asset assetFlyweight, GameObject parent, string name, ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight flyweight, float offsetY, UIWidget background)
        {
            GuildMarkInfo guildMarkInfo = new GuildMarkInfo();
            guildMarkInfo.agent = null;
            guildMarkInfo.guildMarkFlyweight = null;
            this.background = background;
            Initialize(assetFlyweight, parent, name, Layer.UIMain, flyweight, offsetY, guildMarkInfo);
        }

        /// <summary>
        /// Creates only the root and records settings; the label and plate are built later in
        /// loadSuccess once the atlas texture arrives. The layer is applied now to the root alone,
        /// and loadSuccess re-applies the root's layer so the children created then inherit it.
        /// </summary>
        public void Initialize(NBase.NObject.NFlyweight.Asset assetFlyweight, GameObject parent, string name, int layer, ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight flyweight, float offsetY, GuildMarkInfo guildMarkInfo)
        {
            goRoot = new GameObject();
            goRoot.transform.parent = parent.transform;
            goRoot.name = "Nameplate";
            rootTransform = goRoot.transform;

            this.flyweight = flyweight;
            this.offsetY = offsetY;
            Name = name;

            this.guildMarkInfo = guildMarkInfo;

            Layer.ChangeLayersRecursively(goRoot.transform, layer);
            resource = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(assetFlyweight, null, loadSuccess, null, 500);
        }
        /// <summary>
        /// Guild mark to attach to an agent after the plate loads; a null guildMarkFlyweight means
        /// no mark is created.
        /// </summary>
        public struct GuildMarkInfo
        {
            public Agent agent;
            public ClientLogic.Table.NFlyweight.NGuild.Mark.BinaryFlyweight guildMarkFlyweight;
        }
        private GuildMarkInfo guildMarkInfo;

        /// <summary>
        /// Synchronous overload: the atlas is already loaded, so the label and plate are built
        /// immediately and the layer is applied after the children exist.
        /// </summary>
        public void Initialize(Texture2D atlas, GameObject parent, string name, int layer, ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight flyweight, float offsetY)
        {
            goRoot = new GameObject();
            goRoot.transform.parent = parent.transform;
            goRoot.name = "Nameplate";
            rootTransform = goRoot.transform;

            this.flyweight = flyweight;
            this.offsetY = offsetY;
            Name = name;
            Atlas = atlas;
            CreateText(name);
            CreateNewTexture(atlas);
            CreateNameTag();

            Layer.ChangeLayersRecursively(goRoot.transform, layer);
        }
        /// <summary>
        /// Destroying goRoot removes the label and quad objects, but the generated texture,
        /// material and mesh are separate Unity assets that have to be destroyed on their own.
        /// </summary>
        public void Terminate()
        {
            flyweight = null;
            Atlas = null;
            UnityEngine.Object.Destroy(goRoot);
            if (null != texNew)
            {
                UnityEngine.Object.Destroy(texNew);
                texNew = null;
            }
            if (null != material)
            {
                UnityEngine.Object.Destroy(material);
                material = null;
            }
            if (null != mesh)
            {
                UnityEngine.Object.Destroy(mesh);
                mesh = null;
            }
            if (resource != null)
            {
                NBase.NProcess.NPerform.Resource.Unload(resource);
                resource = null;
            }
        }

        /// <summary>
        /// Load callback. A destroyed root compares equal to null in Unity, so a tag terminated
        /// before the load finished releases the resource instead of building anything.
        /// </summary>
        private void loadSuccess(NBase.NObject.Resource.Texture resource)
        {
            if (null == goRoot)
            {
                NBase.NProcess.NPerform.Resource.Unload(this.resource);
                this.resource = null;
                return;
            }
            Atlas = resource.Value;
            CreateText(Name);
            CreateNewTexture(resource.Value);
            CreateNameTag();

            Vector3 localPos = new Vector3();
            localPos.x = LocalHeadPosition.x;
            localPos.y = LocalHeadPosition.y;
            // The guild mark uses the root's local position with z set to half the plate height; a
            // 40-pixel plate gives z 20.
            localPos.z = Height * 0.5f;

            // 점령한 길드 마크생성
            if (guildMarkInfo.guildMarkFlyweight != null)
            {
                // The mark is created on the guild agent's own object and layer, not under goRoot.
                guildMarkInfo.agent.GuildMark = new GuildMark();
                guildMarkInfo.agent.GuildMark.Initialize(guildMarkInfo.guildMarkFlyweight.AssetFlyweight, guildMarkInfo.agent.gameObject, guildMarkInfo.agent.gameObject.layer, localPos);
                guildMarkInfo.agent.GuildMark.goRoot.SetActive(true);
            }

            // Re-applies the root's layer so the label and quad just created use it.
            Layer.ChangeLayersRecursively(goRoot.transform, goRoot.layer);
            // On UIMain, each child's scale is reset to one and a RenderQueueObserver is attached,
            // or reused if present, against the background widget.
            if (goRoot.layer == Layer.UIMain)
            {
                foreach (Transform child in goRoot.transform)
                    child.localScale = new Vector3(1, 1, 1);

                for (int childIndex = 0; childIndex < goRoot.transform.childCount; childIndex++)
                {
                    Transform trans = goRoot.transform.GetChild(childIndex);
                    UIBase.NUtility.RenderQueueObserver diep = trans.GetComponent<UIBase.NUtility.RenderQueueObserver>();

                    if(null == diep)
                    {
                        diep = trans.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
                    }

                    // The offset is childCount minus index: with the label at index 0 and the
                    // plate at index 1, the label gets 2 and the plate gets 1.
                    diep.Observe(background, goRoot.transform.childCount - childIndex);
                }
            }
        }

        /// <summary>
        /// Tints only the plate quad, not the label text; does nothing until CreateNameTag has
        /// created the quad.
        /// </summary>
        public void SetTextureColor(Color color)
        {
            if (null == goNameTag)
                return;
            var meshRender = goNameTag.GetComponent<MeshRenderer>();
            if (null == meshRender)
                return;
            meshRender.material.color = color;
        }

        private void CreateText(string name)
        {
            // The font comes from the shared static instance; its material is assigned to the
            // label renderer below so the glyphs render.
            UnityEngine.Font font = Static.Instance.Font.Resource.Value;
            GameObject text = new GameObject();
            text.name = "text";
            text.transform.parent = goRoot.transform;
            Vector3 pos = text.transform.localPosition;
            pos.z = textZ;
            text.transform.localPosition = pos;

            TextMesh textmesh = text.AddComponent<TextMesh>();
            textmesh.font = font;
            textmesh.text = name;
            textmesh.characterSize = 4;
            textmesh.fontSize = 29;

            // The table stores color channels as 0-255; R 255, G 128, B 0 becomes (1.0, about 0.5,
            // 0.0).
            textmesh.color = new Color(flyweight.R.Value / 255.0f, flyweight.G.Value / 255.0f, flyweight.B.Value / 255.0f);

            MeshRenderer meshRender = text.GetComponent<MeshRenderer>();
            meshRender.material = font.material;
            // Bounds are read right after the text and material are set, so the width reflects
            // this label's rendered size.
            textWidth = meshRender.bounds.size.x;

            Vector3 originPos = text.transform.localPosition;
            originPos.x = flyweight.OriginX.Value;
            // Y is negated because the plate quad grows downward from the root origin; an OriginY
            // of 6 puts the label 6 units below the top edge.
            originPos.y = -flyweight.OriginY.Value;
            text.transform.localPosition = originPos;
        }

        /// <summary>
        /// Stretches the atlas horizontally to fit the label. Atlas columns 0 to W_Width-1 hold the
        /// left cap, the next C_Width columns the middle, and the next E_Width columns the right
        /// cap. The middle is copied countC times, where countC is textWidth divided by C_Width,
        /// truncated.
        /// </summary>
        private void CreateNewTexture(Texture2D texAtlas)
        {
            int widthW = flyweight.W_Width.Value;
            int heightW = flyweight.W_Height.Value;
            int widthC = flyweight.C_Width.Value;
            int heightC = flyweight.C_Height.Value;
            int widthE = flyweight.E_Width.Value;
            int heightE = flyweight.E_Height.Value;

            // For textWidth 100 and C_Width 8, countC is 12; with caps of 10 each, the plate is 10
            // + 96 + 10 = 116 pixels wide.
            int countC = (int)(textWidth / widthC);
            // The plate is as tall as the tallest segment, and every segment copies that many rows
            // from the atlas.
            int height = Mathf.Max(Mathf.Max(heightW, heightC), heightE);

            texNew = new Texture2D(widthW + widthC * countC + widthE, height, TextureFormat.RGBA32, false);
            texNew.name = "New_" + texAtlas.name;

            List<Color> colors = new List<Color>();
            for (int indexX = 0; indexX < widthW; indexX++)
            {
                for (int indexY = 0; indexY < texNew.height; indexY++)
                {
                    Color color = texAtlas.GetPixel(indexX, indexY);
                    texNew.SetPixel(indexX, indexY, color);
                }
            }

            int startW = widthW;
            for (int i = 0; i < countC; i++)
            {
                for (int indexX = 0; indexX < widthC; indexX++)
                {
                    for (int indexY = 0; indexY < texNew.height; indexY++)
                    {
                        // Every middle copy reads the same atlas columns, starting just after the
                        // left cap.
                        Color color = texAtlas.GetPixel(widthW + indexX, indexY);
                        texNew.SetPixel(startW + i * widthC + indexX, indexY, color);
                    }
                }
            }

            // The right cap is written after the last middle copy. It is read from the atlas after
            // the left cap and one middle segment.
            startW = widthW + countC * widthC;
            for (int indexX = 0; indexX < widthE; indexX++)
            {
                for (int indexY = 0; indexY < texNew.height; indexY++)
                {
                    Color color = texAtlas.GetPixel(widthW + widthC + indexX, indexY);
                    texNew.SetPixel(startW + indexX, indexY, color);
                }
            }

            // Point filtering keeps the pixel-copied segments crisp; Apply uploads the SetPixel
            // changes, which are not used for rendering until then.
            texNew.filterMode = FilterMode.Point;
            texNew.Apply();

            Shader shader = Shader.Find("Unlit/Transparent Colored");
            material = new Material(shader);
            material.mainTexture = texNew;
        }

        /// <summary>
        /// Builds a quad at one world unit per texture pixel with its top-left corner at the root's
        /// origin, then shifts the root so the plate is centered horizontally.
        /// </summary>
        private void CreateNameTag()
        {
            GameObject quad = new GameObject();
            quad.transform.parent = goRoot.transform;
            quad.name = "NameTag";
            quad.transform.localPosition = new Vector3(0.0f, 0.0f, textureZ);
            goNameTag = quad;
            mesh = new Mesh();

            List<Vector3> vertices = new List<Vector3>();
            List<Vector2> uv = new List<Vector2>();
            List<int> indices = new List<int>();

            vertices.Add(new Vector3(0, 0, 0));
            vertices.Add(new Vector3(texNew.width, 0, 0));
            vertices.Add(new Vector3(texNew.width, -texNew.height, 0));
            vertices.Add(new Vector3(0, -texNew.height, 0));

            // Two triangles, (0,1,3) and (1,2,3), cover the quad.
            indices.Add(0);
            indices.Add(1);
            indices.Add(3);
            indices.Add(1);
            indices.Add(2);
            indices.Add(3);

            UV rect;
            rect.x0 = 0.0f;
            rect.x1 = 1.0f;
            rect.y0 = 0.0f;
            rect.y1 = 1.0f;

            // Top vertices take v = 1 and bottom vertices v = 0, so the texture appears upright on
            // a quad that extends to negative y.
            uv.Add(new Vector2(rect.x0, rect.y1));
            uv.Add(new Vector2(rect.x1, rect.y1));
            uv.Add(new Vector2(rect.x1, rect.y0));
            uv.Add(new Vector2(rect.x0, rect.y0));

            mesh.Clear();
            mesh.vertices = vertices.ToArray();
            mesh.triangles = indices.ToArray();
            mesh.uv = uv.ToArray();
            mesh.Optimize();
            mesh.RecalculateNormals();

            MeshFilter filter = quad.AddComponent<MeshFilter>();
            filter.mesh = mesh;

            MeshRenderer renderer = quad.AddComponent<MeshRenderer>();
            renderer.sharedMaterial = material;

            Vector3 pos = goRoot.transform.localPosition;
            // Extents are half the world-space width, so a 116-unit plate moves the root to x =
            // -58, centering it on the parent.
            pos.x = -renderer.bounds.extents.x;
            pos.y = offsetY;
            goRoot.transform.localPosition = pos;
        }

        /// <summary>
        /// Only offset.y is used. The new height is the local player's job actor height plus
        /// offset.y plus 30; a height of 80 and offset.y of 10 give 120.
        /// </summary>
        public void SetLocalPosition(Vector3 offset)
        {
            const float JobOffset = 30f;
            float newOffsetY = offset.y + JobOffset;
            offsetY = Logic.Static.Entity.User.Property.Player.Job.Actor.Height.Value + newOffsetY;
            Vector3 pos = rootTransform.localPosition;
            pos.y = offsetY;
            rootTransform.localPosition = pos;
        }

        /// <summary>
        /// Texture-coordinate rectangle; CreateNameTag fills it with the whole 0 to 1 range.
        /// </summary>
        public struct UV
        {
            public float x0;
            public float y0;
            public float x1;
            public float y1;
        }
    }
}
