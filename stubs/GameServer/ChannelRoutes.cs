// Stand-in for the web game server's channel side: each channel plugin's login check and pay sign,
// and ALIGAME's role info. A login check answers the channel's user (an id made from the token it
// was given); a pay sign is the MD5 of the posted fields as sorted name=value pairs joined by '&';
// order numbers are made here. A request without a field the channel needs answers code 1003.
using System;
using System.Collections.Generic;
using System.Linq;

public partial class GameServer
{
    int m_Orders;

    void AddChannel()
    {
        On("ali/login/sign", req => Json("accountId", ChannelUser("ali", Need(req, "sid"))));
        On("ali/game_info", req => Json("accountId", Need(req, "rolename", "uid", "accountId")["accountId"]));
        On("ali/pay/sign", req => Json("sign", Sign(Need(req, "notifyUrl", "callbackInfo", "amount", "cpOrderId", "accountId"))));
        On("bilibili/login/sign", req => Json("uid", Need(req, "uid", "access_token")["uid"]));
        On("bilibili/pay/sign", req => Json("sign", Sign(Need(req, "sign_str"))));
        On("cool/login/sign", req =>
        {
            string openid = ChannelUser("cool", Need(req, "mAuthCode"));
            return Json("openid", openid, "access_token", Md5("cool token " + openid));
        });
        On("cool/pay/sign", req => Json("sign", Sign(Order())));
        On("dangle/login/sign", req => Json("umid", Need(req, "token", "umid")["umid"]));
        On("dangle/pay/sign", req => Json("sign", Sign(Need(req, "cpOrder", "ext", "money", "roleId", "umid"))));
        On("gionee/login/sign", req => Json("amigoToken", Need(req, "amigoToken")["amigoToken"]));
        On("gionee/pay/sign", req =>
        {
            Dictionary<string, string> order = Order();
            foreach (var f in Need(req, "user_id", "total_fee", "subject", "ext_info")) order[f.Key] = f.Value;
            return Json("orderInfo", Json("out_order_no", order["order_id"], "submit_time", order["create_time"],
                "total_fee", order["total_fee"], "subject", order["subject"], "sign", Sign(order)));
        });
        On("huawei/login/sign", req => Json("playerId", Need(req, "ts", "playerId", "playerLevel", "playerSSign")["playerId"]));
        On("huawei/pay/sign", req => Json("sign", Sign(Need(req, "sign_str"))));
        On("lenovo/login/sign", req => Json("accountId", ChannelUser("lenovo", Need(req, "ticket"))));
        On("meizu/login/sign", req => Json("uid", Need(req, "uid", "session")["uid"]));
        On("meizu/pay/sign", req =>
        {
            Dictionary<string, string> order = Order();
            foreach (var f in Need(req, "uid", "product_id", "product_subject", "product_body", "product_per_price", "total_price", "user_info")) order[f.Key] = f.Value;
            return Json("sign", Sign(order), "cp_order_id", order["order_id"], "create_time", order["create_time"]);
        });
        On("oppo/login/sign", req => Json("ssoid", Need(req, "ssoid", "token")["ssoid"]));
        On("vivo/login/sign", req => Json("authtoken", Need(req, "authtoken")["authtoken"]));
        On("vivo/pay/sign", req =>
        {
            Dictionary<string, string> order = Order();
            foreach (var f in Need(req, "orderTitle", "orderDesc", "orderAmount", "extInfo")) order[f.Key] = f.Value;
            return Json("accessKey", Sign(order), "orderNumber", order["order_id"]);
        });
        On("xiaomi/login/sign", req => Json("uid", Need(req, "uid", "session")["uid"]));
        On("xiaomi/pay/sign", req => Json("cpOrderId", Order()["order_id"]));
        On("wechat/pay/sign", req =>
        {
            Dictionary<string, string> order = Order();
            foreach (var f in Need(req, "body", "total_fee", "attach")) order[f.Key] = f.Value;
            var pay = new Dictionary<string, string> { { "partnerid", "1900000109" }, { "prepayid", "wx" + order["order_id"] },
                { "noncestr", Md5(order["order_id"]).Substring(0, 16) }, { "timestamp", order["create_time"] }, { "package", "Sign=WXPay" } };
            // WeChat Pay's real signature appends the merchant key as &key= before hashing, and
            // real prepay ids come from WeChat's order API. Here only the sorted pairs are hashed,
            // and the partner id is fixed.
            pay["sign"] = Sign(pay).ToUpperInvariant();
            return Json(pay.SelectMany(p => new object[] { p.Key, p.Value }).ToArray());
        });
        On("alipay/pay/sign", req =>
        {
            Dictionary<string, string> order = Need(req, "body", "subject", "total_amount");
            order["out_trade_no"] = Order()["order_id"];
            string info = string.Join("&", order.OrderBy(f => f.Key, StringComparer.Ordinal).Select(f => f.Key + "=" + Uri.EscapeDataString(f.Value)).ToArray());
            return Json("orderInfo", info + "&sign=" + Sign(order));
        });
        On("5fun/login/sign", req => Json("uid", Need(req, "uid", "token")["uid"]));
        On("360/login/sign", req => Json("id", ChannelUser("360", Need(req, "mAccessToken"))));
        On("360/pay/sign", req =>
        {
            Dictionary<string, string> order = Order();
            foreach (var f in Need(req, "product_id", "product_name", "amount", "app_uid", "app_uname", "app_ext1", "user_id")) order[f.Key] = f.Value;
            return Json("order_id", order["order_id"], "order_token", Sign(order), "token_id", Md5("360 token " + order["user_id"]));
        });
    }

    /// <summary>The named fields of the request; a missing or empty one answers code 1003.</summary>
    static Dictionary<string, string> Need(Request req, params string[] names)
    {
        var fields = new Dictionary<string, string>();
        foreach (string name in names)
        {
            fields[name] = req.Field(name);
            if (string.IsNullOrEmpty(fields[name])) throw new RouteError(1003, "missing " + name);
        }
        return fields;
    }

    /// <summary>The channel's user behind a login token: the same token gives the same user.</summary>
    static string ChannelUser(string channel, Dictionary<string, string> token)
    {
        return channel + Md5(channel + " user " + token.Values.Single()).Substring(0, 10);
    }

    /// <summary>The MD5 of the fields as sorted name=value pairs joined by '&'.</summary>
    static string Sign(Dictionary<string, string> fields)
    {
        return Md5(string.Join("&", fields.OrderBy(f => f.Key, StringComparer.Ordinal).Select(f => f.Key + "=" + f.Value).ToArray()));
    }

    /// <summary>A new order: its number and time.</summary>
    Dictionary<string, string> Order()
    {
        string now = DateTime.Now.ToString("yyyyMMddHHmmss");
        return new Dictionary<string, string> { { "order_id", now + (++m_Orders).ToString("D4") }, { "create_time", now } };
    }
}
