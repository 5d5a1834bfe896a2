// Stands in for the TDTK toolkit's UnitCreep: a creep type with its death sound and timeline icon.
using UnityEngine;

namespace TDTK
{
    public class UnitCreep : Unit
    {
        public int prefabID;
        public AudioClip deadSfx;
        public float bonusVolumn;
        public Sprite iconSprite;

        public override bool IsCreep() { return true; }
    }
}
