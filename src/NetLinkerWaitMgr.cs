/*
 * Keeps a loading page up while any keyed wait is open and hides it once every key has been ended.
 * Each timed open stores the key in a list, can remember a timeout callback, and schedules a
 * ClockTools timer named after the key. When that timer fires, OvertimeWaitUI ends the wait and
 * then runs the callback. The single instance is created on first access to instance.
 */
using System.Collections.Generic;
using TinyTeam.UI;

//等待管理UI
public class NetLinkerWaitMgr
{
    private static NetLinkerWaitMgr _instance = null;
    public static NetLinkerWaitMgr instance
    {
        get
        {
            if (_instance == null)
                _instance = new NetLinkerWaitMgr();
            return _instance;
        }
    }
    List<string> WaitObject = new List<string>();
    //超时未接受返回弹出等待动画
    Dictionary<string, DELE_VOID> OverWait = new Dictionary<string, DELE_VOID>();
    bool bStartLoad = false;
    /// <summary>
    /// 加载等待动画
    /// Key：作为某些无法自动结束以_断开的字段标识以唯一性
    /// fTime:时间  Overtime：超时无反响调用
    /// </summary>
    public void OpenWaitUI(string Key, float fTime, DELE_VOID Overtime, byte type)
    {
        if (Overtime != null)
            OverWait[Key] = Overtime;
        // Keys are kept in a list, not a set: a key opened twice needs two EndWaitUI calls before
        // the page can hide.
        WaitObject.Add(Key);
        try
        {
            TTUIPage.ShowPage<UILoadingNotice>();
        }
        catch (System.Exception e)
        {
            LogManager.LogWarning("---------------loding特效打开失败：" + e);
            // Removing the key again keeps a key that no timer will close out of the list;
            // returning skips the timer.
            EndWaitUI(Key);
            return;
        }
        ClockTools.Add("NetLinkerWaitMgr.OvertimeWaitUI_" + Key, OvertimeWaitUI, fTime, -1, 0f, 1, Key);
    }
    //自动等待
    public void OpenWaitUI(string Key)
    {
        // A wait opened this way times out after one second with no callback.
        OpenWaitUI(Key, 1f, null, 0);
    }
    //规定时间
    public void OpenWaitUI(string Key, float fTime)
    {
        OpenWaitUI(Key, fTime, null, 0);
    }

    public void OpenWaitUIUnlimited(string Key)
    {
        // No timer is set, so only an explicit EndWaitUI with this key closes it.
        WaitObject.Add(Key);
        try
        {
            TTUIPage.ShowPage<UILoadingNotice>(true);
        }
        catch (System.Exception e)
        {
            LogManager.LogWarning("---------------loding特效打开失败：" + e);
            EndWaitUI(Key);
        }
    }

    //超时定义调用
    public void OpenWaitUI(string Key, float fTime, DELE_VOID Overtime)
    {
        OpenWaitUI(Key, fTime, Overtime, 0);
    }
    //临时方法
    public void OpenWaitUI(float fTime = 1f, DELE_VOID Overtime = null)
    {
        OpenWaitUI("acquiescent", fTime, Overtime);
    }

    public void EndWaitUI(string Key = "acquiescent")
    {
        WaitObject.Remove(Key);
        if (WaitObject.Count <= 0)
        {
            bStartLoad = false;
            try
            {
                TTUIPage.GetPage<UILoadingNotice>().Hide();
            }
            catch (System.Exception e)
            {
                LogManager.LogWarning("---------------loding特效关闭失败：" + e);
            }
        }
        ClockTools.Remove("NetLinkerWaitMgr.OvertimeWaitUI_" + Key);
    }
    void OvertimeWaitUI(object ob)
    {
        string key = (string)ob;
        EndWaitUI(key);
        // The wait is ended before the callback runs, so the callback can open a new wait with the
        // same key.
        if (OverWait.ContainsKey(key) && OverWait[key] != null)
        {
            OverWait[key]();
        }
    }

}
