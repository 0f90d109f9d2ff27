/*
 * Builds a fixed 20-byte packet from settable fields and closes it with a checksum. The fields are
 * a type byte (search or connect), a flag byte, a port, an address, a version range, and a second
 * address and port. Callers set the properties in any order and then call ToBytes. ToBytes writes
 * each multi-byte value low byte first and ends with a 16-bit sum of the bytes before it.
 */
using System;

namespace Pfm680Driver.Data
{
    internal class BroadcastPackage
    {
        /// <summary>
        /// Defaults to TYPE_SEARCH, so a package whose Type is never set serializes as a search.
        /// </summary>
        private byte _type = TYPE_SEARCH;
        public byte Type
        {
            get { return _type; }
            set { _type = value; }
        }
        private byte[] _ip;
        public byte[] IP
        {
            get { return _ip; }
            set
            {
                // Only an array of exactly four bytes is accepted; anything else throws and leaves
                // the previous address in place.
                if (value == null || value.Length != 4)
                {
                    throw new Exception("invalid ip: " + (value == null ? "null" : value.ToString()));
                }

                _ip = value;
            }
        }
        private int _port;

        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }
        /// <summary>
        /// Written as byte 1 of the packet; it stays 22 unless a caller changes it.
        /// </summary>
        private byte _flag = 22;

        public byte Flag
        {
            get { return _flag; }
            set { _flag = value; }
        }

        private int _minVersion;

        public int MinVersion
        {
            get { return _minVersion; }
            set { _minVersion = value; }
        }

        private int _maxVersion;

        public int MaxVersion
        {
            get { return _maxVersion; }
            set { _maxVersion = value; }
        }

        private byte[] _udpIp;

        /// <summary>
        /// There is no length check here, unlike IP; ToBytes leaves zeros in place of a null array
        /// or one shorter than four bytes.
        /// </summary>
        public byte[] UdpIP
        {
            get { return _udpIp; }
            set { _udpIp = value; }
        }

        private int _udpPort;

        public int UdpPort
        {
            get { return _udpPort; }
            set { _udpPort = value; }
        }

        public const byte TYPE_SEARCH = 0x01;
        public const byte TYPE_CONNECT = 0x02;

        public byte[] ToBytes()
        {
            // Layout is type, flag, port (2), IP (4), min version (2), max version (2), UDP IP (4)
            // and UDP port (2), which makes 18 bytes. A 2-byte checksum follows and fills all 20.
            byte[] bytes = new byte[20];
            int index = 0;
            bytes[index++] = _type;
            bytes[index++] = _flag;
            // Only the low 16 bits of each int are kept, low byte first; port 8080 (0x1F90) is
            // written as 0x90, 0x1F.
            bytes[index++] = (byte)((_port) & 0xff);
            bytes[index++] = (byte)((_port >> 8) & 0xff);
            if (_ip != null && _ip.Length >= 4)
            {
                bytes[index++] = _ip[0];
                bytes[index++] = _ip[1];
                bytes[index++] = _ip[2];
                bytes[index++] = _ip[3];
            }
            else
            {
                // Skipping the slots keeps later fields at fixed offsets; the four skipped bytes
                // stay zero from the array initialisation.
                index += 4;
            }

            bytes[index++] = (byte)(_minVersion & 0xff);
            bytes[index++] = (byte)((_minVersion >> 8) & 0xff);

            bytes[index++] = (byte)(_maxVersion & 0xff);
            bytes[index++] = (byte)((_maxVersion >> 8) & 0xff);

            if (_udpIp != null && _udpIp.Length >= 4)
            {
                bytes[index++] = _udpIp[0];
                bytes[index++] = _udpIp[1];
                bytes[index++] = _udpIp[2];
                bytes[index++] = _udpIp[3];
            }
            else
            {
                index += 4;
            }
            bytes[index++] = (byte)((_udpPort) & 0xff);
            bytes[index++] = (byte)((_udpPort >> 8) & 0xff);


            // Sums bytes 0 to 17 as unsigned values. The total is at most 18 × 255 = 4590, so two
            // bytes always hold it. For example, with only type 1 and flag 22 set the sum is 23,
            // written as 0x17, 0x00.
            int sum = 0;
            for (int i = 0; i < index; i++)
            {
                sum += bytes[i] & 0xff;
            }

            bytes[index++] = (byte)(sum & 0xff);
            bytes[index++] = (byte)((sum >> 8) & 0xff);

            return bytes;
        }

    }
}
