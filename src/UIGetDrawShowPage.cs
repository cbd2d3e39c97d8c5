/*
 * A popup that lists rewards. Awake finds the grid and its template cell and wires the close
 * button to Hide. Refresh then rebuilds the grid from the page data, a List of PropVo, with one
 * cloned cell per item.
 */
using System.Collections.Generic;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The reward page listing the items given (data: a List of PropVo).</summary>
public class UIGetDrawShowPage : TTUIPage
{
    Transform m_Grid;
    GameObject m_Item;

    public UIGetDrawShowPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UIGetDrawShowPage";
    }

    public override void Awake(GameObject go)
    {
        m_Grid = go.transform.Find("Grid");
        m_Item = m_Grid.Find("Item").gameObject;
        go.transform.Find("CloseBtn").GetComponent<Button>().onClick.AddListener(Hide);
    }

    /// <summary>
    /// 每个物品一格:图标,名字,数量
    /// </summary>
    public override void Refresh()
    {
        // Removes the cells made by the previous Refresh but keeps the template, which every new
        // cell is cloned from, so repeated refreshes do not pile up old rows.
        for (int i = m_Grid.childCount - 1; i >= 0; i--)
        {
            if (m_Grid.GetChild(i).gameObject != m_Item)
                Object.Destroy(m_Grid.GetChild(i).gameObject);
        }
        foreach (PropVo vo in (List<PropVo>)data)
        {
            GameObject cell = Object.Instantiate(m_Item, m_Grid);
            cell.name = vo.ID.ToString();
            // Switched on explicitly because a clone copies the template's active state.
            cell.SetActive(true);
            UIResourceLoadMgr.LoadAsset_Sprite("Item/" + vo.Icon, null, cell.transform.Find("Icon").GetComponent<Image>());
            cell.transform.Find("Name").GetComponent<Text>().text = vo.Name;
            // A Count of 3 shows as x3.
            cell.transform.Find("Count").GetComponent<Text>().text = "x" + vo.Count;
        }
    }
}
