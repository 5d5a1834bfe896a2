// Stands in for the TDTK toolkit's Unit: hit points, damage, death and hit effects.
using UnityEngine;

namespace TDTK
{
    public class Unit : MonoBehaviour
    {
        public float HP = 10;
        public int instanceID;
        public MonoBehaviour unitAnimation2;
        private bool dead;

        protected void Awake() { instanceID = GetInstanceID(); }

        public virtual bool IsCreep() { return false; }

        /// <summary>True once killed or once the object is destroyed.</summary>
        public bool IsDestroyed() { return dead || this == null; }

        public void ApplyDamage(float dmg)
        {
            if (IsDestroyed()) return;
            HP -= dmg;
            if (HP > 0) return;
            dead = true;
            if (IsCreep()) TDTK.OnCreepDestroyed((UnitCreep)this);
            Destroy(gameObject);
        }

        public void ApplyEffectShoot(Unit target, GameObject effect, Vector3 pos, Quaternion rot, float duration)
        {
            ObjectPoolManager.Spawn(effect, pos, rot, duration);
        }

        /// <summary>Takes the game's UnitAnimationNew, which lives outside this assembly.</summary>
        public void SetUnitAnimation2(MonoBehaviour ani) { unitAnimation2 = ani; }
    }
}
