/// <summary>
/// Mail settings: a cap of 30 mails, protocol IDs 15100–15104 for list, attachment claim, delete,
/// read and new-mail sync, and two view names.
/// </summary>
public class MailConst
{
	public const int MAX_MAILS = 30;	//最大邮件数量
	
	// 邮件列表
	public const int S_MAIL_LIST = 15100;
	// 领取附件
	public const int S_GET_MAIL_ITEM = 15101;
	// 删除邮件
	public const int S_REMOVE_MAIL = 15102;
	// 阅读邮件
	public const int S_READ_MAIL = 15103;
	// 新邮件通知
	public const int S_SYNC_MAILS = 15104;
	
	public const string VIEW_TYPE_BOX = "MailBoxPanel";
	public const string VIEW_TYPE_DETAIL = "MailDetail";
	
	public MailConst ()
	{
	}
}
