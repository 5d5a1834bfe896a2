/*
 * Blinks a UI Graphic on this GameObject by switching its alpha between 0.3 and 1 each time more
 * than 0.5 seconds of level time pass. Start caches the Graphic and time; Update switches.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageAlphaBlink : MonoBehaviour
{
    //闪烁时间
    private float delayTime = 0.5f;
    //最小，最大的透明度
    private float minAlpha = 0.3f;
    private float maxAlpha = 1;

    private float _lastBlinkTime;
    private float _now;
    private int turn = 0;

    private Graphic image;
    private Color _tempColor;
    // Use this for initialization
    void Start()
    {
        _lastBlinkTime = Time.timeSinceLevelLoad;
        image = gameObject.GetComponent<Graphic>();
    }

    // Update is called once per frame
    void Update()
    {
        if (image == null)
        {
            return;
        }
        _now = Time.timeSinceLevelLoad;
        if (_now - _lastBlinkTime > delayTime)
        {
            _tempColor = image.color;
            // turn starts at 0, so the first switch dims to minAlpha.
            _tempColor.a = turn == 0 ? minAlpha : maxAlpha;
            image.color = _tempColor;
            _lastBlinkTime = _now;
            turn = turn == 0 ? 1 : 0;
        }
    }
}
