/// <summary>What a channel plugin offers the game.</summary>
public interface IBasePlugin
{
    void Init();
    void Login();
    void LoginSuccess(string pid);
    void LoginFaile(string errStr);
    void CheckLoginSign(string args);
    void Signout(string args);
    /// <summary>
    /// Pay alone takes a variable, untyped argument list, so its count, order and types are not
    /// fixed here.
    /// </summary>
    void Pay(params object[] args);
    void PaySuccess(string args);
    void PayFail(string errorStr);
    void UpLoadRoleInfo(string roleName, string uid);
    void ExitGame();
}
