/*
 * Shows a combo counter as the text xN beside a single particle placed at a random one of four
 * screen corners, with the particle's texture chosen by the combo value. The corners are computed
 * once at Start. The display clears itself after one particle lifetime unless a new combo restarts
 * the timer.
 */
using UnityEngine;

public class ComboAnimation : MonoBehaviour
{
	private	const int NUM_OF_TEXTURES = 4;
	private	const int NUM_OF_POSITIONS = 4;

	public	Camera 			camera;
	public	float 			worldOffsetX;
	public	float			worldOffsetY;
	public	GameObject		comboTextObject;
	public	ParticleSystem	comboSystem;

	private CCText 	comboText;
	private	int 	currentCount;
	
	private Vector2[] 	textureOffsets  =  new Vector2[NUM_OF_TEXTURES];
	private	Vector3[] 	possiblePositions = new Vector3[NUM_OF_POSITIONS];

	private void Start()
	{
		if(this.camera == null)
		{
			this.camera = Utils.getCamera("HudCam");
		}
		this.comboText = this.comboTextObject.GetComponent<CCText>();
		
		this.CalculatePositions();
		this.textureOffsets[0] = new Vector2(0.0f, 0.0f);
		this.textureOffsets[1] = new Vector2(0.5f, 0.0f);
		this.textureOffsets[2] = new Vector2(0.0f, 0.5f);
		this.textureOffsets[3] = new Vector2(0.5f, 0.5f);

		this.ResetAnimation();
	}

	public void SpawnComboAtRandomPosition(int combo)
	{
		// Cancelling first means a new combo restarts the clear timer rather than being cleared
		// early by the old one.
		this.CancelInvoke("ResetAnimation");

		if(combo <= 0)
		{
			this.ResetAnimation();
			return;
		}
		
		Vector2 currentOffset;
		// The four offsets step by half the texture in u and v. Combos 1 to 3 use entries 1 to 3,
		// and anything higher uses entry 0, so combo 5 gives offset (0, 0).
		if(combo > 0 && combo < NUM_OF_TEXTURES)
		{
			currentOffset = this.textureOffsets[combo];
		}
		else
		{
			currentOffset = this.textureOffsets[0];
		}

		int position = Random.Range(0, possiblePositions.Length);

		comboSystem.Clear();
		comboText.Text = "x" + combo;
		// sharedMaterial is the material asset itself, so the offset changes for every renderer
		// that uses it.
		comboSystem.renderer.sharedMaterial.mainTextureOffset = currentOffset;
		this.Invoke("ResetAnimation", comboSystem.startLifetime);
		SpawnComboAtPosition(possiblePositions[position]);
	}

	public void ResetAnimation()
	{
		comboText.Text = string.Empty;
		comboSystem.Clear();
		this.CancelInvoke("ResetAnimation");
	}

	/// <summary>
	/// Corners use the screen size at call time and this object's distance from the camera, then
	/// move inward by worldOffsetX/Y: top-left gets +X and -Y, bottom-right gets -X and +Y.
	/// </summary>
	private void CalculatePositions()
	{
		possiblePositions[0] = new Vector3(0, Screen.height, CursorUtils.distanceFromCam(this.gameObject, this.camera));
		possiblePositions[1] = new Vector3(Screen.width, Screen.height, CursorUtils.distanceFromCam(this.gameObject, this.camera));
		possiblePositions[2] = new Vector3(0, 0, CursorUtils.distanceFromCam(this.gameObject, this.camera));
		possiblePositions[3] = new Vector3(Screen.width, 0, CursorUtils.distanceFromCam(this.gameObject, this.camera));

		ScreenToWorldPosition(ref this.possiblePositions);

		possiblePositions[0] = possiblePositions[0] + new Vector3(worldOffsetX, -worldOffsetY, 0.0f);
		possiblePositions[1] = possiblePositions[1] + new Vector3(-worldOffsetX, -worldOffsetY, 0.0f);
		possiblePositions[2] = possiblePositions[2] + new Vector3(worldOffsetX, worldOffsetY, 0.0f);
		possiblePositions[3] = possiblePositions[3] + new Vector3(-worldOffsetX, worldOffsetY, 0.0f);
	}

	/// <summary>
	/// The particle is emitted and then moved. After the Clear in the caller it is the only live
	/// particle, so reading one slot returns it. The text sits 1 unit above it.
	/// </summary>
	private void SpawnComboAtPosition(Vector3 position)
	{
		comboTextObject.transform.position = new Vector3(position.x, position.y + 1f, position.z);
		comboSystem.Emit(1);
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[1];
		comboSystem.GetParticles(particles);
		particles[0].position = position;
		comboSystem.SetParticles(particles, 1);
	}

	private void ScreenToWorldPosition(ref Vector3[] positions)
	{
		for(int i = 0; i < positions.Length; i++)
		{
			positions[i] = camera.ScreenToWorldPoint(positions[i]);
		}
	}
}
