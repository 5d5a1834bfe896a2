using EVROVIA.TD;
using UnityEngine;

/// <summary>
/// Component with empty Start and OnClick hooks; OnClick is the click target.
/// </summary>
public class newStarCell : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public void OnClick()
    {

    }
}
