// Stand-in for the namespaces Boo.Lang and UnityScript.Lang, which the Unity engine brought along and
// no registry serves: the scripts only name them in a using directive, and nothing in them is called.
namespace Boo.Lang { }
namespace UnityScript.Lang { }
