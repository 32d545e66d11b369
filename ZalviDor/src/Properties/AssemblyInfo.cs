using System.Runtime.CompilerServices;

// The tests drive the menu sync (SincProdutos and the Model* classes) as the timer does.
[assembly: InternalsVisibleTo("Tests")]
