/*
 * Keeps this object positioned over a 3D target each frame, either as the target's viewport
 * coordinates from the main camera or by projecting it to screen space and back into world space
 * through the object named Camera. The screen path flattens z to zero so the object stays on the
 * GUI plane.
 */
using UnityEngine;

public class Convert3dToGUI : MonoBehaviour
{
    public Transform target;
    public string targetName;
    public enum SpaceKind
    {
        Viewport,
        Screen
    }
    
    public SpaceKind spaceKind;
    

    Camera guiCam       = null;
    Vector3 position;

    void Start()
    {
        if(target == null)
        {
            // An unassigned target is looked up by name instead.
            target = TransformUtil.GetComponent<Transform>(targetName);
        }

        guiCam = TransformUtil.GetComponent<Camera>("Camera");
    }

    void Update()
    {
        if (spaceKind == SpaceKind.Viewport)
        {
            transform.position = Camera.main.WorldToViewportPoint(target.position);
        }
        else
        {
          
            // World to screen through the main camera, then screen to world through the GUI
            // camera.
            position = guiCam.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(target.position));
          
            position.z = 0.0f;
            transform.position = position;
        }
    }
}
