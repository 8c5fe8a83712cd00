// Stand-in for the third-party sprite batching script (LinkedSpriteManager), written here from
// its callers in src/: it knows its sprite sheet's pixel size, converts pixel coordinates to UVs,
// keeps the sprites of its clients and steps their animations. It draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class LinkedSpriteManager : MonoBehaviour
{
    /// <summary>The sprite sheet: a blank image, only its size is used.</summary>
    public Texture2D texture;

    public readonly List<Sprite> sprites = new List<Sprite>();

    public Sprite AddSprite(GameObject client, float width, float height, Vector2 lowerLeftUV, Vector2 uvDimensions, bool billboarded)
    {
        Sprite sprite = new Sprite { client = client, lowerLeftUV = lowerLeftUV, uvDimensions = uvDimensions };
        sprite.SetSizeXY(width, height);
        sprites.Add(sprite);
        return sprite;
    }

    public void RemoveSprite(Sprite sprite)
    {
        sprites.Remove(sprite);
    }

    /// <summary>Pixel y counts down from the top of the sheet, UV y up from its bottom.</summary>
    public Vector2 PixelCoordToUVCoord(Vector2 xy)
    {
        return new Vector2(xy.x / texture.width, 1f - xy.y / texture.height);
    }

    public Vector2 PixelSpaceToUVSpace(Vector2 xy)
    {
        return new Vector2(xy.x / texture.width, xy.y / texture.height);
    }

    public Vector2 UVCoordToPixelCoord(Vector2 uv)
    {
        return new Vector2(uv.x * texture.width, (1f - uv.y) * texture.height);
    }

    void Update()
    {
        foreach (Sprite sprite in sprites.ToArray())
        {
            sprite.StepAnimation(Time.deltaTime);
        }
    }
}
