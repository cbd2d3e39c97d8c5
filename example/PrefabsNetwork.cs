using UnityEngine;
using UnityEngine.UI;

/// <summary>The socket side's prefabs: the login screen, the NetSystem dialog, the reconnect canvas.</summary>
public static partial class Prefabs
{
    static void RegisterNetwork()
    {
        // LoginCamera: the login screen; its button logs in through the channel (LoginMain.OnClickLogin).
        GameObject login = Asset("LoginCamera", "LoginCamera");
        login.AddComponent<Camera>();
        LoginMain loginMain = login.AddComponent<LoginMain>();
        GameObject loginCanvas = Node(login, "LoginCanvas");
        loginCanvas.AddComponent<Canvas>();
        ClickButton(loginCanvas, "LoginBtn", loginMain, "OnClickLogin");

        // NetSystem: the start scene's reconnect dialog; NetSystemObj is what it shows and hides.
        GameObject net = Asset("Scene/NetSystem", "NetSystem");
        net.AddComponent<Canvas>();
        NetSystem netSystem = net.AddComponent<NetSystem>();
        netSystem.netSystemObj = Node(net, "NetSystemObj", false);
        netSystem.m_DesText = Label(netSystem.netSystemObj, "Des");
        netSystem.sureBtnObj = Add<Button>(netSystem.netSystemObj, "Sure").gameObject;
        netSystem.m_SureText = Label(netSystem.sureBtnObj, "Text");
        netSystem.cancelBtnObj = Add<Button>(netSystem.netSystemObj, "Cancel").gameObject;
        netSystem.m_CancelText = Label(netSystem.cancelBtnObj, "Text");

        // Commons/Reconnect: the "正在连接" canvas (ShopConnect) that Commons.CreateRecCanvas loads.
        GameObject rec = Asset("Commons/Reconnect", "ReconnectCanvas");
        rec.AddComponent<Canvas>();
        ShopConnect connect = rec.AddComponent<ShopConnect>();
        connect.BackObj = Node(rec, "Back", false);
        GameObject center = Node(connect.BackObj, "Center");
        connect.CenterTrans = center.transform;
        connect.StarImg = Add<Image>(center, "Star");
        connect.ConentTxt = Label(center, "Content");
        connect.Arr_Img_stars = new Sprite[7];
        for (int i = 0; i < 7; i++)
            connect.Arr_Img_stars[i] = (Sprite)Resources.Load("Reconnect/star_" + i, typeof(Sprite));
    }
}
