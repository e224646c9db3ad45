// Stand-in for the Unity engine, written for this project from what the scripts of src/ call:
// the engine's components, its scene manager, URP's Light2D and TMPro's text. Nothing is drawn or heard.
namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Collider2D : Component
    {
    }

    /// <summary>Mass 1, inertia 1, no gravity; angles in degrees.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        private Vector2 force;
        private float torque;

        public void AddForce(Vector2 f) => force += f;
        public void AddTorque(float t) => torque += t;

        /// <summary>Turns the forces of this step into velocity, then moves and turns the object.</summary>
        internal void Step(float dt)
        {
            velocity += force * dt;
            angularVelocity += torque * dt;
            force = new Vector2(0, 0);
            torque = 0;
            transform.position += (Vector3)(velocity * dt);
            transform.Rotate(new Vector3(0, 0, angularVelocity * dt));
        }
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    public class WheelJoint2D : Component
    {
        public JointMotor2D motor;
    }

    public class AreaEffector2D : Component
    {
        public float forceMagnitude;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Every object goes at the end of the frame and the scene's builder runs.</summary>
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
    }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Component
    {
        public float intensity = 1;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
