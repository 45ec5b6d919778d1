/*
 * Credentials that identify the device to the licensing service; SecurityToken keeps a fixed
 * default unless a caller sets it.
 */
namespace TorsaLin.SoftwareManagement {
    class Identification {
        public string ComputerID { get; set; }
        public string LicenseKey { get; set; }
        public string SecurityToken { get; set; } = "{SECURITY-TOKEN-PLACEHOLDER}";
    }
}
