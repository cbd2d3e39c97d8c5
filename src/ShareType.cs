/// <summary>
/// Kinds of share; Photo, the only one, has value 0.
/// </summary>
public enum ShareType
{
    Photo,
}
