/*
 * Item detail popup: ShowItem fills the name and description from BagModel for a template id and
 * shows the object, and any click on the object hides it again.
 */
using UnityEngine;

//物品详情, 点击关闭
public class UIItemDetail : MonoBehaviour
{
    public void ShowItem(int templateId)
    {
        GameUITools.FindChild<UILabel>(gameObject, "l_name").text = BagModel.GetItemTemplate(templateId).name;
        GameUITools.FindChild<UILabel>(gameObject, "l_desc").text = BagModel.GetItemDescribe(templateId);
        UIEventListener.Get(gameObject).onClick = go => gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
}
