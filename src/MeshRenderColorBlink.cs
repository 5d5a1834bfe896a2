/*
 * Swaps a renderer's shared material back and forth between its starting material and
 * matColorBlink, once each time more than delayTime seconds have passed. Disabling or re-enabling
 * the component restores the starting material.
 */
using UnityEngine;

public class MeshRenderColorBlink : MonoBehaviour 
{
    public float delayTime = 0.5f;
    public Material matColorBlink;


    float _lastBlinkTime;
    float _now;

    int turn = 0;

    Renderer _renderer;

    Color _tempColor;

    Mesh _mesh;

    Material _rootMaterial;


	void Start () 
    {
        _lastBlinkTime = Time.timeSinceLevelLoad;

        _renderer = gameObject.GetComponent<Renderer>();
        if (_renderer != null)
        {
            _rootMaterial = _renderer.sharedMaterial;
        }

	}
	
	// Update is called once per frame
    void Update()
    {
        if (_renderer == null)
            return;
            
        _now = Time.timeSinceLevelLoad;

        if (_now - _lastBlinkTime > delayTime)
        {
            // With delayTime 0.5, the swap just after 0.5s sets the starting material again
            // because turn is 0. The swap after 1.0s shows matColorBlink, and the swap after 1.5s
            // restores the starting material.
            _renderer.sharedMaterial = turn==0 ? _rootMaterial : matColorBlink;

            _lastBlinkTime = _now;

            turn = turn == 0 ? 1 : 0;
        }
    }

    void OnEnable()
    {
        // On the first enable, Start hasn't run yet, so _renderer is still null and the method
        // returns here.
        if (_renderer == null)
            return;

        _renderer.sharedMaterial = _rootMaterial;
        turn = 0;
    }
    void OnDisable()
    {
        if (_renderer == null)
            return;

        _renderer.sharedMaterial = _rootMaterial;
    }
}
