/*
 * Contract for a Spine skeleton animator. It raises three bone update events, UpdateLocal,
 * UpdateWorld and UpdateComplete, each passing the SkeletonRenderer. It also exposes a LateUpdate
 * entry point and the Skeleton it works on.
 */
using UnityEngine;

public delegate void UpdateBonesDelegate(SkeletonRenderer skeletonRenderer);

public interface ISkeletonAnimation {
	event UpdateBonesDelegate UpdateLocal;
	event UpdateBonesDelegate UpdateWorld;
	event UpdateBonesDelegate UpdateComplete;

	void LateUpdate();

	Spine.Skeleton Skeleton { get; }
}
