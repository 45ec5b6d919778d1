/*
 * Order states; Complete, Closed and Stored are aliases of FullyCompleted, and Template stands
 * apart at 10.
 */
namespace TorsaLin.Data
{
    public enum OrderStatus
    {
        New = 0,
        PartlyCompleted = 1,
        FullyCompleted = 2,
        Canceled = 3,

        Complete = FullyCompleted,
        Closed = FullyCompleted,
        Stored = FullyCompleted,

        Template = 10,
    }
}
