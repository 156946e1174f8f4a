// Stand-ins for Unity's renderers, sprites, materials and particle systems: they keep what the game sets, but a material drops its values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public void SetColor(string propertyName, Color value)
        {
        }

        public void SetFloat(string propertyName, float value)
        {
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        [System.NonSerialized]
        private Material ownMaterial;

        public Material material
        {
            get { return ownMaterial ?? (ownMaterial = new Material()); }
            set { ownMaterial = value; }
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));

        /// <summary>
        /// A blank placeholder one unit square.
        /// </summary>
        public static Sprite Create()
        {
            return new Sprite { name = "blank" };
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite = Sprite.Create();
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public bool useWorldSpace = true;
        public List<Vector3> positions = new List<Vector3>();

        public int positionCount
        {
            get { return positions.Count; }
            set
            {
                while (positions.Count < value)
                {
                    positions.Add(Vector3.zero);
                }
                positions.RemoveRange(value, positions.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Count)
            {
                // A larger index grows the list, where Unity reports an out-of-range index.
                positionCount = index + 1;
            }
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    /// <summary>
    /// Plays on activation like a particle system with play-on-awake, and is alive for duration plus
    /// startLifetime seconds of scaled time after Play.
    /// </summary>
    public class ParticleSystem : MonoBehaviour
    {
        public bool playOnAwake = true;
        public bool loop;
        public float duration = 1f;
        public float startLifetime = 1f;
        private bool playing;
        private float playTime;

        public bool isStopped
        {
            // Only Stop makes this true, so it stays false after a system that does not loop runs
            // out; Unity reports such a system as stopped.
            get { return !playing; }
        }

        public bool IsAlive()
        {
            return playing && (loop || Time.time - playTime < duration + startLifetime);
        }

        public void Play()
        {
            playing = true;
            playTime = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }

        private void OnEnable()
        {
            if (playOnAwake)
            {
                Play();
            }
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class ParticleRenderer : Renderer
    {
    }
}
