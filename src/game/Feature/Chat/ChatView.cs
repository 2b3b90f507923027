/*
 * Chat popup that, on its first show, attaches ChatMainPanel and ChatAlertPanel to its "MainPanel"
 * and "AlertPanel" children and exposes them.
 */
using UnityEngine;

	public class ChatView : PopContainer
	{
		public ChatMainPanel chatMain;
		public ChatAlertPanel chatAlert;

		private bool mInitDone;

		public ChatView()
		{
		}

		protected override void ToShow()
		{
			base.ToShow();
			if (isShowing && !mInitDone)
			{
				mInitDone = true;
				chatMain = FindChild("MainPanel").AddComponent<ChatMainPanel>();
				chatAlert = FindChild("AlertPanel").AddComponent<ChatAlertPanel>();
			}
		}
	}
