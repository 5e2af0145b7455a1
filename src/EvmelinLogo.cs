/*
 * A logo screen whose Awake only runs LogoScreen's own Awake.
 */
using UnityEngine;


public class EvmelinLogo : LogoScreen
{
	public override void Awake()
	{
		base.Awake();
	}
}
