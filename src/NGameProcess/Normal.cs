/*
 * Default world-change strategy. There is nothing to load, so Load calls back at once; Prepare
 * fades out and Enter fades back in. On entry it opens the move-complete popup after a warp from
 * the transfer screen. It also announces star-force hunting requirements from the user's world and
 * battle results.
 */
using Logic.NFeature;

using NGameObject.NObject;

namespace NGameProcess
{
	namespace NField
	{
		namespace NFunction
		{
			namespace NStrategy
			{
				namespace NWorldChange
				{
					/// 평상시
					public class Normal : IStrategy, Swift.Infra.NFlyweight.IStrategy
					{
						public Normal()
						{ }

						#region IStrategy 상속
						public string Type
						{
							get
							{
								return "Normal";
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

							NGameObject.NObject.Field field = Static.Instance.Field;

							// 캐시샵에서 반입 클릭해서 왔을 경우 팝업 오픈
							if (field.IsWarpFromTransfer)
							{
								Transfer.OpenMoveCompletePopup();
							}
							// The flag is cleared on every entry, so the popup shows only once per
							// flagged warp.
							field.IsWarpFromTransfer = false;

							// 필요 횟수가 있으면 알려줌
							if (Logic.Static.Entity.User.Property.World.Flyweight.StarForce.Count > 0)
							{
								// With 30 required and 12 hunted, both the required-count notice
								// and the falling-behind notice appear. With 30 or more hunted,
								// only the first appears.
								NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("StarForceField_Need_Count", Logic.Static.Entity.User.Property.World.Flyweight.StarForce.Count);

								// 사냥이 많이 밀림
								int nMonsterTargetQuantity = Logic.Static.Entity.User.Property.World.Flyweight.StarForce.Count;
								int nMonsterTargetHuntedQuantity = Logic.Static.Entity.User.Property.Battler.Result.StarforceCount;
								if (nMonsterTargetHuntedQuantity < nMonsterTargetQuantity)
								{
									NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("StarForceField_Difficult_To_Hunt");
								}
							}
						}
						#endregion
					}
				}
			}
		}
	}
}
