/*
 * Contract for loading an atlas page's texture from a path, and for unloading it.
 */
using System;

using Vector2 = UnityEngine.Vector2;

namespace Spine {
public interface TextureLoader {
	void Load (AtlasPage page, String path);
	void Unload (Object texture);
}
}
