/*
 * Write-only setters: Money looks up the child sprite name under "cost_" plus the enum's id, and
 * Number writes the child label text.
 */
using UnityEngine;

//货币图标和数量
public class UIMoney : MonoBehaviour
{
    public MoneyType.Type Money
    {
        set { GetComponentInChildren<UISprite>(true).spriteName = ResConst.COMMON_NAME_DIC["cost_" + (int)value]; }
    }

    public int Number
    {
        set { GetComponentInChildren<UILabel>(true).text = value.ToString(); }
    }
}
