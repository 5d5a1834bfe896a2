using UnityEngine;

namespace TDTK
{
    public class TowerDataManager : MonoBehaviour
    {

    	void Start ()
        {
    	}
    	
    	// Update is called once per frame
    	void Update () {
    	
    	}
    }
}
