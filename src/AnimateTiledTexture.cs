using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a sprite sheet of columns x rows frames on this object's material, once per Play(), left
/// to right and top to bottom. At the end every registered callback is called.
/// </summary>
public class AnimateTiledTexture : MonoBehaviour
{
	public int columns = 2;
	public int rows = 2;
	public float framesPerSecond = 10f;

	// Not copied to clones: each copy has callbacks of its own
	[NonSerialized]
	private List<Action> callbacks = new List<Action>();
	private bool isPlaying = false;
	private float playTime;

	public void RegisterCallback(Action callback) {
		callbacks.Add(callback);
	}

	public void UnRegisterCallback(Action callback) {
		callbacks.Remove(callback);
	}

	/// <summary>
	/// Starts from the first frame, also when already playing.
	/// </summary>
	public void Play() {
		isPlaying = true;
		playTime = 0f;
		renderer.material.mainTextureScale = new Vector2(1f / columns, 1f / rows);
		showFrame(0);
	}

	void Update() {
		if (!isPlaying) return;

		playTime += Time.deltaTime;
		int frame = (int)(playTime * framesPerSecond);
		if (frame < columns * rows) {
			showFrame(frame);
			return;
		}

		// Back to the first frame, the resting one.
		isPlaying = false;
		showFrame(0);

		// A copy, as callbacks may unregister themselves or Play() again.
		foreach (Action callback in callbacks.ToArray()) {
			callback();
		}
	}

	private void showFrame(int frame) {
		// Texture offsets count from the bottom, the frames from the top row.
		int column = frame % columns;
		int row = rows - 1 - frame / columns;
		renderer.material.mainTextureOffset = new Vector2((float)column / columns, (float)row / rows);
	}
}
