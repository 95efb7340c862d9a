// Part of the Unity stand-in, not Unity API: the host's player loop. It runs frames of simulated time (1/60 s each):
// Start, Update, coroutines, LateUpdate, destruction, end-of-frame coroutines; and it reads the player's commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const int FramesPerCommand = 120;
        internal const float FrameTime = 1f / 60;

        internal static int frame;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysPending = new HashSet<KeyCode>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static bool quitRequested;

        /// <summary>True once OnApplicationQuit has been sent; no frame runs after it.</summary>
        static bool HasQuit;

        /// <summary>Runs the first frames, then one command per line until "quit", Application.Quit() or the end of the input.</summary>
        public static void Run(TextReader input)
        {
            Frames(FramesPerCommand);
            string line;
            while (!HasQuit && (line = input.ReadLine()) != null) Command(line);
            Quit();
        }

        /// <summary>Runs one player's command, then 120 frames; false once the game has quit.</summary>
        public static bool Command(string line)
        {
            var parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || HasQuit) return !HasQuit;
            Console.WriteLine("> " + line.Trim());
            var rest = line.Trim().Substring(parts[0].Length).Trim();
            switch (parts[0])
            {
                case "frames": Frames(int.Parse(rest)); break;
                case "show": Show(); break;
                case "click":
                    bool twice = parts.Length > 2 && parts[parts.Length - 1] == "2";
                    Click(twice ? rest.Substring(0, rest.Length - 1).Trim() : rest, twice ? 2 : 1);
                    break;
                case "drag": Drag(parts[1], parts[2]); break;
                case "key": keysPending.Add((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
                case "focus": Broadcast("OnApplicationFocus", rest == "on"); break;
                case "add":
                    var type = FindType(rest);
                    if (type == null) Console.WriteLine("add: no component type " + rest);
                    else new GameObject(type.Name).AddComponent(type);
                    break;
                case "quit": Quit(); return false;
                default: Console.WriteLine("unknown command: " + line); break;
            }
            Frames(FramesPerCommand);
            return !HasQuit;
        }

        /// <summary>Runs n frames, fewer if the game quits.</summary>
        public static void Frames(int n)
        {
            for (int i = 0; i < n && !HasQuit; i++)
            {
                Frame();
                if (quitRequested) Quit();
            }
        }

        /// <summary>Sends OnApplicationQuit to every component, saves PlayerPrefs (as Unity does on quitting) and stops the loop.</summary>
        static void Quit()
        {
            if (HasQuit) return;
            Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
            HasQuit = true;
        }

        /// <summary>A component type found by name (full name first) in the loaded assemblies that use the stand-in.</summary>
        internal static Type FindType(string name)
        {
            var stubs = typeof(Object).Assembly;
            var types = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a == stubs || a.GetReferencedAssemblies().Any(r => r.Name == stubs.GetName().Name))
                .SelectMany(a => a.GetTypes())
                .Where(t => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract).ToList();
            return types.FirstOrDefault(t => t.FullName == name) ?? types.FirstOrDefault(t => t.Name == name);
        }

        static void Frame()
        {
            frame++;
            keysDown = keysPending;
            keysPending = new HashSet<KeyCode>();
            foreach (var m in pendingStart.ToArray())
            {
                if (m.destroyed) pendingStart.Remove(m);
                else if (m.awoken && m.isActiveAndEnabled)
                {
                    pendingStart.Remove(m);
                    m.started = true;
                    if (Messages.Call(m, "Start", null, out var result) && result is IEnumerator e) StartCoroutine(m, e);
                }
            }
            // Only Update and LateUpdate are sent here, with coroutines between them; no
            // FixedUpdate, physics or rendering step runs in a frame as it does in Unity.
            Each("Update");
            RunCoroutines(false);
            Each("LateUpdate");
            foreach (var d in destroyQueue.ToArray())
                if (d.Value <= Time.time + 1e-4f)
                {
                    destroyQueue.Remove(d);
                    DestroyNow(d.Key);
                }
            RunCoroutines(true);
        }

        static void Each(string message)
        {
            foreach (var go in GameObject.Scene.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour m && m.started && !m.destroyed && m.isActiveAndEnabled) Messages.Send(m, message);
        }

        static void Broadcast(string message, object arg)
        {
            foreach (var go in GameObject.Scene.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour m && m.awoken && !m.destroyed && go.activeInHierarchy)
                        Messages.Send(m, message, arg);
        }

        internal static void Added(Component c)
        {
            c.added = true;
            if (!(c is MonoBehaviour m) || c.gameObject.isAsset) return;
            pendingStart.Add(m);
            if (!c.gameObject.activeInHierarchy) return;
            m.awoken = true;
            Messages.Send(m, "Awake");
            if (m.enabled && !m.destroyed) Messages.Send(m, "OnEnable");
        }

        /// <summary>After SetActive or SetParent: Awake (first time), OnEnable or OnDisable down the hierarchy; deactivation stops coroutines.</summary>
        internal static void ActivityChanged(GameObject go, bool was)
        {
            if (go.activeInHierarchy != was) Walk(go, !was);
        }

        static void Walk(GameObject go, bool active)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour m) || !m.added || m.destroyed) continue;
                if (active)
                {
                    if (!m.awoken)
                    {
                        m.awoken = true;
                        Messages.Send(m, "Awake");
                    }
                    if (m.enabled) Messages.Send(m, "OnEnable");
                }
                else
                {
                    if (m.enabled && m.awoken) Messages.Send(m, "OnDisable");
                    StopCoroutines(m, r => true);
                }
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Walk(child.gameObject, active);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) DestroyComponent(c, active);
                go.transform.parent?.children.Remove(go.transform);
                GameObject.Scene.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                // A Transform is left in place without any message, whereas Unity logs an error
                // that a Transform can't be destroyed and the game object should be destroyed
                // instead.
                if (c is Transform) return;
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour m)
            {
                if (active && m.enabled && m.awoken) Messages.Send(m, "OnDisable");
                if (m.awoken) Messages.Send(m, "OnDestroy");
                StopCoroutines(m, r => true);
                pendingStart.Remove(m);
            }
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.ToArray())
                if (c.owner == (object)owner && which(c))
                {
                    c.done = true;
                    coroutines.Remove(c);
                }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.endOfFrame == endOfFrame && c.wait != null && c.wait()) Step(c);
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Runs the coroutine until it yields something to wait for; a yielded enumerator runs nested, at once.</summary>
        static void Step(Coroutine c)
        {
            c.wait = null;
            c.endOfFrame = false;
            while (c.stack.Count > 0 && !c.done)
            {
                var top = c.stack.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        c.stack.Pop();
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                int next = frame + 1;
                switch (top.Current)
                {
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        continue;
                    case WaitForSeconds w:
                        float until = Time.time + w.seconds - 1e-4f;
                        c.wait = () => frame >= next && Time.time >= until;
                        return;
                    case WaitForEndOfFrame _:
                        c.endOfFrame = true;
                        c.wait = () => true;
                        return;
                    case Coroutine other:
                        c.wait = () => other.done;
                        return;
                    case AsyncOperation op:
                        c.wait = () => op.isDone;
                        return;
                    default:
                        c.wait = () => frame >= next;
                        return;
                }
            }
            c.done = true;
        }

        internal static bool KeyDown(KeyCode key) { return keysDown.Contains(key); }

        static IEnumerable<Transform> All()
        {
            return GameObject.Scene.Where(go => go.transform.parent == null).SelectMany(go => Tree(go.transform));
        }

        static IEnumerable<Transform> Tree(Transform t)
        {
            yield return t;
            foreach (var child in t.children.ToArray())
                foreach (var d in Tree(child)) yield return d;
        }

        /// <summary>The first active object whose name or path ends with the given name or path, matched as GameObject.Find matches.</summary>
        static GameObject Lookup(string name)
        {
            var parts = name.Split('/');
            var found = All().FirstOrDefault(t => t.gameObject.activeInHierarchy && Transform.PathMatches(t, parts));
            if (found == null) Console.WriteLine("no active object " + name);
            return found?.gameObject;
        }

        /// <summary>The object itself or its nearest parent with a handler of type T, as Unity's event system finds it.</summary>
        static GameObject Handler<T>(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
                if (t.GetComponents<T>().Any(h => !(h is Behaviour b) || b.isActiveAndEnabled)) return t.gameObject;
            return null;
        }

        static void Send<T>(GameObject go, Action<T> call)
        {
            if (go == null) return;
            foreach (var h in go.GetComponents<T>())
                if (!(h is Behaviour b) || b.isActiveAndEnabled)
                {
                    try { call(h); }
                    catch (Exception e) { Debug.LogException(e); }
                }
        }

        static void Click(string name, int count)
        {
            // The object is found by its name or path, not by a raycast from a screen point, so a
            // click also reaches objects that Unity's event system would miss, such as one covered
            // by another graphic or one whose graphic has raycastTarget off.
            var go = Lookup(name);
            if (go == null) return;
            // Only OnPointerClick is sent, with no pointer enter, down or up events before it as
            // Unity's input module sends; a double click is two calls, with clickCount 1 and then
            // 2.
            var target = Handler<IPointerClickHandler>(go);
            for (int i = 1; i <= count; i++)
            {
                var data = new PointerEventData(EventSystem.current) { clickCount = i, position = go.transform.position };
                Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
            }
        }

        static void Drag(string from, string to)
        {
            var a = Lookup(from);
            var b = Lookup(to);
            if (a == null || b == null) return;
            var data = new PointerEventData(EventSystem.current)
            {
                pressPosition = a.transform.position, position = b.transform.position,
                delta = b.transform.position - a.transform.position, pointerDrag = a
            };
            // The whole drag happens in this one call, with no frames between its steps, and
            // OnDrop comes after OnEndDrag; Unity's input module spreads a drag over frames and
            // sends OnDrop before OnEndDrag.
            Send<IBeginDragHandler>(Handler<IBeginDragHandler>(a), h => h.OnBeginDrag(data));
            Send<IDragHandler>(Handler<IDragHandler>(a), h => h.OnDrag(data));
            Send<IEndDragHandler>(Handler<IEndDragHandler>(a), h => h.OnEndDrag(data));
            Send<IDropHandler>(Handler<IDropHandler>(b), h => h.OnDrop(data));
        }

        /// <summary>Prints every active object under the root canvas, indented, with what it shows.</summary>
        static void Show()
        {
            var root = GameObject.FindGameObjectWithTag("RootCanvas");
            if (root != null) Print(root.transform, 0);
        }

        static void Print(Transform t, int depth)
        {
            if (!t.gameObject.activeInHierarchy) return;
            var line = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
            foreach (var c in t.gameObject.components)
            {
                if (c is Behaviour b && !b.enabled) continue;
                if (c is Text text) line.Append(" \"").Append((text.text ?? "").Replace("\n", "\\n")).Append('"');
                if (c is Image image && image.sprite != null) line.Append(" <").Append(image.sprite.name).Append('>');
                if (c is Button button) line.Append(button.interactable ? " [button]" : " [button off]");
                if (c is Toggle toggle) line.Append(toggle.isOn ? " [toggle on]" : " [toggle off]");
            }
            Console.WriteLine(line);
            foreach (var child in t.children.ToArray()) Print(child, depth + 1);
        }
    }
}
