/*
 * Redeems an activity code typed into an input field. An empty entry shows the input-error tip at
 * once; otherwise the code is posted to the server as a signed request. On success, the returned
 * item list becomes PropVo entries, each named from the local SQLite item table, and is shown in a
 * reward page. On failure, the server's message appears in the tip text, or the fixed error tip if
 * the message can't be read. The tip is cleared whenever the panel is enabled or the input
 * changes.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ActiveCodingCtr : MonoBehaviour {
    public InputField m_InputField;

    public UnityEngine.UI.Text m_Tips;

    private static DELE_VOID_JsonData jsonCallback;

    void OnEnable() {
        m_Tips.text = string.Empty;
    }

    // Use this for initialization
    void Start() {
        m_InputField.onValueChanged.AddListener((v) => {
            m_Tips.text = string.Empty;
        });
    }

    public void OnClick() {
        string activity_code = m_InputField.text;
        if(string.IsNullOrEmpty(activity_code)) {
            m_Tips.text = "*输入错误，请重新输入";
            return;
        }
        WWWForm form = new WWWForm();
        form.AddField("activity_code", activity_code);
        NetLinkerManager.Http_Post_Bytes_Sign("steam/activity_code/use", form, (JsonData sujd) => {
                #region
                            // The success payload's "data" is read as an array whose elements
                            // carry "itemid" and "count", each parsed through its string form; for
                            // example, itemid 1001 with count 3 gives ID 1001, Icon "1001" and
                            // Count 3.
                            JsonData data = sujd["data"];
                            List<PropVo> listVo = new List<PropVo>();
                            for(int i = 0; i < data.Count; i++) {
                                JsonData d = data[i];
                                PropVo vo = new PropVo();
                                string ids = d["itemid"].ToString();
                                int count = int.Parse(d["count"].ToString());
                                vo.Count = count;
                                vo.ID = int.Parse(ids);
                                vo.Icon = vo.ID.ToString();
                                SqliteDataReader sqlreader = SqLiteConnector.Instance.ExecuteQuery("select explain,name,sell from item where id = " + vo.ID);
                                // An item id missing from the table leaves the name empty.
                                if (sqlreader.Read()) {
                                string explain = sqlreader.GetString(sqlreader.GetOrdinal("explain"));
                                vo.Name = sqlreader.GetString(sqlreader.GetOrdinal("name"));
                                }
                                sqlreader.Close();
                                // Every redeemed entry is given type "2" before it is shown.
                                vo.Type = "2";
                                listVo.Add(vo);
                            }
                            TinyTeam.UI.TTUIPage.ShowPage<UIGetDrawShowPage>(listVo);
                #endregion
            }, (string errjd) => {
                        try {
                            // The error payload is parsed as JSON and its "message" field is shown
                            // after an asterisk; a parse failure or a missing key falls back to
                            // the fixed input-error tip.
                            m_Tips.text = "*" + LitJson.JsonMapper.ToObject(errjd)["message"].ToString();
                        }
                        catch(Exception) {
                            m_Tips.text = "*输入错误，请重新输入";
                        }

                }, 0, true);
        // The field is emptied right after the request call returns, whichever callback follows.
        m_InputField.text = string.Empty;
    }
}
