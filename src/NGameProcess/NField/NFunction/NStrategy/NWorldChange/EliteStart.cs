/*
 * World-change strategy for the elite dungeon start. Loading needs nothing, so the callback fires
 * at once; Prepare fades out. Enter fades back in, waits one second of real time, then plays elite
 * effect animation 0. The wait runs on a throwaway GameObject carrying TempTimer, parented under
 * the game entity and destroyed once it fires.
 */
using NGameObject.NObject;
using UnityEngine;
using Swift.Infra;

namespace NGameProcess.NField.NFunction.NStrategy.NWorldChange
{
	/// 엘리트 던전 시작 연출
	public class EliteStart : IStrategy, Swift.Infra.NFlyweight.IStrategy
	{
		public EliteStart()
		{ }

		#region IStrategy 상속
		public string Type
		{
			get
			{
				return "EliteStart";
			}
		}

		public void Load(LoadComplete.Callback callback)
		{
			callback();
		}

		public void Prepare()
		{
			NGameObject.NObject.Static.Instance.Field.FadeEvent.FadeOut();
			NBase.NObject.Static.Instance.Fader.FadeOut(null, true);
		}

		public void Enter()
		{
			NGameObject.NObject.Static.Instance.Field.FadeEvent.FadeIn();
			NBase.NObject.Static.Instance.Fader.FadeIn();

			// 연출 1초 대기 후 출발
			GameObject timer	= new GameObject("TimerObject");
			timer.transform.parent		= NGameObject.NObject.Static.Instance.Field.Window.Form.GameEntity.GameObject.transform;

			// StartTimer must follow AddComponent before the first Update. With the default zero
			// length, Update would otherwise fire an unset callback on its first frame.
			EliteStart.TempTimer tempTimer = timer.AddComponent<EliteStart.TempTimer>();
			tempTimer.StartTimer(TimeEndCallback, 1f);
		}

		public class TempTimer : MonoBehaviour
		{
			public delegate void	CallbackTimeEnd();

			private CallbackTimeEnd endCallback = null;

			private float startTime = 0f;
			private float timeLength = 0f;

			public TempTimer() { }

			public void		StartTimer(CallbackTimeEnd endCallback, float timeLength)
			{
				this.endCallback	= endCallback;

				// Set start time
				startTime		= Time.realtimeSinceStartup;
				this.timeLength	= timeLength;
			}

			private void Update()
			{
				// realtimeSinceStartup is unaffected by Time.timeScale, so the wait ends even
				// while the game is paused or slowed.
				float time = Time.realtimeSinceStartup - startTime;

				if (time >= timeLength)
				{
					endCallback();
					// Destroying the host object right after the call makes the callback fire once
					// and removes the timer.
					Destroy(this.gameObject);
				}
			}
		}
		#endregion

		public void	TimeEndCallback()
		{
			NGameProcess.NField.NFunction.NEliteDungeon.EliteEffect.PlayAnim(0);
		}
	}
}
