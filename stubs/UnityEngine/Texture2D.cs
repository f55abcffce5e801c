// Stand-in for the Unity engine: textures. Nothing is drawn; a texture keeps its size.
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get { return 0; } }
		public virtual int height { get { return 0; } }
	}

	public class Texture2D : Texture
	{
		readonly int m_width;
		readonly int m_height;

		public Texture2D(int width, int height)
		{
			m_width = width;
			m_height = height;
		}

		public override int width { get { return m_width; } }
		public override int height { get { return m_height; } }
	}
}
