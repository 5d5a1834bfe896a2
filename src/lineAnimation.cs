using UnityEngine;

public class lineAnimation : MonoBehaviour
{
    LineRenderer line;
    // Start is called before the first frame update
    void Start()
    {
        line = GetComponent<LineRenderer>();
        // Zero width at both ends draws the line invisibly.
        line.SetWidth(0f,0f);
    }
    public void ToogleActive()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }
}
