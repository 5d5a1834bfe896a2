using UnityEngine;

namespace EVROVIA.TD
{
    /// <summary>
    /// One source per sound group, so each group has its own volume and mute.
    /// </summary>
    [System.Serializable]
    public class AudioSources
    {
        public AudioSource backgroundMusic;
        public AudioSource ambient;
        public AudioSource sfxMusic;
        public AudioSource dialogX;
        public AudioSource sfxBulletFire;
        public AudioSource sfxBulletHit;
        public AudioSource sfxTower;
        public AudioSource sfxMonster;
        public AudioSource uiSFX;
    }

    [System.Serializable]
    public class DialogConfig
    {
        public AudioDialogX insufficientResources;
        public AudioDialogX newWave;
        public AudioDialogX theBaseIsUnderAttack;
    }

    [System.Serializable]
    public class SfxConfig
    {
        public AudioClip newWave;
        public AudioClip towerDrop;
        public AudioClip towerBuild;
        public AudioClip towerUpgrade;
        public AudioClip towerSell;
    }

    [System.Serializable]
    public class UISoundConfig
    {
        public AudioClip normalClick;
        public AudioClip cancelClick;
        public AudioClip mapSlide;
    }

    /// <summary>
    /// A voice line. While another line plays it waits in the queue by priority, and is dropped
    /// once it has waited delayTime real seconds.
    /// </summary>
    [System.Serializable]
    public class AudioDialogX
    {
        public AudioClip file;
        public float volumn = 1f;
        public int priority;
        public float delayTime;
    }
}
