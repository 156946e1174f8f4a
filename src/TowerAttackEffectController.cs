/*
 * Adds attack sound to an animation. Run starts the effect sound after the base run, and OnStop
 * stops it after the base stop, using the TowerEffectSoundController required on the same object.
 */
using UnityEngine;

[RequireComponent (typeof(TowerEffectSoundController))] 
public class TowerAttackEffectController : AnimationController {

	private TowerEffectSoundController towerEffectSoundController;

	// Use this for initialization
	protected virtual void Awake () {
		towerEffectSoundController = GetComponent<TowerEffectSoundController>();
	}

	override public void Run(){
		base.Run();
		towerEffectSoundController.PlayAttackEfx();
	}

	override public void OnStop(){
		base.OnStop();
		towerEffectSoundController.StopAttackEfx();
	}
}
