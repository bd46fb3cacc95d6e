/// <summary>
/// Names task attributes that can be targeted, with None listed first.
/// </summary>
public enum TargetAttributeType
{
    None,
    TaskName,
    Owner,
    ID,
    Cost,
    Start,
    Duration,
    Deadline
}
