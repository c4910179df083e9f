// Stand-in for the Unity engine: the UI components that src/ uses, scene management, and the
// Audio and EventSystems namespaces that the scripts only import.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;
    }

    public class Dropdown : Behaviour
    {
        /// <summary>
        /// Setting value here neither refreshes the caption nor calls onValueChanged, as Unity's
        /// Dropdown does.
        /// </summary>
        public int value;
        public List<string> options = new List<string>();
        public Text captionText;
        public Action<int> onValueChanged;

        public void RefreshShownValue() { captionText.text = options[value]; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.scenes[Engine.active].name, buildIndex = Engine.active };
        public static void LoadScene(int sceneBuildIndex) { Engine.pending = sceneBuildIndex; }
        public static void LoadScene(string sceneName) { Engine.pending = Engine.scenes.FindIndex(s => s.name == sceneName); }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem { }
}
