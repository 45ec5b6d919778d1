/*
 * Each non-zero code is a distinct bit written in hex, so NotFound 0x20 prints as 0032.
 */
namespace GARRETRA.DataService
{
    public enum DataServiceExceptionCode
    {
        None = 0x0000,
        General = 0x0001,
        NetworkCommunication = 0x0002,
        Unauthorized = 0x0004,
        ServiceNotFound = 0x0008,
        VersionConflict = 0x0010,
        NotFound = 0x0020,
        Parameters = 0x0040
    }
}
