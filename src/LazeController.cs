/*
 * Draws a line-renderer beam from this object to its target while running, with a start effect and
 * an end effect that follows the far end. Run collapses the line, plays whichever effects are
 * stopped, and sets the sorting order to 1000 for air targets or 49 otherwise. Update stretches
 * the line to the target each frame. When the target disappears, the beam holds at the last known
 * position for three frames before Stop collapses it, clears the target and stops the effects.
 */
using UnityEngine;

public class LazeController : TowerAttackEffectController {
	private LineRenderer line;
	private float countTime;

	[SerializeField]
	private UnityAnimation effectStart;
	[SerializeField]
	private UnityAnimation effectEnd;
	private Renderer _renderer;

	private int endRun;

	float deltaTimeFade = 0.02f;

	void Start () {
		_renderer = GetComponent<Renderer>();
		line = GetComponent<LineRenderer>();
		line.useWorldSpace = true;
		InitSize();
	}
	
	// Update is called once per frame
	public void Update () {
		if(isRunning){
			if(target)
			{
				Resize();
				targetLastPos = target.transform.position;
			}
			else{
				// endRun counts frames since the target vanished. At 0, 1 and 2 the beam is
				// redrawn to targetLastPos, and on the next frame Stop runs and resets endRun to
				// 0.
				if(endRun < 3){
					ResizeOneTime();
				}
				else{
					Stop();
				}
			}
		}
	}

	override public void Run(){
		base.Run();
		if(effectEnd)
			effectEnd.gameObject.SetActive(true);

		line.SetPosition(0, transform.position);
		line.SetPosition(1, transform.position);

		if(effectStart && effectStart.gameObject.GetComponent<ParticleSystem>().isStopped)
			effectStart.Play();
		if(effectEnd && effectEnd.gameObject.GetComponent<ParticleSystem>().isStopped)
			effectEnd.Play();

		// target must carry an EnemyController before Run, since its enemy data picks the sorting
		// order.
		if(target.GetComponent<Gameplay.EnemyController>().enemy.isAir)
		{
			_renderer.sortingOrder = 1000;
			if(effectEnd){
				effectEnd.GetComponent<ParticleSystemRenderer>().sortingOrder = 1000;
				// Each direct child of effectEnd needs a ParticleSystemRenderer, because its order
				// is set here as well.
				foreach(Transform child in effectEnd.transform){
					child.GetComponent<ParticleSystemRenderer>().sortingOrder = 1000;
				}
			}
		}
		else{
			_renderer.sortingOrder = 49;
			if(effectEnd){
				effectEnd.GetComponent<ParticleSystemRenderer>().sortingOrder = 49;
				foreach(Transform child in effectEnd.transform){
					child.GetComponent<ParticleSystemRenderer>().sortingOrder = 49;
				}
			}
		}
	}

	private void InitSize(){
		line.SetPosition(0, transform.position);
		line.SetPosition(1, transform.position);

		if(effectEnd){
			effectEnd.gameObject.SetActive(false);
		}
	}

	private void Resize(){
		line.SetPosition(0, transform.position);
		
		Vector3 posEnd = target.transform.position;
		line.SetPosition(1, posEnd);

		if(effectEnd){
			effectEnd.transform.position = posEnd;
		}
	}

	private void ResizeOneTime(){
		line.SetPosition(0, transform.position);
		
		Vector3 posEnd = targetLastPos;
		line.SetPosition(1, posEnd);
		
		if(effectEnd){
			effectEnd.transform.position = posEnd;
		}

		endRun ++;
	}
	
	override public void Stop(){
		base.Stop();

		InitSize();
		target = null;
		OnStop();

		if(effectStart)
			effectStart.Stop();
		if(effectEnd)
			effectEnd.Stop();

		endRun = 0;
	}

	/// <summary>
	/// Unlike Stop, this does not clear target, reset endRun or stop the effects here; it only
	/// collapses the line and hides the end effect.
	/// </summary>
	override public void StopImmediate(){
		base.StopImmediate();
		InitSize();
	}

	void LookAtPos(Vector3 posToLook)
	{
		var dir = posToLook - transform.position;
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 90f;
		
		Quaternion rotation = Quaternion.AngleAxis(angle, new Vector3(0, 0, 1));
		transform.rotation = rotation;
	}
}
