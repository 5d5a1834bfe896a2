namespace EVROVIA.TD
{
    public class BITags
    {
        /// <summary>
        /// The in-game screen's view handler id, the one TutorialInGame registers under.
        /// </summary>
        public const int Location_Game_Screen = (int)GameMap.Ingame;
    }
}
