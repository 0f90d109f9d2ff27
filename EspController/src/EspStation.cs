/*
 * Plain data holder that pairs a station's IP address with its MAC address.
 */
using System;
namespace EspController
{
    public class EspStation
    {
        public String IpAddress { get; set; }

        public String MacAddress { get; set; }
    }
}
