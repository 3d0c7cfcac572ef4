using UnityEngine;

public class CameraController : MonoBehaviour
{

    private Camera cam;
    public Transform target;

    /// <summary>
    /// SmoothDamp keeps its state here between calls.
    /// </summary>
    private Vector3 refVelocity = Vector3.zero; // Set to zero to say that it doesnt have velocity at the start

    // Start is called before the first frame update
    void Start()
    {
        cam = GetComponentInChildren<Camera>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        float height = cam.orthographicSize;
        // height is half the view height, so this equals half the view width.
        float width = height * 2 * cam.aspect / 2; // .aspect calculates the width / height of rectangle, and this goes from the middle of the camera to above it
        // z of -10 keeps the camera in front of the 2D scene.
        transform.position = Vector3.SmoothDamp(transform.position, new Vector3(target.position.x, target.position.y, -10), ref refVelocity, 0.1f); // SmoothDamp is great for camera following 
        
        // These constraints ensure the camera moves with the scene, and never leaves the scene view (Prevents people from seeing the void)
        transform.position = new Vector3(Mathf.Clamp(transform.position.x,
                                                    -GameManager.LEVELWIDTH/2+width,
                                                    GameManager.LEVELWIDTH/2-width),
                                        Mathf.Clamp(transform.position.y,
                                                    -GameManager.LEVELHEIGHT/2+height,
                                                    GameManager.LEVELHEIGHT/2-height),
                        -10);
    }
}
