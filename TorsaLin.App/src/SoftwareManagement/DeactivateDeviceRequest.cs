/*
 * Request body for deactivation, carrying only the identification under the key "id".
 */
using Newtonsoft.Json;

namespace TorsaLin.SoftwareManagement {
    class DeactivateDeviceRequest {

        [JsonProperty("id")]
        public Identification Identification { get; set; }
    }
}
