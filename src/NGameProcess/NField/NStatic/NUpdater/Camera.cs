/*
 * Positions the field cameras. Update ticks every camera state and removes those that report
 * sleep, but only after the loop, so StateTree is not changed while it is enumerated. LateUpdate
 * works out one destination and writes it to all six cameras. That destination is either a timed
 * focus tween or the follow position with shake and boundary clamping. updatePosition moves the
 * camera only when the target leaves a dead zone, snapping to whole units and carrying the
 * fraction in TempCameraPosVal. baseUpdate derives a follow offset from the XML FollowBound
 * rectangle.
 */
using UnityEngine;
using System.Collections.Generic;

using NGameObject.NObject.NField;
using ClientLogic.NXml;

namespace NGameProcess.NField.NStatic.NUpdater
{
	internal static class Camera
	{
	// Method.
		private static void baseUpdate()
		{
			var camera = NGameObject.NObject.Static.Instance.Field.Camera;

			Vector2 baseOffset = camera.BaseOffset;

			NGameObject.NObject.NField.Agent target = camera.LookTarget;
			if(target == null || target.LogicObject == null) return;
			
			// 가져오기.
			ClientLogic.NXml.Camera xmlCamera = ClientLogic.NXml.XmlData.Camera;
			
			// 타겟 방위각 구하기.
			float xDistance = camera.Position.x - target.transform.position.x;
			// The camera offset is taken out, so the bound test below measures only the target's
			// own vertical drift.
			float yDistance = (camera.Position.y - target.transform.position.y) - camera.CameraOffset.y;
			
			// 밀착 유지될 때, 점프됐을 때(카메라 좌표와 무관하게 움직인다) 초기 설정.
			bool closeFollow = (target.ActionNew.BaseType.Equals((byte)Logic.Static.Enum.Action.EBase.BackStep) || target.ActionNew.BaseType.Equals((byte)Logic.Static.Enum.Action.EBase.Rolling) || target.ActionNew.BaseType.Equals((byte)Logic.Static.Enum.Action.EBase.ComboStep));
			bool jump		   = (target.ActionNew.JumpType.Equals((byte)Logic.Static.Enum.Action.EJump.DoubleUp) || target.ActionNew.JumpType.Equals((byte)Logic.Static.Enum.Action.EJump.DoubleDown));
			
			if(closeFollow && !jump)
			{
				// 오프셋 복귀.
				baseOffset = camera.CameraOffset;
				camera.BaseOffset = baseOffset;
				
				// 오프셋 미보정 플래그.
				camera.RevisionOffset = true;
			}
			else
			{
				// 루트가 멀 때.
				if(xDistance > xmlCamera.FollowBound.xMax)			baseOffset.x = xmlCamera.FollowBound.xMax;
				else if(xDistance < xmlCamera.FollowBound.xMin)		baseOffset.x = xmlCamera.FollowBound.xMin;
				else												baseOffset.x = xDistance;

				// The y band always contains zero. With FollowBound.y 2 and height 5 the band is
				// -3..2, so a -yDistance of 4 clamps baseOffset.y to -2.
				float yOffsetAreaMax = Mathf.Max(0, xmlCamera.FollowBound.y);
				float yOffsetAreaMin = Mathf.Min(0, xmlCamera.FollowBound.y - xmlCamera.FollowBound.height);

				if(-yDistance > yOffsetAreaMax)
				{
					baseOffset.y = -yOffsetAreaMax;
				}
				else if(-yDistance < yOffsetAreaMin)
				{
					baseOffset.y = -yOffsetAreaMin;	
				}
				else
				{
					baseOffset.y = yDistance;
				}
				
				baseOffset.y += camera.CameraOffset.y;
				camera.BaseOffset = baseOffset;
				
				// 오프셋 최신화.
				Vector2 offset = camera.Offset;
				offset.x = baseOffset.x;
				offset.y = baseOffset.y;
				// On the follow path, Offset jumps straight to BaseOffset, so the easing below
				// only has work to do after a close-follow switch.
				camera.Offset = offset;
			}

			// 오프셋 보정.
			if(camera.RevisionOffset)
			{
				camera.Offset = Vector2.Lerp(camera.Offset, camera.BaseOffset, xmlCamera.OffsetLerpInterpolate);
				// Easing stops once Offset equals BaseOffset.
				if(camera.Offset.Equals(camera.BaseOffset)) camera.RevisionOffset = false;
			}
			
			// 결과.
			Vector2 result = (Vector2)target.transform.position + camera.Offset;
			camera.Position = result;
		}

