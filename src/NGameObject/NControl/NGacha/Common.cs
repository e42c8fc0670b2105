/*
 * Builds the 3D pieces of a gacha result card. Card holds the card's text objects and one Context
 * per textured layer, and each Context owns a GameObject, a generated mesh, a material and a
 * loaded texture. CreateMesh turns a Context's already loaded texture into a textured quad sized
 * from the texture's pixel dimensions, and CreateText attaches a coloured TextMesh to a given
 * object. The texture must be in the Context before CreateMesh runs, because the quad's size is
 * read from it.
 */
using System;
using Logic.NTable.NFlyweight.NItem;
using Logic.NFeature;
using NBase.NObject;
using UnityEngine;
using UIBase.NComponent;
using System.Collections.Generic;
using NBase.NProcess;
using ClientLogic.Table.NFlyweight.NUI;
using ClientLogic.Table.NFlyweight.NItem;
using ClientLogic.Table.NFlyweight.NLanguage;

namespace NGameObject.NControl.NGacha
{
	public class Common
	{
		public class Card
		{
			public GameObject gameObject;
			public GameObject nameTextObject;
			public GameObject typeTextObject;
			public GameObject levelTextObject;
			public GameObject upgradeTextObject;
			/// <summary>
			/// Shown upgrade level of the item; OneTimeGacha hides the star and its number when
			/// this is zero.
			/// </summary>
			public int upgradeCount;
			public bool isFixedItem;

			/// <summary>
			/// One textured layer of a card; OnDestroy releases whatever the mesh-building code
			/// attached to it.
			/// </summary>
			public class Context
			{
				public GameObject gamebject;
				public Mesh mesh;
				public Material material;
				public NBase.NObject.Resource.Texture texture;

				/// <summary>
				/// Destroys the mesh and material, unloads the texture through the resource loader,
				/// then destroys the GameObject. A material passed to the three-argument CreateMesh
				/// is never stored in material, so that shared material is not destroyed here.
				/// </summary>
				public void OnDestroy()
				{
					UnityEngine.Object.Destroy( mesh );
					mesh = null;
					UnityEngine.Object.Destroy( material );
					material = null;
					NBase.NProcess.NPerform.Resource.Unload( texture );
					texture = null;
					UnityEngine.Object.Destroy( gamebject );
				}
			}

			public Context FrameForward;
			public Context FrameBackward;
			public Context Icon;
			public Context Upgrade;
			public Context Grade;

			/// <summary>
			/// Releases only the layers that were assigned, so callers may leave some null
			/// (OneTimeGacha never creates FrameBackward). Card.gameObject and the text objects are
			/// not destroyed here; OneTimeGacha.Clear removes them by destroying their ancestor
			/// CardRoot.
			/// </summary>
			public void OnDestroy()
			{
				if ( FrameForward != null )
					FrameForward.OnDestroy();

				if ( FrameBackward != null )
					FrameBackward.OnDestroy();

				if ( Icon != null )
					Icon.OnDestroy();

				if( Upgrade != null )
					Upgrade.OnDestroy();

				if ( Grade != null )
					Grade.OnDestroy();
			}
		}

		/// <summary>
		/// Builds a quad whose size is texture pixels times scale, extending right and down from
		/// the object's origin, then shifts the object so the quad is centred on its parent.
		/// Example: a 200x100 texture at scale 1 gives corners (0,0), (200,0), (200,-100), (0,-100)
		/// and a local position of (-100, 50). Expects a GameObject that has no MeshFilter or
		/// MeshRenderer yet.
		/// </summary>
		public static void CreateMesh( Card.Context context, float scale )
		{
			Texture2D texture = context.texture.Value;

			context.mesh = new Mesh();

			List<Vector3>	vertexList	= new List<Vector3>();
			List<Vector2>	uvList		= new List<Vector2>();
			List<int>		indexList	= new List<int>();

			vertexList.Add( new Vector3( 0.0f,					0.0f,					0.0f ) );
			vertexList.Add( new Vector3( texture.width * scale, 0.0f,					0.0f ) );
			vertexList.Add( new Vector3( texture.width * scale, -texture.height * scale, 0.0f ) );
			vertexList.Add( new Vector3( 0.0f,					-texture.height * scale, 0.0f ) );

			// Two triangles, 0-1-3 and 1-2-3, cover the quad.
			indexList.Add( 0 );
			indexList.Add( 1 );
			indexList.Add( 3 );
			indexList.Add( 1 );
			indexList.Add( 2 );
			indexList.Add( 3 );

			// The top-left vertex maps to UV (0,1), so the texture appears upright.
			uvList.Add( new Vector2( 0, 1) );
			uvList.Add( new Vector2( 1, 1) );
			uvList.Add( new Vector2( 1, 0) );
			uvList.Add( new Vector2( 0, 0) );

			context.mesh.Clear();
			context.mesh.vertices	= vertexList.ToArray();
			context.mesh.triangles	= indexList.ToArray();
			context.mesh.uv			= uvList.ToArray();
			context.mesh.Optimize();
			context.mesh.RecalculateNormals();

			MeshFilter filter	= context.gamebject.AddComponent<MeshFilter>();
			filter.mesh			= context.mesh;

			// The new material belongs to the context and is destroyed in Context.OnDestroy.
			Shader shader		= Shader.Find( "Unlit/Transparent Colored" ); 
			context.material	= new Material( shader );
			context.material.mainTexture = texture;

			MeshRenderer renderer	= context.gamebject.AddComponent<MeshRenderer>();
			renderer.material		= context.material;

			// Only x and y are replaced by the centring offset; the existing z is kept.
			Vector3 position			= context.gamebject.transform.localPosition;
			position.x					= -(texture.width * scale / 2.0f);
			position.y					= (texture.height * scale / 2.0f);
			context.gamebject.transform.localPosition = position;
		}

