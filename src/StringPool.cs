/// <summary>String helpers shared by the game code.</summary>
public static class StringPool
{
    public static string StringConcat(params string[] values)
    {
        return string.Concat(values);
    }
}
