/// <summary>
/// Names three comparison modes: GreaterEqual, Equal and LowerAndEqual.
/// </summary>
public enum ComparatorType
{
    GreaterEqual,
    Equal,
    LowerAndEqual
}
