// Stand-in for the Unity engine: renderers. Nothing is drawn; each keeps whether it is enabled
// and its material.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;

		Material m_material;

		// Each renderer's material is its own instance: a copied renderer (Instantiate) that still
		// holds the original's material copies it when first asked.
		public Material material
		{
			get
			{
				if (m_material == null)
					m_material = new Material(Shader.Find("Diffuse"));
				else if (!ReferenceEquals(m_material.m_renderer, this))
					m_material = new Material(m_material);
				m_material.m_renderer = this;
				return m_material;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}
}
