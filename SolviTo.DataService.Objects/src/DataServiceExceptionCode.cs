/*
 * Classifies data service failures: None is 0, and each other code is its own single bit, from 1
 * up to 64.
 */
namespace SolviTo.DataService
{
    public enum DataServiceExceptionCode
    {
        None = 0,
        General = 1,
        NetworkCommunication = 2,
        Unauthorized = 4,
        NotFound = 8,
        VersionConflict = 16,
        ServiceNotFound = 32,
        AccessDenied = 64,
    }
}
