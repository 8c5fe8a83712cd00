// Stand-in for the sprite batching script's Sprite, written from its callers in src/: one quad
// of a LinkedSpriteManager, with its size, UVs, draw layer and animations.
using System.Collections.Generic;
using UnityEngine;

public class Sprite
{
    public GameObject client;
    public float width;
    public float height;
    public Vector2 lowerLeftUV;
    public Vector2 uvDimensions;
    public int drawLayer;

    readonly List<UVAnimation> animations = new List<UVAnimation>();
    UVAnimation playing;
    float playTime;

    public void SetSizeXY(float width, float height)
    {
        this.width = width;
        this.height = height;
    }

    public void SetDrawLayer(int layer)
    {
        drawLayer = layer;
    }

    public void AddAnimation(UVAnimation animation)
    {
        animations.Add(animation);
    }

    /// <summary>Starts the named animation at its first frame.</summary>
    public void PlayAnim(string name)
    {
        playing = animations.Find(a => a.name == name);
        playTime = 0;
        if (playing != null && playing.frames.Length > 0)
        {
            lowerLeftUV = playing.frames[0];
        }
    }

    /// <summary>Shows the frame the playing animation has reached at its frame rate. Looping
    /// with loopCycles -1, else it repeats loopCycles more times and stops on its last frame.</summary>
    internal void StepAnimation(float deltaTime)
    {
        if (playing == null || playing.frames.Length == 0)
        {
            return;
        }
        playTime += deltaTime;
        int count = playing.frames.Length;
        int frame = (int)(playTime * playing.framerate);
        if (frame >= count)
        {
            if (playing.loopCycles < 0 || frame / count <= playing.loopCycles)
            {
                frame %= count;
            }
            else
            {
                frame = count - 1;
                lowerLeftUV = playing.frames[frame];
                playing = null;
                return;
            }
        }
        lowerLeftUV = playing.frames[frame];
    }
}
