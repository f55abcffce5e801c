// Stand-in for the Unity engine: materials and shaders. Nothing is drawn; a material keeps its
// shader and colour.
namespace UnityEngine
{
	public class Shader : Object
	{
		// Shaders are engine assets: Find hands back one named as asked.
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Material : Object
	{
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		// The renderer this material is the instance of, if any.
		internal Renderer m_renderer;

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : "";
		}

		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
			name = source.name;
		}
	}
}
