using System.Runtime.CompilerServices;

// The tests drive the print and export paths of the viewer without its dialogs.
[assembly: InternalsVisibleTo("Tests")]
