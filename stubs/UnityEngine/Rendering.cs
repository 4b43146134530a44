// Stand-in for Unity's UnityEngine (the engine is not available here): materials, renderers, meshes,
// line renderers and audio. Nothing is drawn or heard; the state is kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new shader with the requested name, even when no shader has that name.
        /// Unity returns null when no shader of that name is found.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public Material(Shader shader) => name = shader?.name ?? "";

        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; }

        public void SetInt(string propertyName, int value) => ints[propertyName] = value;
        public int GetInt(string propertyName) => ints.TryGetValue(propertyName, out int value) ? value : 0;
    }

    public class Renderer : Component
    {
        Material own;

        /// <summary>The renderer's own copy of its material</summary>
        public Material material { get => own ??= new Material(null); set => own = value; }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public int[] triangles { get; set; }
        public Vector3[] normals { get; set; }
        public Vector2[] uv { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public int positionCount
        {
            get => positions.Length;
            set => System.Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
        public void SetPositions(Vector3[] newPositions) => newPositions.CopyTo(positions, 0);
    }

    public class AudioSource : Behaviour
    {
        // the clips are blank placeholders of one second
        const double ClipLength = 1;
        double startTime = double.NegativeInfinity;

        public bool loop;

        public void Play() => startTime = Engine.Time;
        public bool isPlaying => loop ? startTime > double.NegativeInfinity : Engine.Time - startTime < ClipLength;
    }
}
