/*
 * Empty component flagged to run in edit mode as well as play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CheckForStandardAssets : MonoBehaviour {

}
