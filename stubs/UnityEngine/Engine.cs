// Stand-in for the Unity player: resources, the frame loop, and the console as its screen
// (show, click N, type N TEXT, quit). Not Unity itself.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine {
    public static class Resources {
        // a prefab: one GameObject a line, children indented by two spaces, then its components by
        // class name, each followed by its fields that name another object of the prefab (field=Name)
        public static Object Load(string _path) {
            // Prefabs are read at run time as text files from a Resources folder beside the
            // program, unlike Unity, which packs its Resources assets into the build.
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", _path + ".prefab");
            return File.Exists(file) ? new GameObject(Path.GetFileName(_path), false) { prefab = File.ReadAllLines(file) } : null;
        }

        internal static GameObject Build(string _name, string[] _lines) => Object.Build(() => {
            var made = new List<GameObject>();
            var path = new List<GameObject>();
            var fields = new List<(Component owner, string field, string target)>();
            foreach (var line in _lines.Where(l => l.Trim() != "")) {
                var words = line.Trim().Split(' ');
                int depth = (line.Length - line.TrimStart().Length) / 2;
                var obj = new GameObject(words[0]);
                path.RemoveRange(depth, path.Count - depth);
                obj.transform.SetParent(depth > 0 ? path[depth - 1].transform : null);
                path.Add(obj);
                made.Add(obj);
                Component owner = null;
                foreach (var word in words.Skip(1)) {
                    var pair = word.Split('=');
                    if (pair.Length == 2) {
                        fields.Add((owner, pair[0], pair[1]));
                    } else {
                        owner = obj.AddComponent(AppDomain.CurrentDomain.GetAssemblies()
                            .Select(a => a.GetType(word) ?? a.GetType("UnityEngine.UI." + word)).First(t => t != null));
                    }
                }
            }
            foreach (var (owner, field, target) in fields) {
                var info = owner.GetType().GetField(field);
                var obj = made.First(o => o.name == target);
                info.SetValue(owner, info.FieldType == typeof(GameObject) ? obj : obj.GetComponent(info.FieldType));
            }
            made[0].name = _name + "(Clone)";
            return made[0];
        });
    }

    // The stand-in's own calls: the scenes by name (its build settings) and the frame loop.
    public static class Engine {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void AddScene(string _name, Action _build) => scenes[_name] = _build;

        // a script's method by name, public or not
        public static MethodInfo Method(Component _target, string _name) =>
            _target.GetType().GetMethod(_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        // Calls a script's message if it has one; what it throws is printed and the frame goes on.
        public static void Send(Component _target, string _message, params object[] _args) {
            var method = Method(_target, _message);
            try {
                method?.Invoke(_target, method.GetParameters().Length == 0 ? null : _args);
            } catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException);
            }
        }

        public static void Run() {
            var input = new ConcurrentQueue<string>();
            new Thread(() => {
                string line;
                while ((line = Console.ReadLine()) != null) input.Enqueue(line);
                input.Enqueue("quit");
            }) { IsBackground = true }.Start();
            while (true) {
                var live = Object.FindObjectsOfType<MonoBehaviour>();
                // Start goes to every script on an active object. Unity also requires the script
                // to be enabled, and this stub has no such flag.
                foreach (var b in live.Where(b => b && !b.started && b.gameObject.activeInHierarchy)) {
                    b.started = true;
                    Send(b, "Start");
                }
                while (input.TryDequeue(out var line)) {
                    if (!Command(line)) return;
                }
                foreach (var b in live.Where(b => b && b.started && b.gameObject.activeInHierarchy)) {
                    Send(b, "Update");
                }
                Object.EndFrame();
                Thread.Sleep(30);
            }
        }

        private static bool Command(string _line) {
            var words = _line.Trim().Split(' ', 3);
            var screen = new List<(Component item, string text)>();
            foreach (var root in Object.objects.Where(o => o.transform.parent == null).ToList()) {
                Show(root, screen);
            }
            int.TryParse(words.Length > 1 ? words[1] : "", out int n);
            var item = n >= 1 && n <= screen.Count ? screen[n - 1].item : null;
            switch (words[0]) {
                case "quit":
                    return false;
                case "show":
                    Console.Write($"== {SceneManager.active.name} ({screen.Count})\n" + string.Concat(screen.Select((s, i) => $"{i + 1}. {s.text}\n")));
                    break;
                case "click" when item is Button button:
                    if (!button.interactable) {
                        Console.WriteLine($"button {n} is not interactable");
                    } else try {
                        button.onClick.Invoke();
                    } catch (Exception e) {
                        Debug.LogError(e);
                    }
                    break;
                case "type" when item is InputField field:
                    field.text = words.Length > 2 ? words[2] : "";
                    break;
                default:
                    Console.WriteLine("commands: show, click N (a button), type N TEXT (an input field), quit");
                    break;
            }
            return true;
        }

        // a button lists the texts beneath it; hidden objects and what is beneath them are left out
        private static void Show(GameObject _obj, List<(Component, string)> _screen) {
            if (!_obj.activeSelf) return;
            string Quote(Text _text) => "\"" + _text.text + "\"";
            var button = _obj.GetComponent<Button>();
            if (button != null) {
                var texts = string.Join(" ", _obj.GetComponentsInChildren<Text>().Select(Quote));
                _screen.Add((button, $"button {_obj.name}: {texts}" + (button.interactable ? "" : " (off)")));
                return;
            }
            var field = _obj.GetComponent<InputField>();
            if (field != null) _screen.Add((field, $"input {_obj.name}: \"{field.text}\""));
            var text = _obj.GetComponent<Text>();
            if (text != null) _screen.Add((text, $"text {_obj.name}: {Quote(text)}"));
            foreach (Transform child in _obj.transform) {
                Show(child.gameObject, _screen);
            }
        }
    }
}
