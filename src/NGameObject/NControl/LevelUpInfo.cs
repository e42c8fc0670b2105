/*
 * Plays the level-up effect: a sprite animation, two alpha tweens, a level text and a sound. Init
 * must run before Play, since it creates the Sound object and loads LevelupSoundAsset; it also
 * rewinds the tweens and hides every effect object. Play restarts the animation, writes the
 * player's current level into the text, shows the objects and starts the sound. Release stops the
 * sound and drops the references.
 */
using System.Collections.Generic;
using NBase.NObject;
using NBase.NObject.NFlyweight;
using UIBase;
using UIBase.NComponent;
using UnityEngine;
using UIBase.NObject;
using System;
using NLogic = Logic.Static;
using NGameProcess.NField.NFunction;

namespace NGameObject.NControl
{
    public class LevelUpInfo : MonoBehaviour
    {
        bool LevelUpEffectPlaying = false; //연출이 플레이중인지
        public CUISpriteAnimNew LevelupEffect; //이펙트 스프라이트 추가
        public TweenAlpha LevelUpTextTweenAlpha; //트윈 알파값 텍스트
        public TweenAlpha LevelUpLabelTweenAlpha; //트윈 알파값 레이블
        public CUIText TextLevelUp; //연출에 플레이중인 레벨 관련 레이블
        public string LevelupSoundPath;

        public Asset LevelupSoundAsset { get; set; }
        public NBase.NObject.Sound LevelupSound { get; set; }

        //초기화
        public void Init()
        {
            LevelUpEffectPlaying = false;

            LevelupEffect.Initialize();
            LevelUpTextTweenAlpha.ResetToBeginning();
            LevelUpLabelTweenAlpha.ResetToBeginning();

            LevelupEffect.gameObject.SetActive(false);
            LevelUpTextTweenAlpha.gameObject.SetActive(false);
            LevelUpLabelTweenAlpha.gameObject.SetActive(false);

            // The Sound is created only on the first Init and reused afterwards. It is stopped
            // either way, so a repeated Init silences a sound that is still playing.
            if (null == LevelupSound) {
                LevelupSound = NBase.NObject.Sound.Create(gameObject, "MainInterfaceLevelupSound", 1000);
            }
            LevelupSound.Stop();

            LevelupSoundAsset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(LevelupSoundPath);
        }

        public void Release()
        {
            // Init and Play both use these fields, so neither can run after Release.
            LevelupEffect = null;
            LevelUpTextTweenAlpha = null;
            LevelUpLabelTweenAlpha = null;
            TextLevelUp = null;

            if (null != LevelupSound) {
                LevelupSound.Stop();
                LevelupSound = null;
            }
        }

        //플레이
        public void Play()
        {
            LevelUpEffectPlaying = true;

            LevelupEffect.Initialize();
            // A player at level 25 gets the text "LEVEL 25".
            TextLevelUp.SetText("LEVEL " + Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value.ToString());

            LevelupEffect.gameObject.SetActive(true);
            LevelUpTextTweenAlpha.enabled = true;
            LevelUpTextTweenAlpha.gameObject.SetActive(true);
            LevelUpLabelTweenAlpha.enabled = true;
            LevelUpLabelTweenAlpha.gameObject.SetActive(true);

            // The sound gets a two-entry sequence: first an entry with no asset and 1.1f, then the
            // level-up asset loaded by Init.
            List<NBase.NObject.Sound.Continue> continues = new List<NBase.NObject.Sound.Continue>();
            continues.Add(new NBase.NObject.Sound.Continue(null, 1.1f));
            continues.Add(new NBase.NObject.Sound.Continue(LevelupSoundAsset));
            LevelupSound.Play(continues, false);
        }

    }

}
