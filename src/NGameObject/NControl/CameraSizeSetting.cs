namespace NGameObject.NControl
{
	#region Imported Namespace

	using System;

	//  ClientLogic
	using ClientLogic;
	using NXml = ClientLogic.NXml;
	using ClientLogic.Table.NFlyweight.NLanguage;

	//  Common
	using Common;

	//  NBase
	using NBase.NFileCache;
	using NBase.NFileCache.NFeature;
	using NBase.NFileCache.NFunction;

	//  NGameObject
	using NGameObject.NObject;
	using Static = NGameObject.NObject.Static;

	//  NHandler
	using NHandler;

	//  Swift

	//  UIBase
	using UIBase;
	using UIBase.NComponent;

	//  UnityEngine
	using UnityEngine;

	#endregion
	/// <summary>
	/// 게임 카메라 사이즈 세팅 페이지
	/// </summary>
	public class CameraSizeSetting : IControl
	{

		#region Field

		// Scrollbar
		public UISlider GameCameraRevisionSetSlider;

		//자석 기능 Saperator
		public UISprite[] RecommendPointOn = new UISprite[9];
		public UISprite[] RecommendPointOff = new UISprite[9];

		//자석 기능 Temp 변수
		int recommendPointCount = 0;							//추천 포인트 갯수
		float tmpSliderValue = 0f;                              //slider의 값이 변경되었는지 확인하는 변수
		public float tmpDefault_Option_2 = 0;

		// 자석 기능 Temp Member
		//Slider UI
		int sliderWidth;    //해상도당 Slider의 길이값의 편차가 iPad, iPhone 모두 달라진다.
		private int[] RecommendPoinSize = new int[9];
		//자석기능 Slider Size
		private int magneticMoveGap = 10;

		// 버튼
		public CUIButton CloseButton;
		public CUIButton OKButton;
		public CUIButton CancelButton;

		#endregion


		#region Value Method

		/// <summary>
		/// 열기
		/// </summary>
		public void Open()
		{
			//슬라이더 컨트롤 부분
			Table tableCamera = Config.SearchAndCreateTable("Option", "Root");
			float min_Option_2 = float.Parse(Config.GetCell(tableCamera, "Default_Option_2"));
			this.tmpDefault_Option_2 = min_Option_2;

			// Maps the saved size linearly onto 0..1; a saved value below CameraSize.Min or above
			// Max gives a slider value outside that range.
			GameCameraRevisionSetSlider.value = (min_Option_2 - NXml.CameraSize.Min) / (NXml.CameraSize.Max - NXml.CameraSize.Min);
			// Recording the initial value keeps LateUpdate from resizing the camera before the
			// user drags.
			tmpSliderValue = GameCameraRevisionSetSlider.value;

			//카메라 Slider의 Value가 변경되었을 경우 Event 발생.
			GameCameraRevisionSetSlider.gameObject.GetComponent<UISlider>().onDragFinished = this.OnDragFinished;

			//Slider UI의 해상도당 Size
			sliderWidth = GameCameraRevisionSetSlider.gameObject.GetComponent<UISlider>().backgroundWidget.width - 16;

			//자석기능 초기화 함수
			RecommendPointPosition();

			InputBlocker.Instance.Disable();
		}

		//override
		public override void SetBackButton()
		{
			StackBackButton.Push(CloseButton);
		}

		/// <summary>
		/// 카메라 사이즈 슬라이드 이동
		/// </summary>
		public void LateUpdate()
		{
			Field field = Static.Instance.Field;   //Widget에서 OnDrag사용시 Exception 발생

			//Drag시 Camera OrthographicSize 변경함.
			if (tmpSliderValue != GameCameraRevisionSetSlider.value)
			{
				int orthographicSize = (int)(GameCameraRevisionSetSlider.value * (NXml.CameraSize.Max - NXml.CameraSize.Min) + NXml.CameraSize.Min);
				tmpSliderValue = GameCameraRevisionSetSlider.value;
				Static.Instance.Field.Camera.ChangeCameraSize(orthographicSize);

				RecommendPointSetActive(orthographicSize);
			}
		}

		/// <summary>
		/// 카메라 사이즈 조절 후 자석기능 적용 및 확정
		/// </summary>
		public void OnDragFinished()
		{
			//카메라 사이즈가 UI Drag 상태에서 변경되면 ortho 계산시 잘못된 값이 들어감.
			NGameObject.NObject.Field field = Static.Instance.Field; // field가 null 인채로 둘수 없으니 일단 호출

			float ortho = (int)(GameCameraRevisionSetSlider.value * (NXml.CameraSize.Max - NXml.CameraSize.Min) + NXml.CameraSize.Min);
			float temp = SingletonMonoBehaviour<Main>.Instance.ScreenHeight;
			float count = 0f;

			//자석기능 적용
			while (temp >= NXml.CameraSize.Min)
			{
				// Snapping only happens within 10 units, so a size between candidates is kept as
				// dragged.
				if (Mathf.Abs(ortho - temp) < magneticMoveGap)
				{
					ortho = temp;
					break;
				}
				count += 2;
				temp = SingletonMonoBehaviour<Main>.Instance.ScreenHeight / count;
			}

			//카메라 OrthogonalSize Setting.
			GameCameraRevisionSetSlider.value = (ortho - NXml.CameraSize.Min) / (NXml.CameraSize.Max - NXml.CameraSize.Min);

			//카메라 Size 값 저장
			Table Camerasize = Config.SearchAndCreateTable("Option", "Root");
			// The stored option is an integer, so any fractional part from the snap target is
			// dropped here.
			var intValue = (int)ortho;
			Config.SetCell(Camerasize, "Default_Option_2", new Cell("Value", intValue.ToString()));
			// The option is written to disk on every drag end, not only on OK.
			Saver.Save(true);
		}

		/// <summary>
		/// 추천 포인트 셋팅
		/// </summary>
		private void RecommendPointPosition()
		{
			//추천화면 사이즈 초기화
			if (RecommendPointOn != null && RecommendPointOff != null)
			{
				var currentSize = SingletonMonoBehaviour<Main>.Instance.ScreenHeight;
				int count = 0;
				// Point positions are centred on the slider, so offsets start at minus half its
				// width.
				int plusValue = -(sliderWidth / 2);
				this.recommendPointCount = 0;

				// All nine markers are hidden first so points from an earlier open do not stay
				// visible.
				for (int i = 0; i < 9; i++)
				{
					RecommendPoinSize[i] = 0;

					if (RecommendPointOn[i] != null)
					{
						RecommendPointOn[i].gameObject.SetActive(false);
					}

					if (RecommendPointOff[i] != null)
					{
						RecommendPointOff[i].gameObject.SetActive(false);
					}
				}

				//위치 잡기전 초기화
				while (currentSize >= NXml.CameraSize.Min)
				{
					//추천 화면일 경우
					if (currentSize >= NXml.CameraSize.Min && currentSize <= NXml.CameraSize.Max)
					{
						int movePointV = 0;

						RecommendPointOn[this.recommendPointCount].gameObject.SetActive(true);
						RecommendPointOff[this.recommendPointCount].gameObject.SetActive(true);
						// Larger sizes sit nearer the left end: the offset is measured from the
						// right end of the track.
						movePointV = sliderWidth - ((currentSize - NXml.CameraSize.Min) * sliderWidth / (NXml.CameraSize.Max - NXml.CameraSize.Min));

						RecommendPoinSize[this.recommendPointCount] = currentSize;
						RecommendPointOn[this.recommendPointCount].gameObject.transform.localPosition = new Vector3(plusValue + movePointV, 0, 0);
						RecommendPointOff[this.recommendPointCount].gameObject.transform.localPosition = new Vector3(plusValue + movePointV, 0, 0);

						this.recommendPointCount++;
					}

					//추천화면 맥스 갯수가 초과됬을 때
					if (this.recommendPointCount >= 9)
					{
						break;
					}

					//다음 추천화면 위치 계산
					count += 2;
					// Integer division, so each candidate is ScreenHeight divided by an even
					// count, rounded down.
					currentSize = SingletonMonoBehaviour<Main>.Instance.ScreenHeight / count;
				}

				//추천화면 포인트의 Active값 결정하는 과정
				RecommendPointSetActive((int)(GameCameraRevisionSetSlider.value * (NXml.CameraSize.Max - NXml.CameraSize.Min) + NXml.CameraSize.Min));
			}
		}

		/// <summary>
		/// 추천포인트 활성값 Setting
		/// </summary>
		/// <param name="currentSzie"></param>
		private void RecommendPointSetActive(int currentSzie)
		{
			for (int i = 0; i < this.recommendPointCount; i++)
			{
				// Markers for sizes above the current camera size show the On sprite; those at or
				// below show the Off sprite.
				if (RecommendPoinSize[i] > currentSzie)
				{
					RecommendPointOn[i].gameObject.SetActive(true);
					RecommendPointOff[i].gameObject.SetActive(false);
				}
				else
				{
					RecommendPointOn[i].gameObject.SetActive(false);
					RecommendPointOff[i].gameObject.SetActive(true);
				}
			}
		}
		#endregion
	}
}
