using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
    /// <summary>
    /// Floating notice built at runtime like the name plate: the message as a text mesh in front of
    /// a quad whose texture is stretched from the three-part frame of the atlas (left piece,
    /// repeated middle piece, right piece) to fit the text width.
    /// </summary>
    public class FloatNotice
    {
        public GameObject goRoot;
        public GameObject goFloatNotice;
        public GameObject goText;

        private Texture2D texNew;
        private Mesh mesh;
        private Material material;

        private float textWidth;
        private static float textZ = 1.0f;
        private static float textureZ = 1.2f;

        public int Width
        {
            get { return texNew.width; }
        }

        public int Height
        {
            get { return texNew.height; }
        }

        /// <summary>
        /// The text is built first because the frame width is computed from it. The notice is
        /// centred on offsetX and placed at offsetY in the parent's space.
        /// </summary>
        public void Initialize(Texture2D atlas, GameObject parent, string message, int layer, ClientLogic.Table.NFlyweight.NFloatNotice.FloatNotice.Flyweight flyweight, float offsetY, float offsetX)
        {
            goRoot = new GameObject();
            goRoot.transform.parent = parent.transform;
            goRoot.name = "FloatNotice";

            CreateText(message, flyweight);
            CreateNewTexture(atlas, flyweight);
            CreateQuad();

            // The text is centred over the frame, at the flyweight's origin height.
            goText.transform.localPosition = new Vector3((texNew.width - textWidth) * 0.5f, -flyweight.OriginY.Value, textZ);
            goRoot.transform.localPosition = new Vector3(offsetX - texNew.width * 0.5f, offsetY, 0.0f);

            Layer.ChangeLayersRecursively(goRoot.transform, layer);
        }

        private void CreateText(string message, ClientLogic.Table.NFlyweight.NFloatNotice.FloatNotice.Flyweight flyweight)
        {
            UnityEngine.Font font = Static.Instance.Font.Resource.Value;
            goText = new GameObject();
            goText.name = "text";
            goText.transform.parent = goRoot.transform;

            TextMesh textmesh = goText.AddComponent<TextMesh>();
            textmesh.font = font;
            textmesh.text = message;
            textmesh.characterSize = 4;
            textmesh.fontSize = 29;
            textmesh.color = new Color(flyweight.R.Value / 255.0f, flyweight.G.Value / 255.0f, flyweight.B.Value / 255.0f);

            MeshRenderer meshRender = goText.GetComponent<MeshRenderer>();
            meshRender.material = font.material;
            textWidth = meshRender.bounds.size.x;
        }

        /// <summary>
        /// Same layout as the name plate atlas: left piece at x 0, one middle piece after it and the
        /// right piece after that, each copied over the full output height.
        /// </summary>
        private void CreateNewTexture(Texture2D texAtlas, ClientLogic.Table.NFlyweight.NFloatNotice.FloatNotice.Flyweight flyweight)
        {
            int widthW = flyweight.W_Width.Value;
            int widthC = flyweight.C_Width.Value;
            int widthE = flyweight.E_Width.Value;
            int countC = (int)(textWidth / widthC);
            int height = Mathf.Max(Mathf.Max(flyweight.W_Height.Value, flyweight.C_Height.Value), flyweight.E_Height.Value);

            texNew = new Texture2D(widthW + widthC * countC + widthE, height, TextureFormat.RGBA32, false);
            texNew.name = "New_" + texAtlas.name;

            CopyColumns(texAtlas, 0, 0, widthW);
            for (int i = 0; i < countC; i++)
            {
                CopyColumns(texAtlas, widthW, widthW + i * widthC, widthC);
            }
            CopyColumns(texAtlas, widthW + widthC, widthW + countC * widthC, widthE);

            texNew.filterMode = FilterMode.Point;
            texNew.Apply();

            material = new Material(Shader.Find("Unlit/Transparent Colored"));
            material.mainTexture = texNew;
        }

        private void CopyColumns(Texture2D texAtlas, int fromX, int toX, int width)
        {
            for (int indexX = 0; indexX < width; indexX++)
            {
                for (int indexY = 0; indexY < texNew.height; indexY++)
                {
                    texNew.SetPixel(toX + indexX, indexY, texAtlas.GetPixel(fromX + indexX, indexY));
                }
            }
        }

        /// <summary>
        /// A pixel-sized quad with its top-left corner at the origin, extending down along -y.
        /// </summary>
        private void CreateQuad()
        {
            goFloatNotice = new GameObject();
            goFloatNotice.transform.parent = goRoot.transform;
            goFloatNotice.name = "FloatNotice";
            goFloatNotice.transform.localPosition = new Vector3(0.0f, 0.0f, textureZ);

            mesh = new Mesh();
            mesh.vertices = new Vector3[] { new Vector3(0, 0, 0), new Vector3(texNew.width, 0, 0), new Vector3(texNew.width, -texNew.height, 0), new Vector3(0, -texNew.height, 0) };
            mesh.triangles = new int[] { 0, 1, 3, 1, 2, 3 };
            mesh.uv = new Vector2[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 0) };
            mesh.RecalculateNormals();

            goFloatNotice.AddComponent<MeshFilter>().mesh = mesh;
            goFloatNotice.AddComponent<MeshRenderer>().sharedMaterial = material;
        }
    }
}
