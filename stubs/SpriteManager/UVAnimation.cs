// Stand-in for the sprite batching script's UVAnimation, written from its callers in src/: the
// frames of a sprite sheet animation and how often it plays.
using UnityEngine;

public class UVAnimation
{
    public string name;
    public int loopCycles;
    public float framerate;
    public Vector2[] frames = new Vector2[0];

    /// <summary>Lays out totalCells frames row by row from the start cell: left to right, then
    /// down one cell height for the next row.</summary>
    public Vector2[] BuildUVAnim(Vector2 start, Vector2 cellSize, int columns, int rows, int totalCells, float fps)
    {
        framerate = fps;
        frames = new Vector2[totalCells];
        for (int i = 0; i < totalCells; i++)
        {
            frames[i] = new Vector2(start.x + (i % columns) * cellSize.x, start.y - (i / columns) * cellSize.y);
        }
        return frames;
    }
}
