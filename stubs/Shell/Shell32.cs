// Stand-in for the COM library Shell32 (there is no Windows shell here): only what SearchHelper
// calls. Windows() lists the stand-in browser windows open in this process.
namespace Shell32
{
	public interface Shell
	{
		object Windows();
	}

	public class ShellClass : Shell
	{
		public object Windows()
		{
			return new SHDocVw.ShellWindows();
		}
	}
}
