/*
 * Builds a paged intro comic from textures under Resources and lets the user flip through it. Load
 * walks a fixed folder list and inserts a title-only entry before each folder whose name contains
 * "Start". It turns each texture into a textured quad object through loadSuccess, parks every
 * panel under WaitCartoonObject, and moves the entry at ShowIndex under ShowCartoonObject.
 * NextPage and BeforePage move ShowIndex with wraparound, sending the old entry back to
 * WaitCartoonObject and reparenting the new one. Unload destroys the created objects, materials
 * and meshes and empties CartoonList, so Load must run again before paging.
 */
namespace NGameObject.NControl.NTitle {
	using System;
	using System.Collections.Generic;


	using UnityEngine;




	using NGameObject;
	using NGameObject.NObject;
	using NGameObject.NObject.NField;


	using UIBase.NComponent;

	public class IntroCartoon : MonoBehaviour {

		/// <summary>
		/// Passed to each panel's RenderQueueObserver in Load.
		/// </summary>
		public UIWidget BackgroundObject;
		/// <summary>
		/// Parent of every entry not being shown; Load parents only panels here, and title entries
		/// arrive only after paging away from them.
		/// </summary>
		public GameObject WaitCartoonObject;
		/// <summary>
		/// Parent of the one entry currently shown.
		/// </summary>
		public GameObject ShowCartoonObject;

		/// <summary>
		/// One comic entry: a title entry has only IsTitle, TitleName and an empty CartoonCutObject
		/// with no mesh; a panel entry also has the texture, its quad Mesh and Material, all
		/// released by Unload.
		/// </summary>
		public class Data {
			public bool IsTitle = false;
			public string TitleName = string.Empty;
			public GameObject CartoonCutObject = null;
			public Texture2D CartoonCut = null;

			public Mesh Mesh = null;
			public Material Material = null;
		}

		public CUIText		TextTitle;
		public CUIButton 	CartoonBeforeButton;
		public CUIButton 	CartoonNextButton;
		public CUIButton 	CartoonStopButton;

		/// <summary>
		/// Filled by Load in display order; with the lists shown, 15 title entries interleave with
		/// 33 panels for 48 entries, each title directly before its Start panel, so index 0 is the
		/// first title and index 1 is panel 01_01_Start.
		/// </summary>
		public List<Data> CartoonList = new List<Data>();
		/// <summary>
		/// Index into CartoonList of the shown entry; neither Load nor Unload resets it.
		/// </summary>
		private int ShowIndex = 0;

