// Stand-in for TextMesh Pro (TMPro): the scripts import it and use nothing from it.
namespace TMPro { }
