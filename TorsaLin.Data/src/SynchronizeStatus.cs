/*
 * Two sync states, 0 and 9; every other member aliases one of them.
 */
namespace TorsaLin.Data
{
    public enum SynchronizeStatus
    {
        NotSent = 0,

        Sent = 9,

        EMPTY = NotSent,

        Synchronized = Sent,

        KeepOnDevice = Sent,

        OK = Sent
    }
}
