/*
 * Sets this camera's field of view from the main camera's aspect ratio, once, in Awake.
 */
using UnityEngine;

public class CameraCinematic : MonoBehaviour
{

    private Camera _thiscamera;

    protected void Awake(){
        _thiscamera = GetComponent<Camera>();

        CheckResolution();
    }

    private void CheckResolution(){

        float aspect = Camera.main.aspect;
        Debug.Log(aspect);

        // Height over width: 4:3 gives 0.75 and 70, 16:10 gives 0.625 and 65, 16:9 gives 0.5625
        // and 60.
        if(1/aspect > .71){
            Debug.Log("IPAD");
            _thiscamera.fieldOfView = 70f;
        }
        else if(1/aspect < .71 && 1/aspect > .62)
        {         
            _thiscamera.fieldOfView =65;
        }
        else{
            Debug.Log("iphone");
            _thiscamera.fieldOfView =60f;
        }
    }

}
