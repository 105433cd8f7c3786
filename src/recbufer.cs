/*
 * Holds one AudioClip reference in a public field.
 */
using UnityEngine;

public class recbufer : MonoBehaviour {

	public AudioClip record;

}
