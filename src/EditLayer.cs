/*
 * Scene layer that adds nothing to LayerBase's Awake behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EditLayer : LayerBase
{
	public EditLayer()
	{
	}

	protected override void Awake()
	{
		base.Awake();
	}
}
