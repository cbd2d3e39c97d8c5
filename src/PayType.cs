/// <summary>
/// Payment channels: Webchat is 0 and Alipay is 1, by declaration order.
/// </summary>
public enum PayType
{
    Webchat,
    Alipay,
}
