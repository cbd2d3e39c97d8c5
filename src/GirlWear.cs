/// <summary>What a girl wears.</summary>
public class GirlWear
{
    public int iWeardId;
}
