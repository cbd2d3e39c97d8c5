/// <summary>A download's result and progress (0 to 1).</summary>
public class LoadAssetInfo
{
    public object asset;
    public float progress;
}
