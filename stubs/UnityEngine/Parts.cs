// A stand-in for the Unity engine: camera, screen, input, time, quitting, the plain components and
// the UI text and scene loading that the game's scripts use.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Component
    {
        /// <summary>
        /// The active camera tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }

        /// <summary>
        /// Maps screen pixels through an orthographic camera of size 5 centred on the screen.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * 5f / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unitsPerPixel, centre.y + (position.y - Screen.height / 2f) * unitsPerPixel, centre.z + position.z);
        }
    }

    /// <summary>
    /// Starts windowed at the desktop's size.
    /// </summary>
    public static class Screen
    {
        public static bool fullScreen;
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    /// <summary>
    /// The host sets the mouse and the keys held.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly HashSet<string> held = new HashSet<string>();

        public static bool GetKey(string name)
        {
            return held.Contains(name);
        }
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    /// <summary>
    /// One frame runs one fixed step.
    /// </summary>
    public static class Time
    {
        public static float deltaTime
        {
            get { return 0.02f; }
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Collider2D : Component
    {
    }

    public class Rigidbody2D : Component
    {
    }

    public class Canvas : Component
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame the loaded scene's objects go and the named one is built afresh.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.loading = sceneName;
        }
    }
}
