/*
 * Animates a beam LineRenderer's texture, either by swapping flipbook frames on an F3DTime timer
 * or by scrolling the texture offset every Update. Awake caches the renderer, shows the first
 * frame when UV scrolling is off, and picks a random start offset from 0 to 5, giving each beam
 * its own scroll phase. OnEnable starts frame swapping when more than one frame exists; OnDisable
 * removes registered timers and resets the frame index.
 */
using UnityEngine;

using F3DTime = Forge3D.F3DTime;


public class StunGunBeamControl : MonoBehaviour {

	public LayerMask		layerMask;
	
	public Texture[]        BeamFrames; //list of Beam Frames
	public float		    FrameStep; //frame step time
	public bool		        RandomizeFrames; //random frames
	
	public int		        Points; // total point of the beam
	public float		    MaxBeamLength; //max beams length
	public float		    beamScale; //beam scale

	public bool		        AnimateUV; // Animate the beam's texture coord
	public float		    UVTime; //animate for texture time
	
	public bool		        Oscillate;
	public float		    Amplitude;
	public float		    OscillateTime;
	
	public Transform	    rayImpact;
	public Transform	    rayMuzzle;

	
	private LineRenderer	lineRenderer;
	private RaycastHit		hitPoint;

	private int				frameNo = 0;

	private int 			FrameTimerID = -1;
	private int 			OscillateTimerID = -1;

	private float			initialBeamOffset = 0;

	private void			Awake()
	{
		lineRenderer = GetComponent<LineRenderer>();
		
		if (AnimateUV == false && BeamFrames.Length > 0)
			lineRenderer.material.mainTexture = BeamFrames[0];
		
		initialBeamOffset = MathUtils.Range(0f, 5f);
	}

	// Use this for initialization
	void Start () 
	{
	}

	protected void		    OnEnable()
	{
		if (BeamFrames.Length > 1) 
		    Animate();
	}
	
	void			        Animate()
	{
		frameNo = 0;
		
		lineRenderer.material.mainTexture = BeamFrames[frameNo];
		
		// Timer id is stored so OnDisable can remove it.
		FrameTimerID = F3DTime.time.AddTimer(FrameStep, () => OnFrameStep());
		
		// Frame 0 is already shown, so the next step shows frame 1.
		frameNo = 1;
	}

	void 		            OnFrameStep()
	{
		// Random mode discards the sequential index before displaying.
		if (RandomizeFrames == true)
			frameNo = MathUtils.Range(0, BeamFrames.Length);

		lineRenderer.material.mainTexture = BeamFrames[frameNo];
		
		frameNo+=1;
		// Wraps the index, e.g. with 4 frames, after frame 3 it becomes 4 and resets to 0.
		if (frameNo == BeamFrames.Length)
			frameNo=0;
	}

	float 			        GetRandomNoise()
	{
		return MathUtils.Range(-Amplitude, Amplitude);
	}
	
	protected void		    OnDisable()
	{
		frameNo = 0;

		if (FrameTimerID != -1)
			{F3DTime.time.RemoveTimer(FrameTimerID); FrameTimerID = -1;}
			
		if (OscillateTimerID != -1)
			{F3DTime.time.RemoveTimer(OscillateTimerID); OscillateTimerID = -1;}
	}

	void			        Update()
	{
		// Offset grows with time, e.g. UVTime 2, time 3 and offset 1 give x = 7.
		if (AnimateUV == true)
		    lineRenderer.material.SetTextureOffset("_MainTex", new Vector2(Time.time * UVTime + initialBeamOffset, 0));
	}
	}
