// Stand-in for Unity's UI, events and scene management (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.SceneManagement), written from the calls the game's scripts make. Not Unity itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction _call) => calls.Add(_call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() => calls.ToList().ForEach(c => c());
    }
}

namespace UnityEngine.UI {
    public class Button : MonoBehaviour {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public bool interactable = true;
    }

    public class Text : MonoBehaviour {
        public string text = "";
    }

    public class InputField : MonoBehaviour {
        public string text = "";
    }

    public class Image : MonoBehaviour { }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager {
        internal static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        // at once: the current scene goes but for what is kept, the named one is built and woken
        public static void LoadScene(string _name) {
            foreach (var root in Object.objects.Where(o => o.transform.parent == null && !o.kept).ToList()) {
                Object.DestroyNow(root);
            }
            active = new Scene { name = _name };
            Object.Build(() => { Engine.scenes[_name](); return 0; });
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
