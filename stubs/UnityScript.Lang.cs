// Stand-in for the UnityScript.Lang namespace of the Unity 4 engine: the scripts import it and use nothing
// in it, and an empty namespace exists only in the compilation that declares it.
namespace UnityScript.Lang {
}
