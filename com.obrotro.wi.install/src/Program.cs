/// <summary>
/// Entry point of the site manager; hands the arguments to SiteMgr.main.
/// </summary>
static class Program { static void Main(string[] args) { com.obrotro.wi.install.SiteMgr.main(args); } }
