/*
 * Spine attachment kinds with implicit values: region 0, boundingbox 1, mesh 2, skinnedmesh 3.
 */
namespace Spine {
	public enum AttachmentType {
		region, boundingbox, mesh, skinnedmesh
	}
}
