// Stand-in for Odin Inspector's SerializedScriptableObject: a plain ScriptableObject here.
using UnityEngine;

namespace Sirenix.OdinInspector
{
    /// <summary>
    /// ScriptableObject whose fields Odin would serialize; plain here.
    /// </summary>
    public class SerializedScriptableObject : ScriptableObject
    {
    }
}
