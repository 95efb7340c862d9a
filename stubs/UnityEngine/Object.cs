// Stand-in for UnityEngine.Object (Unity cannot be had here).
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }
}
