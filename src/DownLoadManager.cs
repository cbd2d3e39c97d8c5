/// <summary>Keeps the running downloads.</summary>
public class DownLoadManager : MonoSingletion<DownLoadManager>
{
    public void StopAllDownLoad()
    {
        throw new System.NotImplementedException("Photos: share, share panel, movie, photo and voice downloads");
    }
}