		/// <summary>
		/// Same quad as the two-argument overload, but renders with the caller's material as a
		/// shared material and leaves context.material untouched, so the caller keeps ownership of
		/// it.
		/// </summary>
		public static void CreateMesh( Card.Context context, float scale, Material material )
		{
			Texture2D texture = context.texture.Value;

			context.mesh = new Mesh();

			List<Vector3>	vertexList	= new List<Vector3>();
			List<Vector2>	uvList		= new List<Vector2>();
			List<int>		indexList	= new List<int>();

			vertexList.Add( new Vector3( 0.0f,				0.0f,					0.0f ) );
			vertexList.Add( new Vector3( texture.width * scale, 0.0f,				0.0f ) );
			vertexList.Add( new Vector3( texture.width * scale, -texture.height * scale, 0.0f ) );
			vertexList.Add( new Vector3( 0.0f,				-texture.height * scale, 0.0f ) );

			indexList.Add( 0 );
			indexList.Add( 1 );
			indexList.Add( 3 );
			indexList.Add( 1 );
			indexList.Add( 2 );
			indexList.Add( 3 );

			uvList.Add( new Vector2( 0, 1 ) );
			uvList.Add( new Vector2( 1, 1 ) );
			uvList.Add( new Vector2( 1, 0 ) );
			uvList.Add( new Vector2( 0, 0 ) );

			context.mesh.Clear();
			context.mesh.vertices = vertexList.ToArray();
			context.mesh.triangles = indexList.ToArray();
			context.mesh.uv = uvList.ToArray();
			context.mesh.Optimize();
			context.mesh.RecalculateNormals();

			MeshFilter filter = context.gamebject.AddComponent<MeshFilter>();
			filter.mesh = context.mesh;

			MeshRenderer renderer = context.gamebject.AddComponent<MeshRenderer>();
			renderer.sharedMaterial = material;

			Vector3 position = context.gamebject.transform.localPosition;
			position.x = -(texture.width * scale / 2.0f);
			position.y = (texture.height * scale / 2.0f);
			context.gamebject.transform.localPosition = position;
		}

		/// <summary>
		/// Puts a centred TextMesh on the object and moves it to z = -1, in front of quads built at
		/// z 0. The colour channels are given in 0-255, e.g. (255, 36, 0) becomes (1, 0.141, 0).
		/// </summary>
		public static void CreateText( string desc, GameObject gameObject, float r, float g, float b, int fontSize )
		{
			Font font = NGameObject.NObject.Static.Instance.Font.Resource.Value;

			Vector3 position        = gameObject.transform.localPosition;
			position.z				= -1.0f;
			gameObject.transform.localPosition = position;

			TextMesh text			= gameObject.AddComponent<TextMesh>();
			text.font				= font;
			text.text				= desc;
			text.characterSize		= 4f;
			text.fontSize			= fontSize;
			text.color				= new Color( r/255.0F, g/255.0F, b/255.0F );
			text.alignment			= TextAlignment.Center;
			text.anchor				= TextAnchor.MiddleCenter;

			// Uses the MeshRenderer that Unity adds along with the TextMesh, and gives it the
			// font's own material.
			MeshRenderer renderer	= gameObject.GetComponent<MeshRenderer>();
			renderer.sharedMaterial	= font.material;

			NGameObject.NObject.NField.Layer.ChangeLayersRecursively( gameObject.transform, NGameObject.NObject.NField.Layer.UI_Forward_1 );
		}
	}
}
