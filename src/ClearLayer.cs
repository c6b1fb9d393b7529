/*
 * Plays a clap on start, launches the assigned ball down-right at (2.2, -4), then 3.5 seconds
 * later sends the scene's BlockRed body left at 6 units per second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClearLayer : LayerBase
{
	public Rigidbody2D _ball;
	private Rigidbody2D _blockRed;
	
	public ClearLayer()
	{
	}

	protected override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	private void Start()
	{
		AudioManager.GetInstance().SoundClap();

		_ball.velocity = new Vector2(2.2f, -4f);
		_blockRed = GameObject.Find("BlockRed").GetComponent<Rigidbody2D>();
		Invoke("MoveBlock", 3.5f);
	}

	private void MoveBlock()
	{
		_blockRed.velocity = new Vector2(-6f, 0f);
	}
	
}
