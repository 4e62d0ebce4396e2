using UnityEngine;

/// <summary>
/// Base of every animal in the scene; it holds the Animator that Player caches in Start.
/// </summary>
public class Charactor : MonoBehaviour {
	public Animator CharactorAnimator;
}
