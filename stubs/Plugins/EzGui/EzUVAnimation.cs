// Stands in for EZ GUI: UVAnimation, a running animation that steps through its frames over time.
using UnityEngine;

public class EzUVAnimation
{
    public string name;
    public int index;
    public int loopCycles;
    public float framerate = 15f;

    EzSPRITE_FRAME[] frames;
    int curFrame;
    int cyclesDone;
    float timeInFrame;

    public EzUVAnimation(EzTextureAnim source, int index)
    {
        this.index = index;
        name = source.name;
        loopCycles = source.loopCycles;
        framerate = source.framerate;
        frames = new EzSPRITE_FRAME[source.spriteFrames.Length];
        for (int i = 0; i < frames.Length; ++i)
        {
            EzCSpriteFrame frame = source.spriteFrames[i];
            if (frame == null) continue;
            frames[i].uvs = frame.uvs;
            frames[i].timeDuration = frame.timeDuration;
        }
    }

    public int GetCurrentFrameIndex()
    {
        return curFrame;
    }

    public int GetCurPosition()
    {
        return curFrame;
    }

    public EzSPRITE_FRAME GetCurrentFrame()
    {
        return frames.Length == 0 ? default(EzSPRITE_FRAME) : frames[curFrame];
    }

    public void SetCurrentFrame(int frame)
    {
        curFrame = Mathf.Clamp(frame, 0, Mathf.Max(0, frames.Length - 1));
        cyclesDone = 0;
        timeInFrame = 0f;
    }

    // Seconds for one pass through the frames.
    public float GetDuration()
    {
        float total = 0f;
        for (int i = 0; i < frames.Length; ++i)
        {
            total += FrameTime(i);
        }
        return total;
    }

    // Moves on by time; false once the last loop has ended on its last frame.
    internal bool Step(float time)
    {
        if (frames.Length == 0) return false;
        timeInFrame += time;
        while (timeInFrame >= FrameTime(curFrame))
        {
            timeInFrame -= FrameTime(curFrame);
            if (curFrame + 1 < frames.Length)
            {
                ++curFrame;
            }
            else if (loopCycles < 0 || cyclesDone < loopCycles)
            {
                ++cyclesDone;
                curFrame = 0;
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    float FrameTime(int frame)
    {
        float t = frames[frame].timeDuration;
        return t > 0f ? t : 1f / Mathf.Max(framerate, 0.001f);
    }
}
