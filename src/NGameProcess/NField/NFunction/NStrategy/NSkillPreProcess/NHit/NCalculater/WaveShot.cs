/*
 * Fires a wave-shaped curved bullet from a skill's attacker toward each position in the target and
 * schedules the results that follow it. Execute reads the WaveShot parameters from the command
 * flyweight. For each position it works out start and end points, swapping them when the shot
 * returns, caps travel along the firing axis at MaxHeight, and derives the flight time from path
 * length and Speed. It starts the bullet through EffectNew.CurvedBulletLoad, then registers
 * through SkillPreProcess an end result at landing time and a wave result after
 * WaveDelayTimeLength, using the curved form for returning shots.
 */
using System;
using System.Linq;

using UnityEngine;

using Swift.Infra.NFlyweight;

using Logic.NFeature.NResult;
using Logic.NTable.NFlyweight.NBattle.NResult;

using NGameObject.NObject;
using NGameObject.NObject.NField.NSkillPreProcessor;

using NGameProcess;
using NGameProcess.NField;
using NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater
{
    /// <summary>
    /// Holds no state; everything Execute needs comes from its arguments and shared singletons, so
    /// one instance can serve any number of calls.
    /// </summary>
    public class WaveShot : ICalculater, IStrategy
    {

        #region Methods

        public WaveShot()
        {
        }

        #endregion

        #region Properties

        public string Type
        {
            get
            {
                return "WaveShot";
            }
        }

        #endregion

        #region ICalculator

        /// <summary>
        /// tick is the base time for every result scheduled below. result supplies the attacker,
        /// target positions and contacts, and flyweight supplies the WaveShot tuning values.
        /// </summary>
        public void Execute(
            ulong tick,
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command flyweight
        )
        {
            var calculate = flyweight.calculate.WaveShot;

            // Effect is an index into the effect table; the entry found is handed unchanged to
            // CurvedBulletLoad.
            var effect = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(calculate.Effect);

            var agent = result.attacker.Pair as NGameObject.NObject.NField.Agent;

            //  Index とっとかないと別ターゲットの表示ができないため
            uint Index = NGameObject.NObject.Static.Instance.Field.AllocateMarker();

            foreach (var position in result.target.PositionList)
            {
                Vector3 targetPosition = new Vector3((float)position.X, (float)position.Y);

                //   撃つ地点
                Vector3 attackerPosition = result.target.AttackerPosition;

                bool attackerDirection = result.target.AttackerDirection;

                // direction turns the facing flag into a sign, +1 for true and -1 for false. It is
                // only used to mirror BulletOffsetX in the non-returning branch.
                int direction = 1;

                if (attackerDirection == false)
                {
                    direction = -1;
                }

                //  帰ってくる武器の場合
                if (calculate.Return == true)
                {
                    // A returning shot flies back, so it faces the opposite way and starts from
                    // the target point.
                    attackerDirection = !attackerDirection;

                    attackerPosition = targetPosition;

                    //  帰ってくる場合始めは攻撃者の場所を （最初に撃つ場所 -> 攻撃対象 -> 始点 の順にする）
                    targetPosition = result.target.AttackerPosition;
                    
                    // With at least one contact, the first contact's agent moves the end point
                    // onto its current x when firing vertically, or its current y when firing
                    // horizontally.
                    if (0 < result.ContactList.Count)
                    {
                        var contact = result.ContactList.ElementAt(0);

                        NGameObject.NObject.NField.Agent targetAgent = contact.agent.Pair as NGameObject.NObject.NField.Agent;

                        //   縦か横かで撃つ位置を調整
                        if (result.target.Vertical.use == true)
                        {
                            targetPosition.x = targetAgent.transform.position.x;
                        }
                        else
                        {
                            targetPosition.y = targetAgent.transform.position.y;
                        }
                    }
                }
                else
                {
                    //  オフセット調整
                    attackerPosition.x += (calculate.BulletOffsetX * direction);
                    // Example: BulletOffsetX 2 while facing left (direction -1) moves the start 2
                    // units left; BulletOffsetY is applied the same way regardless of facing.
                    attackerPosition.y += calculate.BulletOffsetY;
                }

                // Distances are absolute, so which side the target lies on is read later by
                // comparing the two points directly.
                float deltaX = Mathf.Abs(targetPosition.x - attackerPosition.x);
                float deltaY = Mathf.Abs(targetPosition.y - attackerPosition.y);

                //  横から撃ち出す場合　MaxHeight はつまり横　（縦が使われてたら縦の値多かったら横の値まで直す）
                if (result.target.Vertical.use == true)
                {
                    // Vertical firing caps the horizontal distance, and horizontal firing caps the
                    // vertical one.
                    if (deltaX > calculate.MaxHeight)
                    {
                        // Example: start x 0, target x 10, MaxHeight 6 gives wrap 4 and deltaX 6.
                        // The target x is pulled back to 6, so deltaX again equals the real gap
                        // between the points.
                        float wrap = (deltaX - calculate.MaxHeight);

                        deltaX = calculate.MaxHeight;

                        if (targetPosition.x < attackerPosition.x)
                        {
                            targetPosition.x = targetPosition.x + wrap;
                        }
                        else
                        {
                            targetPosition.x = targetPosition.x - wrap;
                        }
                    }
                }
                else
                {
                    // Same cap on the y axis, with the target y moved toward the start by the
                    // excess.
                    if (deltaY > calculate.MaxHeight)
                    {
                        float wrap = (deltaY - calculate.MaxHeight);

                        deltaY = calculate.MaxHeight;

                        if (targetPosition.y < attackerPosition.y)
                        {
                            targetPosition.y = targetPosition.y + wrap;
                        }
                        else
                        {
                            targetPosition.y = targetPosition.y - wrap;
                        }
                    }
                }

                // This is the straight-line distance between start and end, not the length of the
                // drawn curve.
                float mLength = Mathf.Sqrt(deltaX * deltaX + deltaY * deltaY);

                // Flight time is length × 1000 / Speed, truncated to an integer; length 10 at
                // Speed 5 gives 2000. It sets both the bullet's duration and when EndResult fires.
                uint ElapsedTime = (uint)((mLength * 1000) / calculate.Speed);

                // WaveResult must hold at least one command, since ElementAt(0) throws on an empty
                // list. heightSize is that command's selection rect height, UpHeight plus
                // DownHeight.
                var waveResult = calculate.WaveResult.CommandList.ElementAt(0);

                int heightSize = waveResult.select.origin.Rect.UpHeight + waveResult.select.origin.Rect.DownHeight;

                #region

                // nextWaveTarget describes the follow-up hit: it starts where this bullet starts
                // and aims at the possibly capped end point.
                Logic.NFeature.NResult.Target nextWaveTarget;

                {
                    nextWaveTarget = new Logic.NFeature.NResult.Target();

                    if (calculate.Return == true)
                    {
                        // A returning shot flips the up flag relative to the incoming target;
                        // otherwise the flag is copied as is.
                        nextWaveTarget.Vertical = new Logic.NFeature.NResult.Target.TVertical(result.target.Vertical.use, !result.target.Vertical.up);
                    }
                    else
                    {
                        nextWaveTarget.Vertical = new Logic.NFeature.NResult.Target.TVertical(result.target.Vertical.use, result.target.Vertical.up);
                    }

                    {
                        // The start is afterwards lowered by heightSize / 2 using integer
                        // division; UpHeight 3 plus DownHeight 4 gives 7, a drop of 3.
                        nextWaveTarget.AttackerPosition = attackerPosition;
                        nextWaveTarget.AttackerDirection = attackerDirection;

                        //  のこぎりな武器のために、発射位置をずらして調整する。
                        nextWaveTarget.AttackerPosition.y -= (heightSize / 2);
                    }

                    nextWaveTarget.PositionList.Add(new Logic.NFeature.NResult.Target.Position(targetPosition.x, targetPosition.y));
                }

                #endregion

                // Starts the visible bullet now; the Index allocated before the loop is shared by
                // every bullet of this call.
                EffectNew.CurvedBulletLoad(
                    tick,
                    effect,
                    agent,
                    attackerPosition, //始点
                    targetPosition,  //　カーブの中継地点　と　終点
                    ElapsedTime,
                    Index,
                    attackerDirection,
                    result.target.Vertical.use,
                    calculate.Return
                );

                //  終了時の処理登録
                if (calculate.EndResult != null)
                {
                    // EndResult is optional and fires when the bullet lands, at tick plus the
                    // flight time, against nextWaveTarget.
                    SkillPreProcess.RegistResult(
                        tick + ElapsedTime,
                        calculate.EndResult,
                        nextWaveTarget
                    );
                }

                // 通常なら波を登録する
                if (calculate.Return == false)
                {
                    // The wave follows a fixed WaveDelayTimeLength that does not depend on flight
                    // time, so it can come before or after the bullet lands.
                    SkillPreProcess.RegistResult(
                        tick + (ulong)(calculate.WaveDelayTimeLength),
                        calculate.WaveResult,
                        nextWaveTarget
                    );

                    // Moves on to the next entry in PositionList.
                    continue;
                }
                // 戻り攻撃の場合
                else
                {
                    #region

                    // A returning shot's wave gets its own target with no positions added. It
                    // starts at the return's starting point with the up flag flipped.
                    Logic.NFeature.NResult.Target nextWaveTarget2;

                    {
                        nextWaveTarget2 = new Logic.NFeature.NResult.Target();

                        nextWaveTarget2.Vertical = new Logic.NFeature.NResult.Target.TVertical(result.target.Vertical.use, !result.target.Vertical.up);

                        {
                            nextWaveTarget2.AttackerPosition = attackerPosition;
                            nextWaveTarget2.AttackerDirection = attackerDirection;
                        }
                    }

                    #endregion

                    // diffSize and wrap are handed to RegistCurvedResult; wrap stays true for
                    // vertical firing and is set only in the horizontal branch.
                    int diffSize = 0;
                    bool wrap = true;

                    //  縦と横であつかいかえる
                    if (nextWaveTarget2.Vertical.use == true)
                    {
                        //  --------------- 縦に発射 -------------------

                        //   向きを正す
                        if (targetPosition.x > attackerPosition.x)
                        {
                            // Shifting by deltaX moves the start onto the end point's x and turns
                            // the facing toward it. Example: start x 10 and end x 0 give deltaX
                            // 10, a new x of 0 and facing false.
                            nextWaveTarget2.AttackerPosition.x = nextWaveTarget2.AttackerPosition.x + deltaX;

                            nextWaveTarget2.AttackerDirection = true;
                        }
                        else
                        {
                            nextWaveTarget2.AttackerPosition.x = nextWaveTarget2.AttackerPosition.x - deltaX;

                            nextWaveTarget2.AttackerDirection = false;
                        }

                        // diffSize is how far the distance exceeds the wave's height, never
                        // negative, with deltaX truncated first. deltaX 10 with heightSize 7 gives
                        // 3; anything up to 7 gives 0.
                        diffSize = Math.Max(0, ((int)deltaX - heightSize));
                    }
                    else
                    {
                        //  --------------- 横に発射 -------------------

                        if (targetPosition.y > attackerPosition.y)
                        {
                            // Same shift on the y axis; wrap records whether the end point lies
                            // above (true) or below the start.
                            nextWaveTarget2.AttackerPosition.y = nextWaveTarget2.AttackerPosition.y + deltaY;

                            wrap = true;
                        }
                        else
                        {
                            nextWaveTarget2.AttackerPosition.y = nextWaveTarget2.AttackerPosition.y - deltaY;

                            wrap = false;
                        }

                        diffSize = Math.Max(0, ((int)deltaY - heightSize));
                    }

                    // Scheduled after WaveDelayTimeLength like the normal wave, but through the
                    // curved path carrying diffSize and wrap.
                    SkillPreProcess.RegistCurvedResult(
                        tick + (ulong)(calculate.WaveDelayTimeLength),
                        calculate.WaveResult,
                        nextWaveTarget2,
                        diffSize,
                        wrap
                    );
                }
            }
        }

        #endregion
    }
}
