/*
 * Plain field record for one user entry in a message list, with no logic.
 */
namespace WolfKill
{
	public class MessageUserData
	{
		public string name;
		public string iconUrl;
		public string title;
		public string time;
		public int unreadCount;
		public int uid;
		public long intTime;
		public bool isRefused;
	}
}
