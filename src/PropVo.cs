/// <summary>An item given to the role: id, count, icon, name and kind.</summary>
public class PropVo
{
    public int ID;
    public int Count;
    public string Icon;
    public string Name;
    public string Type;
}
