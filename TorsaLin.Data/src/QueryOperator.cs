/*
 * Enums for combining query conditions and for choosing how string values are matched, each with
 * alias members for other spellings; Default maps to And.
 */
namespace TorsaLin.Data
{
    public enum QueryOperator
    {
        And,
        Or,
        AND = And,
        Default = And
    }

    public enum QueryStringCondition
    {
        Equals,
        Contains,
        EndsWith,
        StartsWith,
        IgnoreLast,
        ExactMatchIgnoringZeros,
        Equal = Equals,
        EQUAL = Equals,
        ExactMatch = Equals,
        CONTAINS = Contains,
        Like = Contains,
        BeginsWith = StartsWith,
        BeginingLike = StartsWith,
        StartWith = StartsWith
    }

}
