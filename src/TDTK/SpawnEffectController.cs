/*
 * Exposes effect prefabs through a static instance, loading the stun effect from Resources at
 * Start, which replaces any inspector value. While enabled it listens for creeps reaching their
 * destination and spawns the pass effect there.
 */
using UnityEngine;


namespace TDTK
{
    public class SpawnEffectController : MonoBehaviour
    {
    
        public GameObject		SpawnEffPrefab;
        public GameObject		EnemyPassEffPrefab;
        public GameObject       ExplosionSpiderBot;
        public GameObject		StunEffPrefab;
    
        public static  SpawnEffectController instance;
        protected void Awake(){ instance = this; }
    
        // Use this for initialization
        void Start() { StunEffPrefab = Resources.Load("Hale/StunEffect/StunEffect", typeof(GameObject)) as GameObject; }
    
    
        void OnCreepDestination(UnitCreep creep)
        {
            // Uses the prefab's own rotation, not the creep's.
            Instantiate(EnemyPassEffPrefab, creep.transform.position, EnemyPassEffPrefab.transform.rotation);
        }
    
        protected void OnEnable () { TDTK.onCreepDestinationE += OnCreepDestination; }
        protected void OnDisable() { TDTK.onCreepDestinationE -= OnCreepDestination; }
    }
}
