// Stand-in for the standard assets' AntialiasingAsPostEffect: the camera's antialiasing image effect, a plain
// component here; Tools_AntiAlias finds it by type name and removes it on slow quality levels.
using UnityEngine;

public class AntialiasingAsPostEffect : MonoBehaviour {}
