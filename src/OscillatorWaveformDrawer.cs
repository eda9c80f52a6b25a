/*
 * Empty component; adding it also requires a MeshFilter and MeshRenderer.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class OscillatorWaveformDrawer : MonoBehaviour {
}
