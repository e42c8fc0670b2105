/*
 * Builds a balloon sprite at runtime from an atlas laid out as a one-tile nine-slice frame above
 * an arrow strip. Centre, edge and side tiles are repeated to cover the requested size, corners
 * are copied once, and the arrow goes into the bottom-left of the new texture. Initialize reads
 * the slice sizes from the flyweight, then CreateNewTexture makes the texture, material and
 * TextPosition. CreateHead then makes a quad over everything above the arrow and records its
 * bounds, and CreateTail places an arrow quad using those bounds; each step reads what the one
 * before set. Terminate destroys all of it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NHud
{
    public class ChatBalloonResource
    {        
        /// <summary>
        /// Indices into data for the nine frame slices and the arrow; Count is Arrow + 1 = 10.
        /// </summary>
        public class Anchor
        {
            public static int NW = 0;
            public static int N = 1;
            public static int NE = 2;
            public static int W = 3;
            public static int C = 4;
            public static int E = 5;
            public static int SW = 6;
            public static int S = 7;
            public static int SE = 8;
            public static int Arrow = 9;
            public static int Count = Arrow + 1;
        }

        /// <summary>
        /// Texture-space rectangle in 0–1 coordinates, from (x0, y0) to (x1, y1).
        /// </summary>
        public struct UV
        {
            public float x0;
            public float y0;
            public float x1;
            public float y1;
        }

        public struct Data
        {
            public GameObject go;
            public Texture2D originTex;
            public string path;
            public UV uv;
        }
        
        public GameObject goRoot;
        public Texture2D texNew;
        public Mesh meshHead;
        public Mesh meshTail;
        public Material material;
        public int textureWidth;
        public int textureHeight;
        public float maxShowTime = 2.0f;
        /// <summary>
        /// Sized by Anchor.Count, one Data per anchor.
        /// </summary>
        private Data[] data = new Data[Anchor.Count];
        /// <summary>
        /// Number of centre tiles across and down, set in CreateNewTexture.
        /// </summary>
        private int widthCount;
        private int heightCount;
        /// <summary>
        /// Centre of the centre area in head-mesh units, where y runs down from the top edge at 0;
        /// used to place the text.
        /// </summary>
        public Vector2 TextPosition;
        public Vector2 size = Vector2.zero;
        /// <summary>
        /// World-space size of the head renderer's bounds, which CreateTail reads.
        /// </summary>
        private Vector3 headBoundSize;
        /// <summary>
        /// Slice sizes in pixels, copied from the flyweight in Initialize before the texture is
        /// built.
        /// </summary>
        private int ARROW_W;
        private int ARROW_H;
        private int NW_W;
        private int NW_H;
        private int N_W;
        private int N_H;
        private int NE_W;
        private int NE_H;
        private int W_W;
        private int W_H;
        private int C_W;
        private int C_H;
        private int E_W;
        private int E_H;
        private int SW_W;
        private int SW_H;
        private int S_W;
        private int S_H;
        private int SE_W;
        private int SE_H;
        private float offsetY = 0.0f;
        private int layer;
        private float creatureOffsetX = 0.0f;
        private float creatureOffsetY = 0.0f;
        private static int charCountInLine = 9; // 한줄에 한글이면 5글자, 영어면 9글자 //영어는 모든 크랙터가 9라고 가정함.

        public ClientLogic.Table.NFlyweight.NChatBalloon.ChatBalloon.Flyweight flyweight
        {
            get;
            set;
        }

        /// <summary>
        /// Only stores settings; nothing is built until Initialize runs.
        /// </summary>
        public ChatBalloonResource(ClientLogic.Table.NFlyweight.NChatBalloon.ChatBalloon.Flyweight flyweight, int layer, Vector2 size)
        {
            this.flyweight = flyweight;
            this.offsetY = 0.0f;
            this.layer = layer;
            this.size = size;
        }

        /// <summary>
        /// A null parent makes this a no-op. Calling it again first tears down the previous build
        /// through Terminate.
        /// </summary>
        public void Initialize( GameObject parent, Texture2D atlas )
        {
            if( null == parent )
            {
                return;
            }

            if( null != goRoot )
            {
                Terminate();
            }

            goRoot = new GameObject();
            goRoot.transform.parent = parent.transform;
            goRoot.name = "ChatBalloonResource";

            ARROW_W = flyweight.ARROW_W.Value;
            ARROW_H = flyweight.ARROW_H.Value;
            NW_W = flyweight.NW_W.Value;
            NW_H = flyweight.NW_H.Value;
            N_W = flyweight.N_W.Value;
            N_H = flyweight.N_H.Value;
            NE_W = flyweight.NE_W.Value;
            NE_H = flyweight.NE_H.Value;
            W_W = flyweight.W_W.Value;
            W_H = flyweight.W_H.Value;
            C_W = flyweight.C_W.Value;
            C_H = flyweight.C_H.Value;
            E_W = flyweight.E_W.Value;
            E_H = flyweight.E_H.Value;
            SW_W = flyweight.SW_W.Value;
            SW_H = flyweight.SW_H.Value;
            S_W = flyweight.S_W.Value;
            S_H = flyweight.S_H.Value;
            SE_W = flyweight.SE_W.Value;
            SE_H = flyweight.SE_H.Value;

            CreateNewTexture(atlas);
            CreateHead();
            CreateTail();

            // Applied last so the Head and Tail children created above also get the layer.
            Layer.ChangeLayersRecursively(goRoot.transform, layer);
        }

        /// <summary>
        /// Textures, materials and meshes created in code are not freed along with a GameObject, so
        /// each one is destroyed explicitly.
        /// </summary>
        public void Terminate()
        {            
            MonoBehaviour.Destroy( texNew );
            MonoBehaviour.Destroy( material );
            MonoBehaviour.Destroy( meshTail );
            MonoBehaviour.Destroy( meshHead );
            MonoBehaviour.Destroy( goRoot );
        }

        private void CreateNewTexture( Texture2D texAtlas )
        {
            // Without an atlas, the texture is loaded from the flyweight's resource path.
            if (null == texAtlas)
            {
                texAtlas = Resources.Load(flyweight.ResourcePath.Value, typeof(Texture2D)) as Texture2D;                
            }

            // The tile count rounds down and adds one, so the centre always covers at least the
            // requested size. For example, size.x 100 with C_W 16 gives (int)6.25 + 1 = 7 tiles,
            // or 112 pixels.
            widthCount = (int)(size.x / C_W) + 1;
            heightCount = (int)(size.y / C_H) + 1;
            int[] maxW = new int[3];
            int[] maxH = new int[3];

            // Each border column or row is as wide or tall as its largest slice, so every corner
            // and edge fits.
            maxW[0] = NW_W;
            maxW[1] = W_W;
            maxW[2] = SW_W;
            int maxWForLeft = Mathf.Max( maxW );

            maxW[0] = NE_W;
            maxW[1] = E_W;
            maxW[2] = SE_W;
            int maxWForRight = Mathf.Max( maxW );

            maxH[0] = SW_H;
            maxH[1] = S_H;
            maxH[2] = SE_H;
            int maxHForDown = Mathf.Max( maxH );

            maxH[0] = NW_H;
            maxH[1] = N_H;
            maxH[2] = NE_H;
            int maxHForUp = Mathf.Max( maxH );

            // With left and right widths of 8, the example gives 8 + 112 + 8 = 128 pixels. The
            // height adds ARROW_H to the bottom, centre and top rows.
            textureWidth = maxWForLeft + C_W * widthCount + maxWForRight;
            textureHeight = maxHForDown + C_H * heightCount + maxHForUp + ARROW_H;

            // Texture rows count up from the bottom, so the arrow takes rows 0 to ARROW_H - 1 and
            // the frame starts above it.
            texNew = new Texture2D( textureWidth, textureHeight, TextureFormat.RGBA32, false );
            List<Color> list = new List<Color>();

            /////////////////////////////
            // 왼쪽
            for( int i = 0; i < maxWForLeft; ++i )
            {
                // Bottom-left corner, copied once from the same coordinates in the atlas.
                for( int j = 0; j < maxHForDown; ++j )
                {
                    Color c = texAtlas.GetPixel( i, ARROW_H + j );
                    texNew.SetPixel( i, ARROW_H + j, c );
                }
            }

            // Left edge: the single atlas W tile is stacked heightCount times with a stride of
            // W_H.
            for( int h = 0; h < heightCount; ++h )
            {
                for( int i = 0; i < maxWForLeft; ++i )
                {
                    for( int j = 0; j < W_H; ++j )
                    {
                        Color c = texAtlas.GetPixel( i, ARROW_H + maxHForDown + j );
                        texNew.SetPixel( i, ARROW_H + maxHForDown + (h * W_H) + j, c );
                    }
                }
            }

            // Top-left corner, placed above the stacked left edge at heightCount * W_H.
            for( int i = 0; i < maxWForLeft; ++i )
            {
                for( int j = 0; j < maxHForUp; ++j )
                {
                    Color c = texAtlas.GetPixel( i, ARROW_H + maxHForDown + W_H + j );
                    texNew.SetPixel( i, ARROW_H + maxHForDown + (heightCount*W_H) + j, c );
                }
            }

            ////////////////////////////////
            // 중간
            for( int w = 0; w < widthCount; ++w )
            {
                // Centre: the single C tile is repeated widthCount by heightCount times.
                for( int h = 0; h < heightCount; ++h )
                {
                    for( int i = 0; i < C_W; ++i )
                    {
                        for( int j = 0; j < C_H; ++j )
                        {
                            Color c = texAtlas.GetPixel( maxWForLeft + i, ARROW_H + maxHForDown + j );
                            texNew.SetPixel( maxWForLeft + (w * C_W) + i, ARROW_H + maxHForDown + (h * C_H) + j, c );
                        }
                    }
                }
            }

            // x0/x1 and sy0/sy1 are the first and last pixel columns and rows of the centre area.
            int x0 = maxWForLeft;
            int x1 = maxWForLeft + (widthCount - 1) * C_W + (C_W - 1);
            int sy0 = ARROW_H + maxHForDown + 0 * C_H;
            int sy1 = ARROW_H + maxHForDown + (heightCount - 1) * C_H + (C_H - 1);

            // Take maxWForLeft 8, C_W 16 and widthCount 7: x1 is 119 and x is 8 + 111 / 2 = 8 + 55
            // = 63 by integer division. With C_H 16, heightCount 3 and maxHForUp 8, y is -8 - 47 /
            // 2 = -8 - 23 = -31.
            TextPosition = new Vector2( x0 + ((x1 - x0) / 2), ((-maxHForUp) - (sy1 - sy0) / 2) );

            ////////////////////////////////////
            // 윗쪽

            for( int w = 0; w < widthCount; ++w )
            {
                // Top edge: N_W columns of the atlas N tile are repeated every C_W pixels above
                // the centre rows.
                for( int wi = 0; wi < N_W; ++wi )
                {
                    for (int j = 0; j < maxHForUp; ++j)
                    {
                        Color c = texAtlas.GetPixel( maxWForLeft + wi, ARROW_H + maxHForDown + C_H + j );
                        texNew.SetPixel( maxWForLeft + (w * C_W) + wi, ARROW_H + maxHForDown + (heightCount * C_H) + j, c );
                    }
                }
            }

            ////////////////
            // 아래쪽
            for( int w = 0; w < widthCount; ++w )
            {
                // Bottom edge: the same for the S tile, just above the arrow rows.
                for( int wi = 0; wi < S_W; ++wi )
                {
                    for (int j = 0; j < maxHForDown; ++j)
                    {
                        Color c = texAtlas.GetPixel( maxWForLeft + wi, ARROW_H + j );
                        texNew.SetPixel( maxWForLeft + (w * C_W) + wi, ARROW_H + j, c );
                    }
                }
            }

            ///////////////////////////
            // 오른쪽
            for( int h = 0; h < heightCount; ++h )
            {
                // Right edge: the E tile is stacked heightCount times with a stride of C_H, to the
                // right of the centre columns.
                for( int i = 0; i < maxWForRight; ++i )
                {
                    for( int j = 0; j < E_H; ++j )
                    {
                        Color c = texAtlas.GetPixel( maxWForLeft + C_W + i, ARROW_H + maxHForDown + j );
                        texNew.SetPixel( maxWForLeft + (widthCount * C_W) + i, ARROW_H + maxHForDown + (h * C_H) + j, c );
                    }
                }
            }

            // Top-right corner, placed at heightCount * E_H above the bottom row.
            for( int i = 0; i < maxWForRight; ++i )
            {
                for( int j = 0; j < maxHForUp; ++j )
                {
                    Color c = texAtlas.GetPixel( maxWForLeft + C_W + i, ARROW_H + maxHForDown + E_H + j );
                    texNew.SetPixel( maxWForLeft + (widthCount * C_W) + i, ARROW_H + maxHForDown + (heightCount * E_H) + j, c );
                }
            }

            // Bottom-right corner, copied once.
            for( int i = 0; i < maxWForRight; ++i )
            {
                for( int j = 0; j < maxHForDown; ++j )
                {
                    Color c = texAtlas.GetPixel( maxWForLeft + C_W + i, ARROW_H + j );
                    texNew.SetPixel( maxWForLeft + (widthCount * C_W) + i, ARROW_H + j, c );
                }
            }

            // The arrow is copied from the atlas's bottom-left ARROW_W × ARROW_H block to the same
            // place in the new texture.
            for( int i = 0; i < ARROW_W; ++i )
            {
                for( int j = 0; j < ARROW_H; ++j )
                {
                    Color c = texAtlas.GetPixel( i, j );
                    texNew.SetPixel( i, j, c );
                }
            }

            texNew.name = "ChatBalloon_" + flyweight.Code.Value;
            // Point filtering keeps the copied pixels sharp. Apply uploads all the SetPixel
            // writes, so it must come after them.
            texNew.filterMode = FilterMode.Point;
            texNew.Apply();

            // The head and tail share this one material, which draws the new texture with the
            // named unlit transparent shader.
            var shader = Shader.Find( "Unlit/Transparent Colored" );
            material = new Material( shader );
            material.mainTexture = texNew;
            material.name = texNew.name;
        }

        /// <summary>
        /// The head quad spans the whole texture width and every row above the arrow, one unit per
        /// pixel, hanging down from y = 0.
        /// </summary>
        private void CreateHead()
        {                                      
            GameObject goHead = new GameObject();
            goHead.transform.parent = goRoot.transform;
            goHead.name = "Head";

            meshHead = new Mesh();
            meshHead.name = texNew.name + "_Head";

            List<Vector3> listVertices = new List<Vector3>();
            List<Vector2> listUV = new List<Vector2>();
            List<int> listIndex = new List<int>();

            // /////////////////////////
            // k---z
            // j|  |
            // ||  |
            // i|  |
            // v---u
            listVertices.Add( new Vector3( 0, 0, 0 ) );
            listVertices.Add( new Vector3( texNew.width, 0, 0 ) );
            listVertices.Add( new Vector3( texNew.width, -(texNew.height - ARROW_H), 0 ) );
            listVertices.Add( new Vector3( 0, -(texNew.height - ARROW_H), 0 ) );
            // Two triangles, 0-1-3 and 1-2-3, split the quad along the diagonal from vertex 1 to
            // vertex 3.
            listIndex.Add( 0 );
            listIndex.Add( 1 );
            listIndex.Add( 3 );

            listIndex.Add( 1 );
            listIndex.Add( 2 );
            listIndex.Add( 3 );

            UV uv = new UV();
            uv.x0 = 0.0f;
            uv.x1 = 1.0f;
            // v starts at the first row above the arrow; ARROW_H 8 on a 56-row texture gives y0 =
            // 8 / 56 ≈ 0.143.
            uv.y0 = (float)ARROW_H / (float)texNew.height;
            uv.y1 = 1.0f;
            listUV.Add( new Vector2( uv.x0, uv.y1 ) );
            listUV.Add( new Vector2( uv.x1, uv.y1 ) );
            listUV.Add( new Vector2( uv.x1, uv.y0 ) );
            listUV.Add( new Vector2( uv.x0, uv.y0 ) );

            meshHead.Clear();
            meshHead.vertices = listVertices.ToArray();
            meshHead.triangles = listIndex.ToArray();
            meshHead.uv = listUV.ToArray();
            meshHead.Optimize();
            meshHead.RecalculateNormals();

            MeshFilter mf = goHead.AddComponent<MeshFilter>();
            mf.mesh = meshHead;
            MeshRenderer mr = goHead.AddComponent<MeshRenderer>();
            mr.sharedMaterial = material;
            // MeshRenderer.bounds is in world space, so this size includes any scale inherited
            // from the parents at this moment.
            headBoundSize = mr.bounds.size;
        }

        private void CreateTail()
        {                        
            GameObject goTail = new GameObject();
            goTail.transform.parent = goRoot.transform;
            goTail.name = "Tail";

            meshTail = new Mesh();
            meshTail.name = texNew.name + "_Tail";

            List<Vector3> listVertices = new List<Vector3>();
            List<Vector2> listUV = new List<Vector2>();
            List<int> listIndex = new List<int>();

            // /////////////////////////
            // k---z
            // j|  |
            // ||  |
            // i|  |
            // v---u
            listVertices.Add( new Vector3( 0, 0, 0 ) );
            // The tail quad is ARROW_W by ARROW_H units, hanging down from y = 0.
            listVertices.Add( new Vector3( ARROW_W, 0, 0 ) );
            listVertices.Add( new Vector3( ARROW_W, -ARROW_H, 0 ) );
            listVertices.Add( new Vector3( 0, -ARROW_H, 0 ) );
            listIndex.Add( 0 );
            listIndex.Add( 1 );
            listIndex.Add( 3 );

            listIndex.Add( 1 );
            listIndex.Add( 2 );
            listIndex.Add( 3 );

            UV uv = new UV();
            uv.x0 = 0.0f;
            // These UVs select the arrow block in the bottom-left corner of the texture.
            uv.x1 = (float)ARROW_W / (float)texNew.width;
            uv.y0 = 0.0f;
            uv.y1 = (float)ARROW_H / (float)texNew.height;
            listUV.Add( new Vector2( uv.x0, uv.y1 ) );
            listUV.Add( new Vector2( uv.x1, uv.y1 ) );
            listUV.Add( new Vector2( uv.x1, uv.y0 ) );
            listUV.Add( new Vector2( uv.x0, uv.y0 ) );            

            meshTail.Clear();
            meshTail.vertices = listVertices.ToArray();
            meshTail.triangles = listIndex.ToArray();
            meshTail.uv = listUV.ToArray();
            meshTail.Optimize();
            meshTail.RecalculateNormals();

            MeshFilter mf = goTail.AddComponent<MeshFilter>();
            mf.mesh = meshTail;
            MeshRenderer mr = goTail.AddComponent<MeshRenderer>();
            mr.sharedMaterial = material;

            int[] maxH = new int[3];
            maxH[0] = SW_H;
            maxH[1] = S_H;
            maxH[2] = SE_H;
            int maxHForDown = Mathf.Max( maxH );

            Vector3 localPosition = goTail.transform.localPosition;
            // Integer halves centre the tail under the head: a width of 128 and ARROW_W of 12 give
            // 64 - 6 = 58.
            localPosition.x = texNew.width / 2 - ARROW_W / 2;
            // The tail's top sits maxHForDown above the head's bottom, so it overlaps the bottom
            // edge. At unit scale, a head height of 48 and maxHForDown of 8 put it at y = -40,
            // reaching down to -48.
            localPosition.y = -headBoundSize.y + maxHForDown;
            localPosition.z = -0.1f;

            goTail.transform.localPosition = localPosition;
        }

        /// <summary>
        /// Needs the goRoot that Initialize creates.
        /// </summary>
        public void SetActive( bool flag )
        {
            goRoot.SetActive (flag);
        }
    }
}
