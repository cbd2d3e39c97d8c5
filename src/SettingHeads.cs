/*
 * Builds the avatar picker from the heads table, keeping each row's description and unlock day in
 * two lists at the same index. It then creates one head prefab per row under headParent and gives
 * each head its order and its unlock state. Heads call back into SetDesTxt or SetDesTxtNull to
 * fill the shared description text. SetUnLockday re-checks every unlock state later, so the head
 * list and the unlock list must keep the same length and order.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Data;
public class SettingHeads : MonoBehaviour
{
    /// <summary>
    /// 所有的头envent
    /// </summary>
    public List<SettongHead> List_heads;
    /// <summary>
    /// 头像简介text
    /// </summary>
    public Text _desTxt;
    /// <summary>
    /// 头像组的parent
    /// </summary>
    public Transform headParent;
    /// <summary>
    /// 所有简易的类表
    /// </summary>
    public List<string> List_des;
    /// <summary>
    /// 所有解锁日期的列表
    /// </summary>
    private List<byte> List_UnlockDay = new List<byte>();

    /// <summary>
    /// 上一次被选中的头像
    /// </summary>
    [HideInInspector]
    public SettongHead LastSH;
    /// <summary>
    /// 现在被选中的头像
    /// </summary>
    [HideInInspector]
    public SettongHead NowSH;
    void Start()
    {
        InitHeads();
    }
    void Update()
    {

    }
    /// <summary>
    /// 初始化头像
    /// </summary>
    public void InitHeads()
    {
        #region //从数据库中获取头像物件
        // Rows are read in the order the query returns them, and that order becomes each head's
        // number, so row 0 becomes head 0 and shows description 0.
        SqliteDataReader reader = SqLiteConnector.Instance.ExecuteQuery("select des,day from heads");
        while (reader.Read())
        {
            string des = reader.GetString(reader.GetOrdinal("des"));
            byte unlockDay = reader.GetByte(reader.GetOrdinal("day"));
            List_des.Add(des);
            List_UnlockDay.Add(unlockDay);
        }
        reader.Close();
        #endregion

        #region//生成每个头像，并初始化
        GameObject headObje = Resources.Load("Setting/HeaBack") as GameObject;
        for (int i = 0; i < List_des.Count; i++)
        {
            GameObject tempObj = GameObject.Instantiate(headObje) as GameObject;
            tempObj.transform.SetParent(headParent);
            tempObj.transform.localScale = Vector3.one;
            tempObj.transform.localPosition = Vector3.zero;

            SettongHead tempHead = tempObj.GetComponent<SettongHead>();
            tempHead.SetHead((byte)i);
            tempHead.IsUnlock(List_UnlockDay[i]);
            List_heads.Add(tempHead);
        }

        // This is set after all heads are added, which gives the head strip its starting offset of
        // 450 on x.
        headParent.localPosition = new Vector3(450, 0, 0);
    }
    #endregion
    /// <summary>
    /// 设置头像的描述
    /// </summary>
    /// <param name="order"></param>
    public void SetDesTxt(byte order)
    {
        _desTxt.text = List_des[order];
    }
    /// <summary>
    /// 刷新LockDay
    /// </summary>
    public void SetUnLockday()
    {
        // Index i in the unlock list matches index i in List_heads because the same loop in
        // InitHeads filled both lists.
        for (int i = 0; i < List_UnlockDay.Count; i++)
        {
            List_heads[i].IsUnlock(List_UnlockDay[i]);
        }
    }
    /// <summary>
    /// 显示已解锁
    /// </summary>
    public void SetDesTxtNull()
    {
        _desTxt.text = "已解锁";
    }
}
