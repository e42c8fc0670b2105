// Stands in for EZ GUI: AutoSpriteBase, a sprite playing frame animations built from its texture animations, stepped by the animation pump.
using UnityEngine;

public class EzAutoSpriteBase : EzSpriteBase
{
    public EzTextureAnim[] textureAnimations = new EzTextureAnim[0];
    public EzUVAnimation[] animations = new EzUVAnimation[0];

    protected EzUVAnimation curAnim;

    public bool Animating
    {
        get { return animating; }
        set { if (value) PlayAnim(curAnim, 0); }
    }

    public int CurAnimIndex
    {
        get { return curAnim != null ? curAnim.index : -1; }
        set { if (value >= 0 && value < animations.Length) curAnim = animations[value]; }
    }

    // Builds the animations from the texture animations, so changed frame UVs take effect after PreStart.
    public override void Start()
    {
        if (m_started) return;
        base.Start();
        animations = new EzUVAnimation[textureAnimations.Length];
        for (int i = 0; i < textureAnimations.Length; ++i)
        {
            animations[i] = new EzUVAnimation(textureAnimations[i], i);
        }
    }

    public EzUVAnimation GetCurAnim()
    {
        return curAnim;
    }

    public EzUVAnimation GetAnim(string name)
    {
        foreach (EzUVAnimation anim in animations)
        {
            if (anim != null && anim.name == name) return anim;
        }
        return null;
    }

    public void PlayAnim(EzUVAnimation anim, int frame)
    {
        if (anim == null) return;
        if (!m_started) Start();
        curAnim = anim;
        curAnim.SetCurrentFrame(frame);
        SetUVs(curAnim.GetCurrentFrame().uvs);
        animating = true;
        EzSpriteAnimationPump.Add(this);
    }

    public void PlayAnim(int index)
    {
        if (!m_started) Start();
        if (index >= 0 && index < animations.Length) PlayAnim(animations[index], 0);
    }

    public void PlayAnim(string name)
    {
        PlayAnim(name, 0);
    }

    public void PlayAnim(string name, int frame)
    {
        if (!m_started) Start();
        PlayAnim(GetAnim(name), frame);
    }

    public void PauseAnim()
    {
        animating = false;
        EzSpriteAnimationPump.Remove(this);
    }

    public void UnpauseAnim()
    {
        if (curAnim == null) return;
        animating = true;
        EzSpriteAnimationPump.Add(this);
    }

    // Stops and goes back to the first frame.
    public void StopAnim()
    {
        PauseAnim();
        if (curAnim == null) return;
        curAnim.SetCurrentFrame(0);
        SetUVs(curAnim.GetCurrentFrame().uvs);
    }

    // Called by the pump with the time since the last step; false once the animation has ended.
    internal bool StepAnim(float time)
    {
        if (!animating || curAnim == null) return false;
        bool playing = curAnim.Step(time);
        SetUVs(curAnim.GetCurrentFrame().uvs);
        if (!playing) animating = false;
        return playing;
    }

    protected virtual void OnDestroy()
    {
        EzSpriteAnimationPump.Remove(this);
    }
}
