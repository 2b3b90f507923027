// Stand-in for UnityEngine asset types (Material, Shader, Texture, Texture2D, RenderTexture, Font, AudioClip): plain holders, nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;
        public Material(Shader shader) { this.shader = shader; }
        readonly Dictionary<string, Color> colors = new();
        public void CopyPropertiesFromMaterial(Material m) { shader = m.shader; mainTexture = m.mainTexture; color = m.color; foreach (var kv in m.colors) colors[kv.Key] = kv.Value; }
        public void SetColor(string property, Color c) => colors[property] = c;
    }
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader in this stub, unlike Unity, which gives null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
    }
    public enum TextureFormat { RGB24 = 3 }
    public class Font : Object { }
    public class AudioClip : Object
    {
        public float length;
    }
}
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        /// <summary>
        /// Each call makes a new texture, and ReleaseTemporary does nothing, while Unity pools
        /// temporary textures for reuse.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depth, RenderTextureFormat format) => new RenderTexture(width, height, depth);
        public static void ReleaseTemporary(RenderTexture t) { }
    }
    public enum RenderTextureFormat { ARGB32 = 0 }
}
