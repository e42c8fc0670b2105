using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
    /// <summary>
    /// Mark of the guild that holds a territory, shown beside an agent's name plate: the mark
    /// texture is loaded and drawn on a pixel-sized quad centred on the given local position.
    /// </summary>
    public class GuildMark
    {
        public GameObject goRoot;

        private Mesh mesh;
        private Material material;
        private NBase.NObject.Resource.Texture resource;

        /// <summary>
        /// Only starts the texture load; the quad is built in loadSuccess.
        /// </summary>
        public void Initialize(NBase.NObject.NFlyweight.Asset assetFlyweight, GameObject parent, int layer, Vector3 localPos)
        {
            goRoot = new GameObject();
            goRoot.name = "GuildMark";
            goRoot.transform.parent = parent.transform;
            goRoot.transform.localPosition = localPos;
            goRoot.layer = layer;

            resource = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(assetFlyweight, null, loadSuccess, null, 500);
        }

        /// <summary>
        /// goRoot goes first, so a load that finishes later releases its resource in loadSuccess.
        /// </summary>
        public void Terminate()
        {
            UnityEngine.Object.Destroy(goRoot);
            goRoot = null;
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
            if (null != resource)
            {
                NBase.NProcess.NPerform.Resource.Unload(resource);
                resource = null;
            }
        }

        private void loadSuccess(NBase.NObject.Resource.Texture resource)
        {
            if (null == goRoot)
            {
                NBase.NProcess.NPerform.Resource.Unload(this.resource);
                this.resource = null;
                return;
            }

            Texture2D texture = resource.Value;
            material = new Material(Shader.Find("Unlit/Transparent Colored"));
            material.mainTexture = texture;

            GameObject quad = new GameObject();
            quad.name = "Mark";
            quad.transform.parent = goRoot.transform;
            quad.transform.localPosition = Vector3.zero;
            quad.layer = goRoot.layer;

            float halfWidth = texture.width * 0.5f;
            float halfHeight = texture.height * 0.5f;
            mesh = new Mesh();
            mesh.vertices = new Vector3[] { new Vector3(-halfWidth, halfHeight, 0), new Vector3(halfWidth, halfHeight, 0), new Vector3(halfWidth, -halfHeight, 0), new Vector3(-halfWidth, -halfHeight, 0) };
            mesh.triangles = new int[] { 0, 1, 3, 1, 2, 3 };
            mesh.uv = new Vector2[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 0) };
            mesh.RecalculateNormals();

            quad.AddComponent<MeshFilter>().mesh = mesh;
            quad.AddComponent<MeshRenderer>().sharedMaterial = material;
        }
    }
}
