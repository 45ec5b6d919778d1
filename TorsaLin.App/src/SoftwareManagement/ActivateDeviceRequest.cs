/*
 * JSON shapes for the device licensing calls. The request pairs the identification with the device
 * details under the keys "id" and "info", and each response wraps an Activation under its own
 * result key.
 */
using Newtonsoft.Json;

namespace TorsaLin.SoftwareManagement
{
	class ActivateDeviceRequest
	{

		[JsonProperty("id")]
		public Identification Identification{get;set;}

		[JsonProperty("info")]
		public DeviceInfo DeviceInfo{get;set;}

	}

	/// <summary>
	/// If the body lacks the ActivateDeviceResult key, Activation stays null.
	/// </summary>
	class ActivateDeviceResponse {

		[JsonProperty ("ActivateDeviceResult")]
		public Activation Activation{ get; set;}
    }

    class CheckDeviceResponse {
		[JsonProperty ("CheckDeviceResult")]
		public Activation Activation{ get; set;}
    }
}
