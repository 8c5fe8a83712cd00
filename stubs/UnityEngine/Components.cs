// Stand-in for the Unity engine's components and assets: physics (Rigidbody, Collider,
// Collision), Camera, audio, renderers and text, the immediate-mode GUI, and the blank art
// placeholders (Texture2D, Font, Material, AudioClip). Plain forms of what the scripts call.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        Vector3 force;

        /// <summary>Taken in the next physics step as force / mass x step, with a mass of 1.</summary>
        public void AddForce(Vector3 f) { force += f; }

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += (force + (useGravity ? gravity : Vector3.zero)) * dt;
                transform.position += velocity * dt;
            }
            force = Vector3.zero;
        }
    }

    /// <summary>A box of the given size around its object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;
        public bool enabled = true;

        /// <summary>The rigidbody on this object or the nearest parent that has one.</summary>
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
                && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
                && Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
        }
    }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }

        public readonly Collider collider;

        public GameObject gameObject { get { return collider.gameObject; } }
    }

    /// <summary>An orthographic camera; its view is orthographicSize x 2 high and the screen's
    /// aspect wide, centred on its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The live, active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(
                c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize,
                c.z + p.z);
        }
    }

    /// <summary>A blank sound: only its name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Keeps its clip, volume, pitch and whether it plays; Play, Stop and PlayOneShot
    /// each print a line naming the clip, as the device's speaker.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Host.Print("sound: play " + ClipName(clip) + " (volume " + volume.ToString("0.##") + ")");
        }

        public void Stop()
        {
            isPlaying = false;
            Host.Print("sound: stop " + ClipName(clip));
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            Host.Print("sound: one shot " + ClipName(oneShot));
        }

        static string ClipName(AudioClip c) { return c != null ? c.name : "(no clip)"; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override void AfterCopy() { material = (Material)material.Copy(); }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>A blank image of a given pixel size.</summary>
    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Font : Object
    {
        public Material material = new Material();
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    /// <summary>A screen text: its position is in screen fractions, its pixelOffset in pixels,
    /// and its text runs right and down from there, CharWidth x LineHeight pixels a character.</summary>
    public class GUIText : Behaviour
    {
        public const float CharWidth = 16, LineHeight = 32;

        public string text = "";
        public Font font;
        public Material material = new Material();
        public Vector2 pixelOffset;

        internal override void AfterCopy() { material = (Material)material.Copy(); }

        /// <summary>The text's area in pixels from the bottom left.</summary>
        public Rect GetScreenRect()
        {
            float x = transform.position.x * Screen.width + pixelOffset.x;
            float top = transform.position.y * Screen.height + pixelOffset.y;
            return new Rect(x, top - LineHeight, (text ?? "").Length * CharWidth, LineHeight);
        }

        public bool HitTest(Vector3 screenPosition)
        {
            return enabled && gameObject.active && GetScreenRect().Contains(screenPosition);
        }
    }

    /// <summary>A screen image: position x screen + pixelInset, widened by localScale x screen
    /// around its position.</summary>
    public class GUITexture : Behaviour
    {
        public Texture2D texture;
        public Rect pixelInset;

        /// <summary>The image's area in pixels from the bottom left.</summary>
        public Rect GetScreenRect()
        {
            Vector3 p = transform.position, s = transform.localScale;
            float w = s.x * Screen.width, h = s.y * Screen.height;
            return new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y,
                w + pixelInset.width, h + pixelInset.height);
        }

        public bool HitTest(Vector3 screenPosition)
        {
            return enabled && gameObject.active && GetScreenRect().Contains(screenPosition);
        }
    }

    public class GUISkin : Object { }

    public class GUIStyle
    {
        public string name;

        public GUIStyle(string name) { this.name = name; }

        public static implicit operator GUIStyle(string styleName) { return new GUIStyle(styleName); }
    }

    /// <summary>Records what each OnGUI pass draws (rects from the top left) in Host.Drawn.</summary>
    public static class GUI
    {
        public static GUISkin skin;

        public static void Label(Rect position, string text) { Label(position, text, (GUIStyle)null); }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Draw("label", "\"" + text + "\"", position, style);
        }

        /// <summary>True in the frame that a tap or press inside the button comes up.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Draw("button", "\"" + text + "\"", position, style);
            Vector3 tap = Input.mousePosition;
            return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(tap.x, Screen.height - tap.y));
        }

        public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode)
        {
            Draw("texture", image != null ? image.name : "(none)", position, null);
        }

        static void Draw(string kind, string what, Rect position, GUIStyle style)
        {
            Host.Drawn.Add(kind + " " + what + " at " + position + (style != null ? " style " + style.name : ""));
        }
    }

    /// <summary>Editor-only drawing: there is no editor here, so nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