		public static void Update()
		{
			var sleepStates = new List<NGameObject.NObject.NField.Camera.IState>();
			var enumerator = NGameObject.NObject.Static.Instance.Field.Camera.StateTree.GetEnumerator();
			while(enumerator.MoveNext())
			{
				var state = enumerator.Current;

				bool sleep;
				state.Value.Update(out sleep);
				// Sleeping states are collected here and removed in the next loop, after this
				// enumeration has finished.
				if(sleep) sleepStates.Add(state.Value);
			}
			var f = sleepStates.GetEnumerator();
			while(f.MoveNext())
			{
				var state = f.Current;
				state.Finish();
				// States are keyed by their Sort value, and Finish runs before the entry is
				// dropped.
				NGameObject.NObject.Static.Instance.Field.Camera.StateTree.Remove(state.Sort);
			}
		}

		// update position.
		private static void updatePosition(NGameObject.NObject.NField.Camera camera, NGameObject.NObject.NField.Agent agent, ref Vector3 destPosition)
		{
			ClientLogic.NXml.Camera xmlCamera = ClientLogic.NXml.XmlData.Camera;

			destPosition	= agent.gameObject.transform.position;
			destPosition.x += camera.CameraOffset.x;
			destPosition.y += camera.CameraOffset.y;
			destPosition.z	= -200.0f;

			if(camera.ResetCamera)
			{
				// 카메라 설정 플래그.
				camera.ResetCamera = false;
				
				// A reset places the camera on the target at once, with no interpolation.
				camera.GameCamera.transform.position = destPosition;
			}
			// 보간.
			else
			{
				// If the camera and the target already round to the same whole units, destPosition
				// stays the exact target point, and LateUpdate places the camera there.
				if(Mathf.Round(camera.GameCamera.transform.position.x) == Mathf.Round(destPosition.x)
				  && Mathf.Round(camera.GameCamera.transform.position.y) == Mathf.Round(destPosition.y))
				{
					return;
				}

				float xDistance = destPosition.x - camera.GameCamera.transform.position.x;
				float yDistance = destPosition.y - camera.GameCamera.transform.position.y;
				// defaultPos is one interpolation step from the camera position, plus the carried
				// fraction, toward the target.
				Vector2 defaultPos = Vector2.Lerp(camera.GameCamera.transform.position + new Vector3(camera.TempCameraPosVal.x, camera.TempCameraPosVal.y, 0), destPosition, xmlCamera.LerpInterpolate);

				if(true)
				{
					// Outside the dead zone the camera trails at the bound distance. With
					// FollowBoundLeft -3 and the target 5 units left, destPosition.x becomes
					// target.x + 3, which moves the camera 2 units.
					if(xDistance < xmlCamera.FollowBoundLeft)
					{
						destPosition.x -= xmlCamera.FollowBoundLeft;
					}
					else if(xDistance > xmlCamera.FollowBoundRight)
					{
						destPosition.x -= xmlCamera.FollowBoundRight;
					}
					else
					{
						// Inside the dead zone the camera moves horizontally only for BaseType 1
						// or 6; otherwise it keeps its x.
						if(agent.ActionNew.BaseType == 1||
						   agent.ActionNew.BaseType == 6 )
						{
							// Within 0.5 of defaultPos the camera holds and the fraction resets.
							// Otherwise, with defaultPos.x at 10.3, moving right gives 11 and
							// stores 0.3, while moving left gives 10 and stores -0.3.
							if(0.5f > Mathf.Abs(destPosition.x - defaultPos.x))
							{
								camera.TempCameraPosVal = new Vector2(0, camera.TempCameraPosVal.y);
								destPosition.x = camera.GameCamera.transform.position.x;
							}
							else
							{
								if(defaultPos.x < destPosition.x)
								{
									camera.TempCameraPosVal = new Vector2(defaultPos.x % 1, camera.TempCameraPosVal.y);
									destPosition.x = (int)(defaultPos.x + (defaultPos.x % 1 == 0 ? 0 : 1 - (defaultPos.x % 1)));
								}
								else
								{
									camera.TempCameraPosVal = new Vector2(-(defaultPos.x % 1), camera.TempCameraPosVal.y);
									destPosition.x = (int)(defaultPos.x / 1);
								}
							}
						}
						else
						{
							destPosition.x = camera.GameCamera.transform.position.x;
						}
					}
				}
				
				
				if(true)
				{
					if(yDistance < xmlCamera.FollowBoundBottom)
					{
						destPosition.y -= xmlCamera.FollowBoundBottom;
					}
					else if(yDistance > xmlCamera.FollowBoundTop)
					{
						destPosition.y -= xmlCamera.FollowBoundTop;
					}
					else
					{
						// Vertically the same snapping applies, but while the agent is jumping the
						// camera keeps its y.
						if(agent.ActionNew.IsJumping==false)
						{	
							if(0.5f > Mathf.Abs(destPosition.y - defaultPos.y))
							{
								camera.TempCameraPosVal = new Vector2(camera.TempCameraPosVal.x, 0);
								destPosition.y = camera.GameCamera.transform.position.y;
							}
							else
							{
								if(defaultPos.y < destPosition.y)
								{
									camera.TempCameraPosVal = new Vector2(camera.TempCameraPosVal.x, defaultPos.y % 1);
									destPosition.y = (int)(defaultPos.y + (defaultPos.y % 1 == 0 ? 0 : 1 - (defaultPos.y % 1)));
								}
								else
								{
									camera.TempCameraPosVal = new Vector2(camera.TempCameraPosVal.x, -(defaultPos.y % 1));
									destPosition.y = (int)(defaultPos.y / 1);
								}
							}
						}
						else
						{
							destPosition.y = camera.GameCamera.transform.position.y;
						}
					}
				}
			}
		}