		/// <summary>
		/// Calling Load twice without Unload appends a second copy of every entry, since
		/// CartoonList is only added to here.
		/// </summary>
		public void Load() {
			TextTitle.gameObject.SetActive(false);
			CartoonStopButton.gameObject.SetActive(false);

			// 임시
			List<string> TitleTemp = new List<string>();
			TitleTemp.Add("#1 캐릭터 생성");
			TitleTemp.Add("#2 피버버프");
			TitleTemp.Add("#3 미니던전");
			TitleTemp.Add("#4 엘리트 던전 <입장편>");
			TitleTemp.Add("#5 엘리트 던전 <파티편>");
			TitleTemp.Add("#6 스타포스 강화");
			TitleTemp.Add("#7 펫 <자동 물약편>");
			TitleTemp.Add("#8 친구이동");
			TitleTemp.Add("#9 퀵슬롯");
			TitleTemp.Add("#10 계정연동");
			TitleTemp.Add("#11 길드요새");
			TitleTemp.Add("#12 퀘스트 자동이동");
			TitleTemp.Add("#13 골드리프샵");
			TitleTemp.Add("#14 우편함");
			TitleTemp.Add("#15 장비전승");

			// Each name is both the texture path under rootPath and the panel object's name; names
			// containing Start open a new titled group.
			List<string> ResourceFolderList = new List<string>();
			ResourceFolderList.Add("01_01_Start");
			ResourceFolderList.Add("01_02");
			ResourceFolderList.Add("02_01_Start");
			ResourceFolderList.Add("02_02");
			ResourceFolderList.Add("03_01_Start");
			ResourceFolderList.Add("03_02");
			ResourceFolderList.Add("03_03");
			ResourceFolderList.Add("04_01_Start");
			ResourceFolderList.Add("04_02");
			ResourceFolderList.Add("05_01_Start");
			ResourceFolderList.Add("05_02");
			ResourceFolderList.Add("06_01_Start");
			ResourceFolderList.Add("06_02");
			ResourceFolderList.Add("07_01_Start");
			ResourceFolderList.Add("07_02");
			ResourceFolderList.Add("08_01_Start");
			ResourceFolderList.Add("08_02");
			ResourceFolderList.Add("09_01_Start");
			ResourceFolderList.Add("09_02");
			ResourceFolderList.Add("10_01_Start");
			ResourceFolderList.Add("10_02");
			ResourceFolderList.Add("11_01_Start");
			ResourceFolderList.Add("11_02");
			ResourceFolderList.Add("11_03");
			ResourceFolderList.Add("12_01_Start");
			ResourceFolderList.Add("12_02");
			ResourceFolderList.Add("13_01_Start");
			ResourceFolderList.Add("13_02");
			ResourceFolderList.Add("13_03");
			ResourceFolderList.Add("14_01_Start");
			ResourceFolderList.Add("14_02");
			ResourceFolderList.Add("15_01_Start");
			ResourceFolderList.Add("15_02");

			string rootPath = "DynamicTexture/IntroCartoon";
			int TitleIndex = 0;
			foreach (var folderName in ResourceFolderList) {
				// TitleIndex advances only when a title is used, so the n-th Start folder gets the
				// n-th title; Start folders beyond TitleTemp.Count get no title entry.
				if (true == folderName.Contains("Start")) {
					if (TitleTemp.Count > TitleIndex) {
						Data titleData = new Data();
						titleData.IsTitle = true;
						titleData.TitleName = TitleTemp[TitleIndex++];
						titleData.CartoonCutObject = new GameObject();
						titleData.CartoonCutObject.name = folderName + "_Title";
						CartoonList.Add(titleData);
					}
				}

				Data cartoonData = new Data();
				cartoonData.IsTitle = false;
				cartoonData.TitleName = string.Empty;

				string path = "";
				path = rootPath +  "/" + folderName;

				// Resources.Load returns null for a missing asset and loadSuccess reads its width
				// and height, so every folder name needs a texture at rootPath/folderName.
				cartoonData.CartoonCut = Resources.Load<Texture2D>(path);
				cartoonData.CartoonCutObject = new GameObject();
				cartoonData.CartoonCutObject.name = folderName;
				loadSuccess(cartoonData);

				// 레이어
				Layer.ChangeLayersRecursively(cartoonData.CartoonCutObject.transform, Layer.UIMain);
				// Assigning parent this way keeps the world position, and the next lines then
				// overwrite the local position with (0, 0, -2).
				cartoonData.CartoonCutObject.transform.parent = WaitCartoonObject.transform;
				Vector3 cartoonLocalPos = cartoonData.CartoonCutObject.transform.localPosition;
				cartoonLocalPos = Vector3.zero;
				cartoonLocalPos.z = -2.0f;
				cartoonData.CartoonCutObject.transform.localPosition = cartoonLocalPos;
				cartoonData.CartoonCutObject.transform.localScale = Vector3.one;

				// dynamic texture는 depth 처리를 해줬어야하는데, create 되면서 이상해짐... 임시로 depth 처리
				UIBase.NUtility.RenderQueueObserver mami = cartoonData.CartoonCutObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
				mami.Observe(BackgroundObject, 1);

				CartoonList.Add( cartoonData );
			}

			// An empty list, or a ShowIndex left past the end by an earlier session, returns here
			// before SetActive(true).
			if (ShowIndex >= CartoonList.Count) {
				return;
			}

			// Load places the shown entry at z 0, while the paging methods use z -2.
			Data showCartoonCut = CartoonList[ShowIndex];
			if (showCartoonCut.IsTitle) {
				TextTitle.gameObject.SetActive(true);
				TextTitle.SetText(showCartoonCut.TitleName);
			}

			showCartoonCut.CartoonCutObject.transform.parent = ShowCartoonObject.transform;
			showCartoonCut.CartoonCutObject.transform.localPosition = Vector3.zero;
			showCartoonCut.CartoonCutObject.transform.localScale = Vector3.one;

			this.gameObject.SetActive(true);
		}

		/// <summary>
		/// Gives a panel a quad the size of its texture in pixels: corners run top-left, top-right,
		/// bottom-right, bottom-left from (0,0) to (width, -height), split into triangles 0-1-3 and
		/// 1-2-3, with UV (0,1) on the top-left so the image stays upright; a 512x256 texture gives
		/// (0,0), (512,0), (512,-256), (0,-256). Needs CartoonCut and CartoonCutObject already set.
		/// </summary>
		private void loadSuccess(Data data) {
			// 리소스 처리
			data.Mesh = new Mesh();

			List<Vector3> vertices = new List<Vector3>();
			List<Vector2> uvs = new List<Vector2>();
			List<int> triangles = new List<int>();

			vertices.Add(new Vector3(0.0f, 0.0f, 0.0f));
			vertices.Add(new Vector3(data.CartoonCut.width, 0.0f, 0.0f));
			vertices.Add(new Vector3(data.CartoonCut.width, -data.CartoonCut.height, 0.0f));
			vertices.Add(new Vector3(0.0f, -data.CartoonCut.height, 0.0f));

			triangles.Add(0);
			triangles.Add(1);
			triangles.Add(3);
			triangles.Add(1);
			triangles.Add(2);
			triangles.Add(3);

			uvs.Add(new Vector2(0.0f, 1.0f));
			uvs.Add(new Vector2(1.0f, 1.0f));
			uvs.Add(new Vector2(1.0f, 0.0f));
			uvs.Add(new Vector2(0.0f, 0.0f));
			
			data.Mesh.Clear();
			data.Mesh.vertices = vertices.ToArray();
			data.Mesh.triangles = triangles.ToArray();
			data.Mesh.uv = uvs.ToArray();
			data.Mesh.Optimize();
			data.Mesh.RecalculateNormals();

			MeshFilter meshFilter = data.CartoonCutObject.AddComponent<MeshFilter>();
			meshFilter.mesh = data.Mesh;

			// material 처리
			Shader shader = Shader.Find("Unlit/Transparent Colored");
			// Each panel gets its own Material, which Unload destroys.
			data.Material = new Material(shader);
			data.Material.mainTexture = data.CartoonCut;

			MeshRenderer meshRenderer = data.CartoonCutObject.AddComponent<MeshRenderer>();
			meshRenderer.material = data.Material;

			float scale = 1.0f;

			// 위치 시키기
			Vector3 localPosition = data.CartoonCutObject.transform.localPosition;
			// Offsets by half the texture size, so 512x256 gives (-256, 128), putting the quad's
			// center at the origin of the object's current parent space.
			localPosition.x = -data.CartoonCut.width*scale/2.0f;
			localPosition.y = data.CartoonCut.height*scale/2.0f;
			data.CartoonCutObject.transform.localPosition = localPosition;
		}

