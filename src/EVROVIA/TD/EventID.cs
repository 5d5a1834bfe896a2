namespace EVROVIA.TD
{
    public class EventID
    {
        /// <summary>
        /// Message ids for the sound reactions. They start at 1000 to stay clear of TDMessageType
        /// and TutorialMessageType, which share the message table.
        /// </summary>
        public class Event
        {
            public const int Not_Enough_Gold = 1000;
            public const int Upgrade_Button_Click = 1001;
            public const int Deselect_Tower = 1002;
            public const int Spawn_Call_Send = 1003;
            public const int Speed_Slider_Change = 1004;
        }
    }
}
