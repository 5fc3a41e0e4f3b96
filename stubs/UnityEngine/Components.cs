// Stand-in for Unity's built-in components and assets: they hold what the scripts set, so the
// host can show it; nothing is drawn, animated or simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An orthographic camera; main is the active one tagged MainCamera.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) * unit, eye.y + (position.y - Screen.height / 2f) * unit, eye.z + position.z);
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public List<string> triggers = new List<string>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class LineRenderer : Renderer
    {
        public Material material;
        public float width;
        public Vector3[] positions = new Vector3[0];

        /// <summary>
        /// The end width is ignored in this stub, unlike Unity's LineRenderer, which narrows from
        /// the start width to the end width.
        /// </summary>
        public void SetWidth(float start, float end) => width = start;

        public void SetVertexCount(int count) => Array.Resize(ref positions, count);

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        /// <summary>
        /// The force goes straight into velocity in this stub, unlike Unity, which scales it by
        /// mass and the physics step.
        /// </summary>
        public void AddForce(Vector2 force) => velocity = velocity + force;
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collision2D : Component
    {
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public class RectTransform : Transform
    {
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class Material : Object
    {
        public Material(string name) => this.name = name;
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }

        /// <summary>
        /// Copies no pixels in this stub, unlike Unity, which reads them from the screen into the
        /// texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Sprite overrideSprite;
    }
}
