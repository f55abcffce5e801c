// Stand-in for the HOTween tween library: a path's points kept on a scene object.
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween.Path
{
	// Points set in the scene; the game makes curved path plug-ins from them.
	public class HOPath : MonoBehaviour
	{
		public Vector3[] Points = new Vector3[0];

		public PlugVector3Path MakePlugVector3Path()
		{
			return new PlugVector3Path(Points, false, PathType.Curved);
		}
	}
}
