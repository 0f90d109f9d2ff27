/*
 * Carries the station list as an array of station entries.
 */
namespace EspController
{
    public class EspGetStationsArgs : EspArgs
    {
        public EspStation[] Stations { get; set; }

    }
}
