/*
 * Handles the end of a drop: OnComplete spawns pooled construction smoke here, stops the flying
 * smoke particles and fires the Animator trigger NewConstruct.
 */
using UnityEngine;

public class DropEffect : MonoBehaviour
{
    public GameObject ParticleSmokeFly;
    public GameObject ParticleSmokeConstruct;
    private Animator ani;

    public DropEffect()
    {
    }

    protected void Awake()
    {
        // Cached from this object so Construct can fire the trigger later.
        ani = GetComponent<Animator>();
    }

    private void Start()
    {
    }

    protected void OnEnable()
    {
    }

    public void OnComplete()
    {
        Debug.Log("Complete");
        ObjectPoolManager.Spawn(ParticleSmokeConstruct, transform.position, ParticleSmokeConstruct.transform.rotation, -1f);
        Construct();
    }

    private void Construct()
    {
        ParticleSmokeFly.GetComponent<ParticleSystem>().Stop();
        ani.SetTrigger("NewConstruct");
    }
}
