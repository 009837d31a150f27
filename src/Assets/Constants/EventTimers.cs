
namespace Assets.Constants
{
    /// <summary>
    /// When each timed situation fires, in seconds from the street scene's start.
    /// </summary>
    public static class EventTimers
    {
        public const float BoyStartWalkingEvent = 8f;
        public const float DoorStartOpeningEvent = 10f;
        public const float CatStartWalkingEvent = 15f;
        public const float CarStartDrivingEvent = 17f;
        public const float GirlStartMoving = 20f;
        public const float GmaStartWalkingEvent = 22f;
        public const float PianoStartDroppingEvent = 25f;
        public const float EndGameTime = 40f;
    }
}
