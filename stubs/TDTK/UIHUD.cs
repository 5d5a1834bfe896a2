// Stands in for the TDTK toolkit's UI: HUD, hard messages and pause menu, holding what is set on them.
using UnityEngine;

namespace TDTK
{
    public class UIHUD : MonoBehaviour
    {
        private static UIHUD instance;
        public bool isBlockButtonSpawn;

        protected void Awake() { instance = this; }
        public static UIHUD GetInstance() { return instance; }

        public void OnMenuButton()
        {
            GameControl.PauseGame();
            UIPauseMenu.Show();
        }
    }

    public static class UIMessage
    {
        /// <summary>The hard message on screen, null when none.</summary>
        public static string hardMessage;

        public static void DisplayHardMessage(string msg) { hardMessage = msg; }
        public static void HideHardMessage() { hardMessage = null; }
    }

    public class UIPauseMenu : MonoBehaviour
    {
        public static UIPauseMenu instance;
        public static bool isOn;

        protected void Awake() { instance = this; }
        public static void Show() { isOn = true; }
    }
}
