/*
 * Spine attachment kinds, numbered from region as 0 to skinnedmesh as 3.
 */
using UnityEngine;

namespace Spine {
public enum AttachmentType {
	region, boundingbox, mesh, skinnedmesh
}
}
