namespace TorsaLin.Data
{
    /// <summary>
    /// Joins query conditions with And or with Or.
    /// </summary>
    public enum QueryOperator
    {
        And,
        Or
    }

    public enum QueryStringCondition
    {
        Equals,
        Contains,
        EndsWith,
        StartsWith,
        IgnoreLast
    }

}
