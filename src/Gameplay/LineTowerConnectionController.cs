/*
 * Draws a two-point line with an end effect and a particle stream, and stretches a trigger
 * collider along it to detect objects tagged road crossing it. Callers set targetTower and
 * towerInteractionsController, call Active to show the line and Connect2Point to place it, and
 * Reset hides it again. Each frame the collider is off while the target tower's object is active
 * and on while it is inactive. A road hit reports the cut and clears targetTower.
 */
using UnityEngine;

namespace Gameplay{
	public class LineTowerConnectionController : MonoBehaviour {
		[HideInInspector]
		public TowerController targetTower;
		[HideInInspector]
		public TowerInteractionsController towerInteractionsController;

		public GameObject endLineEffect;
		public ParticleSystem nodeParticle;

		private LineRenderer line;
		private BoxCollider2D boxCollider;

		private bool isAwake = false;

		[HideInInspector]
		public float towerScale = 1; 
		
		/// <summary>
		/// Guarded by isAwake so repeated calls skip setup, but Reset clears isAwake, so a later
		/// call runs the setup again.
		/// </summary>
		public void Awake () {
			if(isAwake == false){
				Renderer renderer = GetComponent<Renderer>();
				renderer.sortingLayerName = "Tower";
				renderer.sortingOrder =  6;
				line = GetComponent<LineRenderer>();
				line.useWorldSpace = true;
				
				boxCollider = GetComponent<BoxCollider2D>();
				
				Reset();
				isAwake = true;
			}
		}

		void Update(){
			if(targetTower == null){
				return;
			}
			
			if(targetTower.gameObject.activeSelf == true){
				boxCollider.enabled = false;
			}
			else{
				boxCollider.enabled = true;
			}
		}
		public void Connect2Point(Vector2 startPoint, Vector2 endPoint){
			line.SetPosition(0, startPoint); 
			line.SetPosition(1, endPoint); 

			endLineEffect.transform.position = endPoint;
			LookAtPoint(endPoint);
			SetColliderHeight(Vector2.Distance(startPoint, endPoint)/ towerScale);

			// Lifetime grows with length: a 2 unit line gives 0.8 * 2 = 1.6, doubled to 3.2
			// seconds.
			float startLifetime = 0.8f * Vector2.Distance(startPoint, endPoint);
			nodeParticle.startLifetime = startLifetime*2;
			nodeParticle.transform.eulerAngles = new Vector3(90-transform.localEulerAngles.z, 90, 0);
			nodeParticle.Play();
		}
		
		public void Reset(){
			boxCollider.enabled = true;
			line.gameObject.SetActive(false);
			endLineEffect.gameObject.SetActive(false);

			isAwake = false;
			nodeParticle.Stop();
			
			line.SetPosition(1, transform.position);
		}
		
		public void Active(){
			line.gameObject.SetActive(true);
			endLineEffect.gameObject.SetActive(true);
		}

		void LookAtPoint(Vector3 posToLook)
		{
			var dir = posToLook - transform.position;
			float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 90f;
			
			Quaternion rotation = Quaternion.AngleAxis(angle, new Vector3(0, 0, 1));
			transform.rotation = rotation;
		}
		
		public void OnTriggerEnter2D(Collider2D collision){
			if(collision.gameObject.tag == "road"){
				towerInteractionsController.DisconnectTowerCutRoad(targetTower);
				targetTower = null;
			}
		} 

		private void SetColliderHeight(float height){
			boxCollider.size = new Vector2(0.2f, height);
			// The offset of minus half the height puts the box between the pivot and a point that
			// far below it. LookAtPoint's extra 90 degrees turns the local negative y axis toward
			// the end point, so the box lies along the line.
			boxCollider.offset = new Vector2(0, -height/2);
		}
	}
}