		/// <summary>
		/// Deactivates the control, destroys each entry's object and the Material and Mesh made in
		/// loadSuccess, and only drops texture references; the paging methods index CartoonList, so
		/// they throw on the emptied list until Load runs again.
		/// </summary>
		public void Unload() {
			this.gameObject.SetActive(false);

			foreach (var data in CartoonList) {
				GameObject.Destroy( data.CartoonCutObject );
				data.CartoonCutObject = null;

				if (null != data.CartoonCut) {
					data.CartoonCut = null;
				}
				if (null != data.Material) {
					GameObject.Destroy( data.Material );
					data.Material = null;
				}
				if (null != data.Mesh) {
					GameObject.Destroy( data.Mesh );
					data.Mesh = null;
				}
			}
			CartoonList.Clear();
		}

		/// <summary>
		/// Steps back one entry with wraparound: from index 0 the old entry is parked and ShowIndex
		/// -1 becomes Count - 1, e.g. 47 of 48; the title text appears only if the new entry is a
		/// title. On an empty list the first index access throws.
		/// </summary>
		public void BeforePage() {
			// Cleared first so a panel never keeps the previous entry's title.
			TextTitle.gameObject.SetActive(false);
			TextTitle.SetText(string.Empty);

			Data currData = CartoonList[ShowIndex--];
			currData.CartoonCutObject.transform.parent = WaitCartoonObject.transform;
			currData.CartoonCutObject.transform.localPosition = Vector3.zero;
			currData.CartoonCutObject.transform.localScale = Vector3.one;

			// < 밀려서 올라가고 있는데, 0번 idx가 title이면 title이 나와버림...
			if (ShowIndex < 0) {
				ShowIndex = CartoonList.Count - 1;
			}
			currData = CartoonList[ShowIndex];
			if (currData.IsTitle) {
				TextTitle.gameObject.SetActive(true);
				TextTitle.SetText(currData.TitleName);
			}

			currData.CartoonCutObject.transform.parent = ShowCartoonObject.transform;
			Vector3 currLocalPosition = currData.CartoonCutObject.transform.localPosition;
			currLocalPosition = Vector3.zero;
			currLocalPosition.z = -2.0f;
			currData.CartoonCutObject.transform.localPosition = currLocalPosition;
			currData.CartoonCutObject.transform.localScale = Vector3.one;
		}
		/// <summary>
		/// Steps forward with wraparound: from the last index, e.g. 47 of 48, ShowIndex becomes 48,
		/// which exceeds Count - 1 and resets to 0; the title text appears only if the new entry is
		/// a title.
		/// </summary>
		public void NextPage() {
			TextTitle.gameObject.SetActive(false);
			TextTitle.SetText(string.Empty);

			Data currData = CartoonList[ShowIndex++];
			currData.CartoonCutObject.transform.parent = WaitCartoonObject.transform;
			currData.CartoonCutObject.transform.localPosition = Vector3.zero;
			currData.CartoonCutObject.transform.localScale = Vector3.one;

			if (ShowIndex > CartoonList.Count-1) {
				ShowIndex = 0;
			}
			currData = CartoonList[ShowIndex];
			if (currData.IsTitle) {
				TextTitle.gameObject.SetActive(true);
				TextTitle.SetText(currData.TitleName);
			}

			currData.CartoonCutObject.transform.parent = ShowCartoonObject.transform;
			Vector3 currLocalPosition = currData.CartoonCutObject.transform.localPosition;
			currLocalPosition = Vector3.zero;
			currLocalPosition.z = -2.0f;
			currData.CartoonCutObject.transform.localPosition = currLocalPosition;
			currData.CartoonCutObject.transform.localScale = Vector3.one;
		}
	}
}
