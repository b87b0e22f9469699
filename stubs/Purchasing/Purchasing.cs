// Stand-in for Unity's purchasing package (not the package itself): the namespace alone, which
// SmoothFollow names in a using.
namespace UnityEngine.Purchasing { }
