/*
 * Zooms the camera toward a position only on the first ZoomCameraWhenPlay call after Start;
 * isGamestart latches true so later calls do nothing.
 */
using UnityEngine;
using TDTK;

public class GameController : MonoBehaviour
{
    public static GameController instance;

    private bool isGamestart;

    public GameController()
    {
    }

    protected void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        isGamestart = false;
    }

    public void ZoomCameraWhenPlay(Vector3 pos)
    {
        if (!isGamestart)
        {
            Debug.Log("ZoomCameraWhenPlay");
            isGamestart = true;
            CameraControl.ZoomWhenStart(pos);
        }
    }
}
