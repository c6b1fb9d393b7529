/*
 * Records a value of 1 under Util.DB_HELP_LAYER whenever this layer wakes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HelpLayer : LayerBase
{
	public HelpLayer()
	{
	}

	protected override void Awake()
	{
		base.Awake();

		PlayerPrefs.SetInt(Util.DB_HELP_LAYER, 1);
	}
}
