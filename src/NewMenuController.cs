/*
 * Stores the most recently awakened instance in a static field for global access.
 */
using UnityEngine;

public class NewMenuController : MonoBehaviour
{
    public static NewMenuController instance;

    protected void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    protected void Start ()
    {
    }
}
