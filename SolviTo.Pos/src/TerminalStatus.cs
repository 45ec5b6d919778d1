/*
 * Terminal status codes: Ok is zero, and every other member is negative.
 */
namespace SolviTo.Pos
{
    public enum TerminalStatus
    {
        NotOwner=-3,
        Deactivated=-2,
        NotFound=-1,
        Ok=0,
    }
}
