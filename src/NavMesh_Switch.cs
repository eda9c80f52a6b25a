using UnityEngine;
using AC;

public class NavMesh_Switch : MonoBehaviour
{
    // Def nav mesh defaults
    public NavigationMesh[] navMeshes;
    public NavigationMesh currentNavMesh;
    private LayerMask defaultLayer;
    private LayerMask navMeshLayer;

    // Use this for initialization at start of game engine
    void Start ()
    {
        // These hold layer indices, not bit masks, and are assigned straight to GameObject.layer.
        defaultLayer = LayerMask.NameToLayer("Default");
        navMeshLayer = LayerMask.NameToLayer("NavMesh");
    }
    
    // Switch to new NavMesh via index given nav mesh in array
    void SwitchToNavMeshAtIndex(int index)
    {
        Debug.Log("SwitchToNavMeshAtIndex(" + index + ") `" + navMeshes[index].gameObject.name + "`");
        Time.timeScale = 0f;
        // currentNavMesh must be set before the first switch, and index must be in range.
        currentNavMesh.TurnOff();
        currentNavMesh.gameObject.layer = defaultLayer;
        navMeshes[index].TurnOn();
        navMeshes[index].gameObject.layer = navMeshLayer;
        currentNavMesh = navMeshes[index];
        // This restores 1 whatever the scale was before, so a paused game resumes.
        Time.timeScale = 1f;
    }
}
