// A stand-in for the Unity engine, not the engine: cameras, GUI textures, renderers, materials,
// textures, audio and animation, recording what the scripts set so that the host can read it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The first enabled Camera on an object tagged MainCamera.</summary>
        public static Camera main => Engine.Components().OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        public Ray ScreenPointToRay(Vector3 position)
        {
            float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((2 * position.x / Screen.width - 1) * h * aspect, (2 * position.y / Screen.height - 1) * h, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class GUIElement : Behaviour
    {
        /// <summary>Inside pixelInset moved by transform.position times the screen size.</summary>
        public bool HitTest(Vector3 screenPosition)
        {
            var r = ((GUITexture)this).pixelInset;
            var p = transform.position;
            r.x += p.x * Screen.width; r.y += p.y * Screen.height;
            return r.Contains(screenPosition);
        }
    }

    public class GUITexture : GUIElement
    {
        public Rect pixelInset;
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class GUILayer : Behaviour
    {
        /// <summary>The enabled GUIElement that the point hits, the one with the highest z on top.</summary>
        public GUIElement HitTest(Vector3 screenPosition) => Engine.Components().OfType<GUIElement>()
            .Where(g => g.enabled && g.HitTest(screenPosition)).OrderByDescending(g => g.transform.position.z).FirstOrDefault();
    }

    public class GUISkin : Object { }

    public static class GUI
    {
        public static GUISkin skin;

        /// <summary>True on the frame the left mouse button goes up inside position (y from the top).</summary>
        public static bool Button(Rect position, Texture image) =>
            Input.GetMouseButtonUp(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public int width, height;
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        /// <summary>Row by row from the bottom left, as Unity lays them out.</summary>
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();

        /// <summary>Bilinear between pixel centres, the texture wrapping round.</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color At(int i, int j) => pixels[((j % height + height) % height) * width + (i % width + width) % width];
            return (At(x0, y0) * (1 - fx) + At(x0 + 1, y0) * fx) * (1 - fy) + (At(x0, y0 + 1) * (1 - fx) + At(x0 + 1, y0 + 1) * fx) * fy;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material() { }
        public Material(Material source)
        {
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            colors = new Dictionary<string, Color>(source.colors);
        }
        public Texture GetTexture(string propertyName) => textures.GetValueOrDefault(propertyName);
        public void SetTexture(string propertyName, Texture texture) => textures[propertyName] = texture;
        public Vector2 GetTextureOffset(string propertyName) => offsets.GetValueOrDefault(propertyName);
        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
        public Color GetColor(string propertyName) => colors.GetValueOrDefault(propertyName);
        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>The renderer's own materials.</summary>
        public Material[] materials = { new Material() };
        public Material material => materials[0];
    }

    public class MeshRenderer : Renderer { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        float vol = 1;
        public AudioClip clip;
        public float pitch = 1;
        public float volume { get => vol; set => vol = Mathf.Clamp(value, 0, 1); }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;

        /// <summary>Makes an object "One shot audio" at position whose AudioSource plays the clip.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }

    public class Animation : Behaviour
    {
        string playing;
        public bool Play(string animation) { playing = animation; return true; }
        public bool IsPlaying(string name) => playing == name;
    }
}
