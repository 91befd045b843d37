/// <summary>
/// Setup's entry point, on an STA thread; hands the arguments to Setup.main.
/// </summary>
static class Program { [System.STAThread] static void Main(string[] args) { com.obrotro.wi.install.Setup.main(args); } }
