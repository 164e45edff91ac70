using System.Web;
using System.Security.Cryptography;
using WinFrmTalk.Model;

namespace WinFrmTalk.Helper
{
	internal class RoomUtils
	{
		public static void AddCopyRoom(string userJid)
		{
		}
		/// <summary>
		/// 用户是不是存在
		/// </summary>
		/// <returns><c>true</c>, if not copy room was ised, <c>false</c> otherwise.</returns>
		internal static bool IsNotCopyRoom (Friend chooseTarget)
		{
			// Always returns false, whatever the target.
			return false;
		}
	}
}
