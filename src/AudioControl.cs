/*
 * Plays or stops sounds by name. The last AudioControl to wake becomes the shared Instance. Each
 * call touches every source whose object has that name, and none if no name matches.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour {

	public static AudioControl Instance;
	// The game's sounds, each known by its object's name.
	public AudioSource[] sounds;

	void Awake () {
		Instance = this;
	}

	public void OpenSound (string _name) {
		foreach (AudioSource _sound in sounds) {
			if (_sound.gameObject.name == _name) {
				_sound.Play ();
			}
		}
	}

	public void StopSound (string _name) {
		foreach (AudioSource _sound in sounds) {
			if (_sound.gameObject.name == _name) {
				_sound.Stop ();
			}
		}
	}
}
