// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the messages and coroutines are run by PlayerLoop.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        /// <summary>Set once PlayerLoop has taken the component in (Awake pending or done).</summary>
        internal bool added;
        internal bool awoken;

        public Component GetComponent(System.Type type) { return gameObject.GetComponent(type); }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour m && awoken && gameObject.activeInHierarchy)
                    Messages.Send(m, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }

        /// <summary>Calls the named method after time seconds (a coroutine of this component).</summary>
        public void Invoke(string methodName, float time)
        {
            // Here the call runs on a coroutine tagged with the method name, which CancelInvoke
            // matches; Unity schedules Invoke apart from coroutines.
            var c = StartCoroutine(InvokeLater(methodName, time));
            if (c != null) c.invokeName = methodName;
        }

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Messages.Send(this, methodName);
        }

        public void CancelInvoke(string methodName) { PlayerLoop.StopCoroutines(this, c => c.invokeName == methodName); }
    }
}
