// Stand-in for the Unity engine's rendering types (Camera, Canvas, CanvasGroup, Renderer, SpriteRenderer,
// Sprite, Texture, Texture2D, RenderTexture, Gizmos, ScreenCapture) — headless; not the real engine.
// They keep the state the code sets and reads; nothing is drawn.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;

        /// <summary>The first active, enabled camera tagged "MainCamera"; else the first active camera.</summary>
        public static Camera main
        {
            // Falling back to the first active camera is headless only; Unity returns null when no
            // enabled camera is tagged MainCamera.
            get
            {
                Camera first = null;
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (c == null || !c.enabled || !c.gameObject.activeInHierarchy)
                        continue;
                    if (c.CompareTag("MainCamera"))
                        return c;
                    if (first == null)
                        first = c;
                }
                return first;
            }
        }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

        // Headless: screen and world coordinates are the same.
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        public float alpha { get { return m_Alpha; } set { m_Alpha = System.Math.Clamp(value, 0f, 1f); } }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        /// <summary>
        /// True whenever the renderer is enabled and active; in Unity isVisible is true only while
        /// some camera renders it.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            s.pivot = pivot;
            s.pixelsPerUnit = pixelsPerUnit;
            s.name = texture != null ? texture.name : "";
            return s;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture
    {
        public int depth { get; set; }
        /// <summary>Headless: how many times DiscardContents was called.</summary>
        public int discardCount { get; private set; }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public void DiscardContents() { discardCount++; }
        public void Release() { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class ScreenCapture
    {
        /// <summary>Writes a blank 1x1 PNG (Unity writes PNG whatever the extension) at filename.</summary>
        public static void CaptureScreenshot(string filename)
        {
            CaptureScreenshot(filename, 1);
        }

        /// <summary>
        /// superSize is ignored and the file is always 1x1, while Unity multiplies the capture
        /// resolution by superSize.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            string path = Path.GetFullPath(filename);
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllBytes(path, BlankPng());
        }

        static byte[] BlankPng()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ms.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
                // IHDR: 1x1, bit depth 8, colour type 2 (RGB).
                WriteChunk(ms, "IHDR", new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 8, 2, 0, 0, 0 });
                byte[] raw = new byte[] { 0, 0, 0, 0 }; // filter byte + one black pixel
                byte[] zipped;
                using (MemoryStream z = new MemoryStream())
                {
                    using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
                        zs.Write(raw, 0, raw.Length);
                    zipped = z.ToArray();
                }
                WriteChunk(ms, "IDAT", zipped);
                WriteChunk(ms, "IEND", new byte[0]);
                return ms.ToArray();
            }
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
            WriteBE(s, (uint)data.Length);
            s.Write(typeBytes, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            crc = Crc(crc, typeBytes);
            crc = Crc(crc, data);
            WriteBE(s, crc ^ 0xFFFFFFFF);
        }

        static uint Crc(uint crc, byte[] data)
        {
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return crc;
        }

        static void WriteBE(Stream s, uint v)
        {
            s.WriteByte((byte)(v >> 24));
            s.WriteByte((byte)(v >> 16));
            s.WriteByte((byte)(v >> 8));
            s.WriteByte((byte)v);
        }
    }
}
