// Stand-in for Unity's rendering types (renderers, materials, sprites, textures, meshes, text mesh): they hold values, nothing is drawn.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Material(Shader shader) { colors["_Color"] = Color.white; }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
            scales = new Dictionary<string, Vector2>(source.scales);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { colors.TryGetValue(name, out Color c); return c; }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) { textures.TryGetValue(name, out Texture t); return t; }
        public void SetTextureScale(string name, Vector2 value) { scales[name] = value; }
    }

    public class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { floats.TryGetValue(name, out float f); return f; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder;
        Material shared;
        bool own, visible;
        readonly MaterialPropertyBlock block = new MaterialPropertyBlock();

        public Material sharedMaterial { get => shared; set { shared = value; own = false; } }

        // The first read makes this renderer's own copy of its material, as Unity does.
        public Material material
        {
            get
            {
                if (!own) {
                    shared = shared == null ? new Material((Shader)null) : new Material(shared) { name = shared.name + " (Instance)" };
                    own = true;
                }
                return shared;
            }
            set => sharedMaterial = value;
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            block.floats.Clear();
            foreach (var p in properties.floats) block.floats[p.Key] = p.Value;
        }

        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.floats.Clear();
            foreach (var p in block.floats) dest.floats[p.Key] = p.Value;
        }

        // After LateUpdate, as Unity renders: a renderer is visible while its object lies in front of some camera,
        // inside its viewport; OnBecameVisible / OnBecameInvisible go to the object's scripts on each change.
        internal static void Visibility()
        {
            var cameras = FindObjectsOfType<Camera>().Where(c => c.enabled).ToList();
            foreach (GameObject g in World.GameObjects())
                foreach (Renderer r in g.components.OfType<Renderer>().ToArray())
                {
                    // Visibility is judged by the transform's position point alone, projected
                    // through each enabled camera, not by the renderer's bounds as in Unity, so an
                    // object whose centre is off screen counts as invisible even if part of it
                    // would show.
                    bool now = r.enabled && g.activeInHierarchy && cameras.Any(c =>
                    {
                        Vector3 s = c.WorldToScreenPoint(r.transform.position);
                        return s.z > 0 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
                    });
                    if (now == r.visible) continue;
                    r.visible = now;
                    g.SendMessageInternal(now ? "OnBecameVisible" : "OnBecameInvisible", null);
                }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Sprite : Object { }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        // The stand-in screen is blank (black), as the texture already is: nothing to copy.
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        // A valid RGB PNG of the texture (blank pixels).
        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8; // bit depth
            header[9] = 2; // colour type: RGB
            Chunk(png, "IHDR", header);
            var idat = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true)) {
                var row = new byte[1 + width * 3]; // filter byte 0, then the pixels
                for (int y = 0; y < height; y++) z.Write(row);
            }
            Chunk(png, "IDAT", idat.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[12 + data.Length];
            BinaryPrimitives.WriteInt32BigEndian(b, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
            data.CopyTo(b, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++) {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BinaryPrimitives.WriteUInt32BigEndian(b.AsSpan(8 + data.Length), ~crc);
            s.Write(b);
        }
    }

    public class Mesh : Object
    {
        /// <summary>
        /// This is a plain field here, so code that writes into the array changes the mesh and its
        /// bounds at once, whereas Unity's vertices property hands out a copy that has to be
        /// assigned back.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];
        readonly List<string> shapes = new List<string>();

        public int blendShapeCount => shapes.Count;

        public void AddBlendShapeFrame(string shapeName, float frameWeight, Vector3[] deltaVertices, Vector3[] deltaNormals, Vector3[] deltaTangents)
        {
            // Only the name is kept and the frame weight and all deltas are dropped, so
            // blendShapeCount counts distinct names as Unity does, but no frame data can be read
            // back.
            if (!shapes.Contains(shapeName)) shapes.Add(shapeName);
        }

        // The box around the vertices.
        public Bounds bounds
        {
            get
            {
                if (vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
                Vector3 min = vertices[0], max = vertices[0];
                foreach (var v in vertices) {
                    min = Vector3.Min(min, v);
                    max = Vector3.Max(max, v);
                }
                return new Bounds((min + max) / 2f, max - min);
            }
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();

        public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }
        public float GetBlendShapeWeight(int index) { weights.TryGetValue(index, out float w); return w; }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class TrailRenderer : Renderer
    {
        public bool emitting = true;
        // No trail points are kept, so there is nothing to remove.
        public void Clear() { }
    }

    public class TextMesh : Component
    {
        public string text;
    }
}
