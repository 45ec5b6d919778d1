/*
 * Activation outcome returned by the licensing service: a status code, a message and an optional
 * agreement end date.
 */
using System;
using Newtonsoft.Json;

namespace TorsaLin.SoftwareManagement {
    internal class Activation {
        public DateTime? LicenseAgreementEndDate { get; set; }
        public string Message { get; set; }
        public ActivationStatus Status { get; set; }
    }

    enum ActivationStatus {
        /// <summary>
        /// None is the zero value, so a response without Status deserializes to None.
        /// </summary>
        None = 0,
        Activated = 0x3e8,
        AlreadyActivated = 0x3e9,
        InvalidLicenseKey = -9000,
        NoLicenseAvailable = -9001,
        NotActivated = -9002
    }
}
