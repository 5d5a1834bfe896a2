// Stands in for the TDTK toolkit's GameControl: game-over state and pausing by time scale.
using UnityEngine;

namespace TDTK
{
    public class GameControl : MonoBehaviour
    {
        public static GameControl instance;
        private bool isGameOver;

        protected void Awake() { instance = this; }

        public static bool IsGamePlaying() { return instance != null && !instance.isGameOver && Time.timeScale > 0; }

        public static void GameOver(bool playerWon)
        {
            if (instance != null) instance.isGameOver = true;
            TDTK.OnGameOver(playerWon);
        }

        public static void PauseGame() { Time.timeScale = 0; }
        public static void ResumeGame() { Time.timeScale = 1; }
    }
}