		public static void LateUpdate()
		{
			var camera = NGameObject.NObject.Static.Instance.Field.Camera;

			NGameObject.NObject.NField.Agent target = camera.LookTarget;
			if(target == null || target.LogicObject == null) return;

			Vector3 destPosition = camera.GameCamera.transform.position;

			// A focus overrides following and moves linearly from fromPosition to toPosition over
			// focusTimeLength. For example, 0.25 s into a 1 s focus puts it a quarter of the way.
			var focus = camera.GetFocus();
			if(focus != null)
			{
				focus.timeAccum += Time.deltaTime;
				if(focus.timeAccum >= focus.focusTimeLength)
				{
					destPosition = focus.toPosition;
					// Without finishToClose, the focus stays set and each frame keeps returning
					// toPosition.
					if(focus.finishToClose)
						camera.ClearFocusData();
				}
				else
				{
					float tweencount = focus.timeAccum / focus.focusTimeLength;
					float xdistance = (focus.toPosition.x - focus.fromPosition.x);
					float ydiff = (focus.toPosition.y - focus.fromPosition.y);

					destPosition.x = focus.fromPosition.x + xdistance * tweencount;
					destPosition.y = focus.fromPosition.y + ydiff * tweencount;
				}
			}
			else
			{
				updatePosition(camera, target, ref destPosition);

				if(camera.Shake.Shaking)
				{
					// Shake adds a new random offset each frame until EndTime passes, then
					// switches itself off.
					if(camera.Shake.EndTime >= Swift.Infra.Clock.Static.ServerTime.LocalTime())
					{
						float fMoveX = (float)Random.Range(camera.Shake.LeftMove * -1f, camera.Shake.RightMove);
						float fMoveY = (float)Random.Range(camera.Shake.TopMove, camera.Shake.BottomMove * -1f);
						destPosition.x += fMoveX;
						destPosition.y += fMoveY;
					}
					else
					{
						camera.Shake.Shaking = false;
					}
				}
		
				// 스크롤 기능 추가
				NGameProcess.NField.NFunction.Camera.CalcBoundary(camera.GameCamera.orthographicSize, camera.PixelWidth, camera.PixelHeight, ref destPosition);
			}

			// All six cameras receive the same position, so they stay aligned.
			camera.GameCamera.transform.position          	= destPosition;
			camera.WorldCamera.transform.position         	= destPosition;
			camera.WorldForwardCamera.transform.position  	= destPosition;
			camera.HudCamera.transform.position           	= destPosition;
			camera.EffectCamera.transform.position        	= destPosition;
			camera.EffectBackwardCamera.transform.position 	= destPosition;
		}
	};
}
