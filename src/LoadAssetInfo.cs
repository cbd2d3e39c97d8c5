/// <summary>A download's result (the saved file's path, null when it failed) and progress (0 to 1).</summary>
public class LoadAssetInfo
{
    public object asset;
    public float progress;
}
