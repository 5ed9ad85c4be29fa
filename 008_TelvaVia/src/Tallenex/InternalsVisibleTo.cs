// The test project reaches the internal Tallenex classes (MuiManager, Mui controls, MyParameter).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("TelvaVia.Tests")]
