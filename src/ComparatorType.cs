public enum ComparatorType
{
    GraterAndEqual,
    Equal,
    LowerAndEqual
}
