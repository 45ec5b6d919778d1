/*
 * Response outcomes: 0 is success, 1000 and 1001 are business and POS errors, and general errors
 * start at 90000.
 */
namespace SolviTo.DataService
{
    public enum ResponseStatusCode
    {
        Success = 0,
        BusinessError = 1000,
        PosError = 1001,
        GeneralError = 90000,
        /// <summary>
        /// Members without a value count on from GeneralError, so NotFound is 90001 and Parameters
        /// is 90005; inserting a member here shifts every value after it.
        /// </summary>
        NotFound,
        Illegal,
        AlreadyExists,
        NotEnabled,
        Parameters
    }
}
