// Stand-in for Unity (UnityEngine): WWW. There is no network here: every request is done at once with an error.
using System.Text;

namespace UnityEngine
{
	public class WWW
	{
		public string url { get; private set; }
		public bool isDone { get { return true; } }
		public string error { get { return "no network"; } }
		public Texture2D texture { get { return null; } }
		public ThreadPriority threadPriority { get; set; }

		public WWW(string url) { this.url = url; threadPriority = ThreadPriority.Normal; }

		// As Unity: UTF-8 bytes, space as '+', controls, non-ASCII and @&;:<>=?"'/\!#%+$,{}|^[]` as lowercase %xx.
		public static string EscapeURL(string s)
		{
			const string forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				if (b == ' ') sb.Append('+');
				else if (b < 32 || b > 126 || forbidden.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
				else sb.Append((char)b);
			}
			return sb.ToString();
		}
	}
}
