/*
 * Drives a full-screen fade overlay and a loading page, both loaded asynchronously as children of
 * the "UIMain" object. Initialize attaches a Component to that object and starts two loads,
 * counting them in pendingCount. Until both have arrived, FadeIn does nothing and FadeOut just
 * runs its executer at once. FadeOut stops running coroutines, tweens the overlay to opaque,
 * optionally shows the loading page, then runs the executer and the static onSceneHidden hook.
 * FadeIn waits for any fade-out in progress and for its load checker to return true, then hides
 * the loading page and tweens the overlay back to transparent.
 */
namespace NBase.NObject
{
	using System.Collections;
	using UIBase;

	public class Fader : ALogicObject
	{
		private class Component : ALogicObjectComponent<Fader>
		{
			void OnDestroy()
			{ }

			void Update()
			{ }
		}

		public delegate bool LoadChecker();
		public delegate void OnFinishCallback();
		public delegate void FadeoutExecuter();
		public delegate void OnSceneHidden();
		public static OnSceneHidden onSceneHidden;

		private Resource.GameObject fader;
		private Resource.GameObject loadingPage;
		private Component component;
		/// <summary>
		/// Number of the two asset loads not yet delivered to loadSuccess; Initialize raises it to
		/// 2 and each callback lowers it, so 0 means both overlay objects exist.
		/// </summary>
		private int pendingCount;

		private LoadChecker loadChecker;
		private FadeoutExecuter fadeoutExecuter;
		private OnFinishCallback onFinishCallback;
		private bool showLoadingPage;
		/// <summary>
		/// Set by FadeOut and cleared only at the end of FadeOut_Co; FadeIn_Co spins on it so a
		/// fade-in never starts over a running fade-out.
		/// </summary>
		private bool fadeoutPending;

		private NGameObject.NControl.LoadingPage loadingControl;
		public NGameObject.NControl.LoadingPage LoadingControl
		{
			get
			{
				return loadingControl;
			}
		}
	
		public Fader()
		{ }

		public void Initialize()
		{
			UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("UIMain");
			if(null == gameObject)
			{
				// With no "UIMain" object, component stays null, so every later FadeIn or FadeOut
				// takes its early-return path.
				return;
			}

			component = ALogicObjectComponent<Fader>.Combine<Fader.Component>(gameObject, this, "Fader");
			GameObject.transform.localScale = UnityEngine.Vector3.one;

			NFlyweight.Asset loadingPage = NFlyweight.Static.Instance.AssetContainer.Insert("Fx/Static/LoadingPage/LoadingPage");
			this.loadingPage = NProcess.NPerform.Resource.AsyncLoadGameObject(loadingPage, null, loadSuccess, null, false, 1000, false);
			++pendingCount;

			NFlyweight.Asset fader = NFlyweight.Static.Instance.AssetContainer.Insert("Fx/Static/LoadingPage/Fader");
			this.fader = NProcess.NPerform.Resource.AsyncLoadGameObject(fader, null, loadSuccess, null, false, 1000, false);
			++pendingCount;

			loadChecker = null;
			onFinishCallback = null;
			fadeoutExecuter = null;
			showLoadingPage = false;
			fadeoutPending = false;
		}

		private void loadSuccess(Resource.GameObject resource)
		{
			--pendingCount;

			resource.Value.transform.parent = GameObject.transform;
			resource.Value.transform.localScale = UnityEngine.Vector3.one;
			resource.Value.SetActive(false);

			// Both loads share this callback, so loadingControl comes from the first arriving
			// resource that has a LoadingPage component; if the first lacks one, the second is
			// tried.
			if(null == loadingControl)
			{
				loadingControl = resource.Value.GetComponent<NGameObject.NControl.LoadingPage>();
			}
		}

		public void FadeIn(LoadChecker loadChecker = null, OnFinishCallback onFinishCallback = null)
		{
			if(null == component || 0 < pendingCount)
			{
				return;
			}

			this.loadChecker = loadChecker;
			this.onFinishCallback = onFinishCallback;

			// Earlier coroutines are not stopped here, so a FadeOut_Co in flight finishes first
			// and FadeIn_Co waits for it through fadeoutPending.
			component.StartCoroutine(FadeIn_Co());
		}

		private IEnumerator FadeIn_Co()
		{
			while(fadeoutPending)
			{
				yield return null;
			}

			while((null != loadChecker) && (false == loadChecker()))
			{
				yield return null;
			}

			if(null != onFinishCallback)
			{
				onFinishCallback();
			}

			if(null != loadingPage.Value)
			{
				loadingPage.Value.SetActive(false);
			}

			fader.Value.SetActive(true);
			// Alpha goes from 1 to 0 over half a second; the wait below matches the tween, so the
			// overlay is deactivated only once fully transparent.
			TweenAlpha tweenAlpha = TweenAlpha.Begin(fader.Value, 0.5f, 0.0f);
			tweenAlpha.from = 1.0f;
			yield return new UnityEngine.WaitForSeconds(0.5f);
			fader.Value.SetActive(false);
		}

		public void FadeOut(FadeoutExecuter fadeoutExecuter = null, bool showLoadingPage = true)
		{
			if(null == component || 0 < pendingCount)
			{
				if(null != fadeoutExecuter)
				{
					fadeoutExecuter();
				}

				return;
			}

			this.showLoadingPage = showLoadingPage;
			this.fadeoutExecuter = fadeoutExecuter;
			// Together with StopAllCoroutines below, this drops any fade-in still waiting on its
			// checker; that fade-in's finish callback never runs.
			loadChecker = null;
			onFinishCallback = null;
			fadeoutPending = true;
			if(null != loadingPage.Value)
			{
				loadingControl.Tip.SetText(string.Empty, false);
				loadingPage.Value.SetActive(false);
			}

			component.StopAllCoroutines();
			component.StartCoroutine(FadeOut_Co());
		}

		private IEnumerator FadeOut_Co()
		{
			fader.Value.SetActive(true);
			TweenAlpha tweenAlpha = TweenAlpha.Begin(fader.Value, 0.8f, 1.0f);
			tweenAlpha.from = 0f;
			yield return new UnityEngine.WaitForSeconds(0.8f);

			if(true == showLoadingPage && null != loadingPage.Value)
			{
				loadingPage.Value.SetActive(true);
			}

			if(null != fadeoutExecuter)
			{
				fadeoutExecuter();
			}
			fadeoutExecuter = null;
			// Cleared only after the executer returns, so a waiting FadeIn_Co resumes only once
			// the executer's work is done.
			fadeoutPending = false;

			if(null != onSceneHidden)
			{
				onSceneHidden();
			}
		}
	}
}
