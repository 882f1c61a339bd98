/*
 * Property attribute with no settings, usable only as a marker.
 */
using UnityEngine;

public class SpineAtlasRegion : PropertyAttribute {
	public SpineAtlasRegion () {
	}
}
