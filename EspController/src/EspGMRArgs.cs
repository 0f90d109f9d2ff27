using System;

namespace EspController
{
    /// <summary>
    /// Version information reported by the module, kept as the text it returned.
    /// </summary>
    public class EspGMRArgs : EspArgs
    {
        /// <summary>
        /// Gets or sets the version of AT.
        /// </summary>
        /// <value>
        /// The version of AT.
        /// </value>
        public String ATVersion { get; set; }

        /// <summary>
        /// Gets or sets the version of SDK.
        /// </summary>
        /// <value>
        /// The version of SDK.
        /// </value>
        public String SDKVersion { get; set; }

        /// <summary>
        /// Gets or sets the compile time of bin..
        /// </summary>
        /// <value>
        /// The compile time of bin..
        /// </value>
        public String CompileTime { get; set; }

        /// <summary>
        /// Gets or sets the bin version.
        /// </summary>
        /// <value>
        /// The bin version.
        /// </value>
        public String BinVersion { get; set; }

    }
}
