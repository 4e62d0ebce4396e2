// Plain stand-in for the Unity engine's built-in components and services (UnityEngine): they keep
// the plain state the game's scripts set and read; there is no renderer, physics, audio or
// navigation behind them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				GameObject camera = GameObject.FindWithTag("MainCamera");
				return camera == null ? null : camera.GetComponent<Camera>();
			}
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		public readonly float normalizedTime;

		internal AnimatorStateInfo(string state, float normalizedTime) { this.state = state; this.normalizedTime = normalizedTime; }
		public bool IsName(string name) { return state != null && state == name; }
	}

	public struct AnimatorTransitionInfo
	{
		public float normalizedTime;
	}

	/// <summary>Parameters and the state last played; a state's clip lasts one second.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state;
		float stateStart;
		public float speed = 1f;

		public void SetTrigger(string name) { parameters[name] = true; }
		public bool GetBool(string name) { object value; return parameters.TryGetValue(name, out value) && (bool)value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { object value; return parameters.TryGetValue(name, out value) ? (int)value : 0; }
		public float GetFloat(string name) { object value; return parameters.TryGetValue(name, out value) ? (float)value : 0f; }

		public void Play(string stateName)
		{
			state = stateName;
			stateStart = Time.time;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state, (Time.time - stateStart) * speed); }
		/// <summary>
		/// Always reports no next state and a zero transition in this stub, unlike Unity, which
		/// reports them while a transition runs.
		/// </summary>
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(null, 0f); }
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return new AnimatorTransitionInfo(); }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true, freezeRotation;
		public Vector3 velocity;
		public float mass = 1f;
	}

	public class Collider : Component
	{
		public bool isTrigger, enabled = true;
	}

	public class CapsuleCollider : Collider { }

	public class CharacterJoint : Component
	{
		public Rigidbody connectedBody;
	}

	public class NavMeshAgent : Behaviour
	{
		public float baseOffset;
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Mesh : Object
	{
		public int[] triangles = new int[0];
	}

	/// <summary>Each renderer holds its own material copies, as Renderer.material makes them.</summary>
	public class Renderer : Component
	{
		public bool enabled = true, isVisible;
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh = new Mesh();
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		/// <summary>
		/// volumeScale is ignored and nothing plays; the clip is only recorded in played.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(clip); }
	}

	public class LODGroup : Component
	{
		public int forcedLevel = -1;
		public void ForceLOD(int index) { forcedLevel = index; }
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool interactable = true, blocksRaycasts = true;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
	}

	public static class Physics
	{
		// There is no physics world here, so a ray hits nothing.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class SystemInfo
	{
		// This machine's memory in MB; the host may set another.
		public static int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
	}

	public static class Application
	{
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TRexPack");
		public static string lastOpenedURL;

		/// <summary>
		/// Only raises the host's quit flag, where Unity's Quit ends the player.
		/// </summary>
		public static void Quit() { EngineHost.QuitRequested = true; }
		public static void OpenURL(string url) { lastOpenedURL = url; }
	}
}
