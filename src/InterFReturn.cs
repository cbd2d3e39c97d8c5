/// <summary>What the return key does while a screen is open.</summary>
public interface InterFReturn
{
    void Return();
}
