/*
 * Shows an interstitial ad on wake unless Util.DEBUG_AD is nonzero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResultLayer : LayerBase
{
	public ResultLayer()
	{
	}

	protected override void Awake()
	{
		base.Awake();

		//デバッグ時は広告なし
		if(Util.DEBUG_AD == 0)
			AdManager.GetInstance().ShowInterAd();	//広告表示
	}
}
