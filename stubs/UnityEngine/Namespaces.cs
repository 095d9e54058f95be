// Stand-in for the Unity engine (UnityEngine): the namespaces UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems, empty here, so that their usings compile.
namespace UnityEngine.UI { internal class Placeholder { } }
namespace UnityEngine.Events { internal class Placeholder { } }
namespace UnityEngine.EventSystems { internal class Placeholder { } }
