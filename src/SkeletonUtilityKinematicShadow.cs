/*
 * Builds a physics copy of this Spine skeleton and drives the original's bones from it. Start
 * clones the object, resets the clone's scale and rescales its joint anchors to match. It then
 * strips joints, rigidbodies and colliders from the original and pairs same-named bones in
 * shadowTable. Last, it removes bone components from the clone. FixedUpdate moves the clone's root
 * Rigidbody to the original's pose and copies each paired shadow bone's local pose back, so Start
 * must run first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Add this to a spine object. At runtime it clones the object into a shadow
/// whose bone poses are copied back onto this skeleton every physics step.
/// </summary>
public class SkeletonUtilityKinematicShadow : MonoBehaviour {
    public Transform parent;
    /// <summary>
    /// Key is a shadow bone transform, value is the original bone transform that copies its local
    /// pose each physics step.
    /// </summary>
    private Dictionary<Transform, Transform> shadowTable;
    private GameObject shadowRoot;

    public bool hideShadow = true;

    void Start () {
        //Clone yourself
        shadowRoot = Instantiate(gameObject);
        if (hideShadow)
            shadowRoot.hideFlags = HideFlags.HideInHierarchy;
        if (parent == null)
            shadowRoot.transform.parent = transform.root;
        else
            shadowRoot.transform.parent = parent;

        shadowTable = new Dictionary<Transform, Transform>();

        //Prepare a physics-less, joint-less, collider-less kinematic ragdoll
        Destroy(shadowRoot.GetComponent<SkeletonUtilityKinematicShadow>()); //Remove this script from the shadow.

        shadowRoot.transform.position = transform.position;
        shadowRoot.transform.rotation = transform.rotation;

        //scale
        Vector3 newPoint = transform.TransformPoint(Vector3.right);
        // World length of this transform's local unit x axis, which is its effective x scale. For
        // example, a world x scale of 2 gives orgMag 2.
        float orgMag = Vector3.Distance(transform.position, newPoint);
        shadowRoot.transform.localScale = Vector3.one;

        Joint[] joints = shadowRoot.GetComponentsInChildren<Joint>();
        foreach (Joint joint in joints) {
            // Moves joint anchors to the original's scaled distances after the clone was reset to
            // unit scale. With orgMag 2, an anchor of (0.5, 0, 0) becomes (1, 0, 0).
            joint.connectedAnchor *= orgMag;
        }

        //clear pins
        {
            // Physics is stripped from the original only after cloning. The clone keeps its
            // joints, rigidbodies and colliders, while the original loses them and is only posed
            // by FixedUpdate.
            Joint[] sourceJoints = GetComponentsInChildren<Joint>();
            foreach (Joint j in sourceJoints)
                Destroy(j);
        }

        //clear rigidbodies
        {
            Rigidbody[] sourceRigidbody = GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody r in sourceRigidbody)
                Destroy(r);
        }

        //Clear Colliders
        {
            Collider[] sourceColider = GetComponentsInChildren<Collider>();
            foreach (Collider c in sourceColider)
                Destroy(c);
        }

        SkeletonUtilityBone[] shadowBones = shadowRoot.GetComponentsInChildren<SkeletonUtilityBone>();
        SkeletonUtilityBone[] sourceBones = GetComponentsInChildren<SkeletonUtilityBone>();


        foreach (SkeletonUtilityBone sourceBone in sourceBones) {
            // The original's root bone is not paired; only child bones copy poses from the shadow.
            if (sourceBone.gameObject == gameObject)
                continue;
            foreach (SkeletonUtilityBone shadowBone in shadowBones) {
                // Only shadow bones with a Rigidbody are paired, so bones without physics keep
                // their own animated pose.
                if (shadowBone.GetComponent<Rigidbody>() == null)
                    continue;
                if (shadowBone.boneName == sourceBone.boneName) {
                    // The first match by bone name wins. If two original bones share a name, both
                    // match the same shadow transform and Add throws on the duplicate key.
                    shadowTable.Add(shadowBone.transform, sourceBone.transform);
                    break;
                }
            }
        }

        //strip shadowRoot of all skeleton utility
        foreach (SkeletonUtilityBone shadowBone in shadowBones) {
            // Bone components are removed from the clone after pairing; their Transforms stay as
            // keys in shadowTable.
            Destroy(shadowBone);
        }

    }
    
    void FixedUpdate () {
        // The shadow root needs a Rigidbody; otherwise GetComponent returns null and this call
        // throws.
        shadowRoot.GetComponent<Rigidbody>().MovePosition(transform.position);
        shadowRoot.GetComponent<Rigidbody>().MoveRotation(transform.rotation);

        foreach (KeyValuePair<Transform, Transform> pair in shadowTable) {
            // Local values are copied rather than world ones, so each original bone takes its
            // shadow's pose relative to its own parent.
            pair.Value.localPosition = pair.Key.localPosition;
            pair.Value.localRotation = pair.Key.localRotation;
        }
    }

}
