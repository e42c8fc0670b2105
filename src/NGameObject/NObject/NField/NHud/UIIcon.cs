/*
 * Shows a texture as a quad inside NGUI UI. Initialize creates an empty root under the parent and
 * starts an asynchronous texture load, and loadSuccess builds the mesh, material and renderer once
 * the texture arrives. The quad is drawn at twice the texture's pixel size and centered on the
 * parent. A RenderQueueObserver ties its drawing order to the given widget. Terminate destroys the
 * mesh, material and root and unloads the texture.
 */
using NGameObject.NObject.NField.NHud;
using NGameProcess.NField.NHandler.NControl;
using UIBase.NComponent;
using UIBase.NUtility;
using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
    public class UIIcon
    {
        public GameObject goRoot;

        private NBase.NObject.Resource.Texture resource;
        private UIWidget renderQTarget;
        private GameObject parentObject;

        private Mesh mesh;
        private Material material;

        public void Initialize(NBase.NObject.NFlyweight.Asset assetFlyweight, GameObject parent, int layer, UIWidget renderQTarget)
        {
            goRoot = new GameObject();
            goRoot.transform.parent = parent.transform;
            goRoot.name = "UIIcon";

            // The layer is set on the root only, which is enough because the mesh and renderer are
            // added to the root itself.
            goRoot.layer = layer;
            
            parentObject = parent;
            this.renderQTarget = renderQTarget;

            resource = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(assetFlyweight, null, loadSuccess, null, 300);
        }

        private void loadSuccess(NBase.NObject.Resource.Texture resource)
        {
            Texture2D texAtlas = resource.Value;

            mesh = new Mesh();

            global::System.Collections.Generic.List<Vector3> vertices = new global::System.Collections.Generic.List<Vector3>();
            global::System.Collections.Generic.List<Vector2> uv = new global::System.Collections.Generic.List<Vector2>();
            global::System.Collections.Generic.List<int> indices = new global::System.Collections.Generic.List<int>();

            vertices.Add(new Vector3(0, 0, 0));
            // Vertices span twice the texture size with the top-left at the origin; a 32x32
            // texture yields a 64 by 64 quad reaching down to y -64.
            vertices.Add(new Vector3(texAtlas.width * 2, 0, 0));
            vertices.Add(new Vector3(texAtlas.width * 2, -texAtlas.height * 2, 0));
            vertices.Add(new Vector3(0, -texAtlas.height * 2, 0));

            indices.Add(0);
            indices.Add(1);
            indices.Add(3);
            indices.Add(1);
            indices.Add(2);
            indices.Add(3);

            // Top vertices take v = 1, so the image is upright on a quad extending to negative y.
            uv.Add(new Vector2(0.0f, 1.0f));
            uv.Add(new Vector2(1.0f, 1.0f));
            uv.Add(new Vector2(1.0f, 0.0f));
            uv.Add(new Vector2(0.0f, 0.0f));

            mesh.Clear();
            mesh.vertices = vertices.ToArray();
            mesh.triangles = indices.ToArray();
            mesh.uv = uv.ToArray();
            mesh.Optimize();
            mesh.RecalculateNormals();

            MeshFilter filter = goRoot.AddComponent<MeshFilter>();
            filter.mesh = mesh;

            Shader shader = Shader.Find("Unlit/Transparent Colored");
            material = new Material(shader);
            material.mainTexture = texAtlas;

            MeshRenderer renderer = goRoot.AddComponent<MeshRenderer>();
            renderer.material = material;

            goRoot.transform.localPosition = Vector3.zero;
            Vector3 pos = goRoot.transform.localPosition;

            // Shifting by one texture width left and one height up centers the doubled quad on the
            // parent; for 32x32 the root moves to (-32, 32).
            pos.x -= texAtlas.width;
            pos.y += texAtlas.height;

            goRoot.transform.localPosition = pos;
            goRoot.transform.localScale = Vector3.one;
            
            UIPanel scrollWindowPanel = NGUITools.FindInParents<UIPanel>(parentObject);
            
            UnityEngine.Vector3[] corner = scrollWindowPanel.worldCorners;
            UnityEngine.Vector3 minVector = corner[1];
            UnityEngine.Vector3 maxVector = corner[2];
            UnityEngine.Vector3 widthVector = corner[0];
            
            RenderQueueObserver renderQObserver = goRoot.AddComponent<RenderQueueObserver>();
            // Offset 1 relative to the target widget passed to Initialize.
            renderQObserver.Observe(renderQTarget, 1);
        }

        /// <summary>
        /// The mesh and material are separate assets, so they are destroyed explicitly before the
        /// root.
        /// </summary>
        public void Terminate()
        {
            Object.Destroy(material);
            Object.Destroy(mesh);

            NBase.NProcess.NPerform.Resource.Unload(resource);
            resource = null;

            Object.Destroy(goRoot);
        }
    }
}
