/*
 * Root mail popup; on Awake it attaches the list and detail panels that MailController shows and
 * hides.
 */
using UnityEngine;

public class MailView : PopContainer
{
    public MailBoxPanel mailBoxPanel;
    public MailDetailPanel mailDetailPanel;

    void Awake()
    {
        mailBoxPanel = Find("MailBoxPanel").AddComponent<MailBoxPanel>();
        mailDetailPanel = Find("MailDetailPanel").AddComponent<MailDetailPanel>();
    }


}
