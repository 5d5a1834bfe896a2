using UnityEngine;

public class PlanetParalax : MonoBehaviour
{
    public Transform mainCamera;      // Camera whose movement will cause the parallax effect

    [SerializeField]
    float relativeSpeed = 2f;		// How fast the background will move relative to the camera

    Vector3 _originalPosition;        // Original position of the object when the game started
    Vector3 _originalCameraPosition;  // Original position of the camera when the game started

    bool isInit = false;

    protected void Awake()
    {
        // Replaces any value set in the inspector and needs a camera tagged MainCamera when Awake
        // runs.
        mainCamera = Camera.main.transform;                                 // Get main camera so that we can find its world space location
        _originalPosition = transform.localPosition;                    // Store the place in the game world the object is originally placed
        _originalCameraPosition = mainCamera.position;                      // Store the place in the game world the camera is originally placed
        isInit = true;

    }

    void Start()
    {

    }

    void Update()
    {
        // Moves the object against the camera's displacement, scaled by relativeSpeed. If the
        // camera moves +1 on x and relativeSpeed is 2, the object moves -2 on x. The world-space
        // delta is applied to the local position.
        if (isInit == true)
            transform.localPosition = _originalPosition - (mainCamera.position - _originalCameraPosition) * relativeSpeed; // Position the background according to the distance the camera has moved
    }
}
