/*
 * Implements IBasePlugin for a build with no channel login: the login, init and sign-out members
 * are empty, and only payment, its result handlers and sharing do work. OnAwake gets two Java
 * plugin singletons, wechat and ali pay, and passes each the object's name. Pay stores the
 * product, loads a PayChoice panel and waits for the player to pick a method. The chosen button
 * calls PayGetSigin, which posts the order to the matching server sign route and forwards the
 * reply to the matching Java plugin. PaySuccess and PayFail close the PayWaitEffectClock wait UI,
 * and Shell sends an image share to the wechat plugin.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class OFFICIALPlugin : MonoSingletion<OFFICIALPlugin>, IBasePlugin
{
    AndroidJavaObject wechat_pluginObject;
    AndroidJavaObject ali_pluginObject;
    /// <summary>
    /// Product from the latest Pay; both pay buttons read it through PayGetSigin, and the wechat
    /// button rewrites its price first.
    /// </summary>
    PluginPayVo m_PluginPayVo;
	protected override void OnAwake()
	    {
	        base.OnAwake();
	        var parent_ = GameObject.Find("ChannelMgr").transform;
	        gameObject.name = "OFFICIALPlugin";
	        transform.SetParent(parent_, false);

            // Each getInstance receives gameObject.name, so the rename above must happen first.
            ali_pluginObject = new AndroidJavaClass("com.caldalio.belle.alipay.AliPayPlugin").CallStatic<AndroidJavaObject>("getInstance", gameObject.name);
            wechat_pluginObject = new AndroidJavaClass("com.caldalio.belle.wechat.WeChatPlugin").CallStatic<AndroidJavaObject>("getInstance",gameObject.name);

	        Debug.Log("-----1");
	        
	    }

    public void CheckLoginSign(string args)
    {
    }

    public void ExitGame()
    {
    }

    public void Init()
    {
    }

    public void Login()
    {
    }

    public void LoginFaile(string errStr)
    {
    }

    public void LoginSuccess(string pid)
    {
    }

    public void Pay(params object[] args)
    {
        Debug.Log("-----2");

        // Expects at least four args in the order id, name, price, description. Each is read
        // through ToString, so numbers work as well as strings, but a null entry throws.
        m_PluginPayVo = new PluginPayVo(args[0].ToString(), args[1].ToString(), args[2].ToString(), args[3].ToString());
         UIResourceLoadMgr.LoadUIPanel("Shop/PayChoice", (o, argss) =>
                {
                    if (o)
                    {
                        GameObject box = o as GameObject;
                        Transform parent_;
                        if (SystemMessage.Instance)
                        {
                            // Uses the SystemMessage object as the parent when it exists;
                            // otherwise uses child index 1 of GameMainCamera.
                            parent_ = SystemMessage.Instance.transform;
                        }
                        else
                        {
                            try
                            {
                                parent_ = GameObject.Find("GameMainCamera").transform.GetChild(1);
                            }
                            catch (System.Exception)
                            {
                                // If GameMainCamera is missing or has fewer than two children, the
                                // lookup throws and the handler returns here, so the loaded panel
                                // gets no parent and no button listeners.
                                return;
                            }
                        }
                        box.transform.SetParent(parent_, false);
                        // Moves the panel to the first position among its siblings.
                        box.transform.SetSiblingIndex(0);
                        GetElement temp = box.GetComponent<GetElement>();
                        temp.getButton(0).onClick.AddListener(delegate()
                        {
                            // Button 0 only closes the panel.
                            Destroy(box);
                            box = null;
                        });

                        temp.getButton(1).onClick.AddListener(delegate()
                        {
                            Destroy(box);
                            box = null;
                            if (wechat_pluginObject == null)
                            {
                                Debug.Log("-----空");
                            }
                            // Pays only when the plugin exists and reports the app as installed
                            // and supported; otherwise it shows a prompt and sends nothing.
                            if (wechat_pluginObject == null || !wechat_pluginObject.Call<bool>("isWxAppInstalledAndSupported"))
                            {
                                SystemMessage.Instance.Set_SureButtonName("确定");
                                SystemMessage.Instance.SetMessage("提示", "没有安装微信,请先安装微信!", string.Empty);
                            }
                            else
                            {
                                // The wechat total_fee is in hundredths: price "6" becomes "600",
                                // rounded to remove float error. The price is read again from
                                // args, not from m_PluginPayVo.
                                float price = float.Parse(args[2].ToString()) * 100;
                                double Product_price = Math.Round(price);
                                m_PluginPayVo.Product_Price = Product_price.ToString();
                                PayGetSigin(PayType.Webchat);
                            }

                        });

                        temp.getButton(2).onClick.AddListener(delegate()
                        {
                            Destroy(box);
                            box = null;
                            // The ali pay path sends Product_Price as it was passed to Pay, with
                            // no scaling.
                            PayGetSigin(PayType.Alipay);
                        });
      
                    }
                }, null);
    }

    public void PayFail(string errorStr)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
    }
    public void PayGetSigin(PayType mPayType)
    {

        // user_info joins the user id, product id and product name with '_'. The wechat path sends
        // it as attach, the ali pay path as body.
        string user_info = GameMain.m_uid + "_" + m_PluginPayVo.Product_Id + "_" + m_PluginPayVo.Product_Name;
        WWWForm form = new WWWForm();
        string url = string.Empty;
        switch (mPayType)
        {
            case PayType.Webchat:
                form.AddField("body", m_PluginPayVo.Product_Name);
                form.AddField("total_fee", m_PluginPayVo.Product_Price);
                form.AddField("attach", user_info);
                url = CurrentBundleVersion.webGameServerIp + "wechat/pay/sign";

                NetLinkerManager.Http_Post_JsonData(
                url,
                form, false,
                (JsonData s) =>
                {
                    // All six fields must be present under data in the reply; they are then joined
                    // in the order the Java pay call expects.
                    string pSign = s["data"]["sign"].ToString();
                    string pTimestamp = s["data"]["timestamp"].ToString();
                    string pNoncestr = s["data"]["noncestr"].ToString();
                    string pPackage = s["data"]["package"].ToString();
                    string pPrepayid = s["data"]["prepayid"].ToString();
                    string pPartnerid = s["data"]["partnerid"].ToString();

                    //PARTNERID|PREPAYID|NONCESTR|TIMESTAMP|PACKAGEVALUE|SIGN
                    string playArgs = pPartnerid + "|" +pPrepayid + "|" + pNoncestr + "|" + pTimestamp + "|" + pPackage + "|" + pSign;
                    Debug.Log("----u--------playArgs:" + playArgs);
                    wechat_pluginObject.Call("pay", playArgs);
                });
                break;
            case PayType.Alipay:

                form.AddField("body", user_info);
                form.AddField("subject", m_PluginPayVo.Product_Name);
                form.AddField("total_amount", m_PluginPayVo.Product_Price);
                url = CurrentBundleVersion.webGameServerIp + "alipay/pay/sign";
                NetLinkerManager.Http_Post_JsonData(
                url,
                form, false,
                (JsonData s) =>
                {
                    // The ali pay reply carries one ready orderInfo string, which is passed on
                    // unchanged.
                    string pOrderInfo = s["data"]["orderInfo"].ToString();
                    Debug.Log("----u--------playArgs:" + pOrderInfo);
                    ali_pluginObject.Call("pay", pOrderInfo);
                });
                break;
            // Any other PayType value posts nothing.
            default:
                break;
        }
    }
    public void PaySuccess(string args)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买成功,到账可能有延迟,如有问题请联系客服!", string.Empty);
    }


    public void Signout(string args)
    {
    }

    public void UpLoadRoleInfo(string rolename, string uid)
    {
    }
      
	
	
	#region 分享

     public void Shell(params object[] args){
      // Expects six args: share type, url, title, text, icon path and scene. args[0] must unbox to
      // ShareType, and args[5] must parse as an integer.
      ShareType mShareType=(ShareType)args[0];
        string url=  args[1].ToString();
        string title= args[2].ToString();
        string context=args[3].ToString();
        string iconPath=args[4].ToString();
        int scene= int.Parse( args[5].ToString());
        // The Java shareImg call receives the url and scene.
        wechat_pluginObject.Call("shareImg",url,scene);

	}
	#endregion
}
