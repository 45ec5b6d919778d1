/*
 * Device details sent with activation and check requests. Json.NET writes each property under its
 * own name and, by default, sends unset properties as null.
 */
using System;
namespace TorsaLin.SoftwareManagement {
    class DeviceInfo {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Configuration { get; set; }
        public string Version { get; set; }
        public string Address { get; set; }
        public string Client { get; set; }
        public string TerminalNo { get; set; }
        public string OSVersion { get; set; }
        public string HWVersion { get; set; }
    }
}
