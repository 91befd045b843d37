namespace ConsoleMaintenance.Tests { }
